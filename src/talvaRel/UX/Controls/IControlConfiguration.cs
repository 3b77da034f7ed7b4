/*
 * Contracts for configuration controls, which expose display order, a write-only read-only flag,
 * saving, refreshing and validity, and for record sets searched by two keys, plus enums for
 * OK-button state and validation handling.
 */
namespace talvaRel.UX.Controls
{
    //IControlConfiguration
    public interface IControlConfiguration
    {
        int DisplayOrder { get; }
        bool ReadOnly { set; }
        bool Save();
        void UpdateControl();
        bool IsValid { get; }
        string Title { get; set; }
    }

    public enum eOkEnableState
    { 
        etrue,
        efalse,
        efalseInvalid
    }

    public interface IRecordSet
    {
        string SearchKey1 { get; set; }
        string SearchKey2 { get; set; }
        string RsName { get; }
    }

}

namespace talvaRel.UX.Forms
{
    public enum ValidationException
    {
        NONE,
        IGNORE,
        EMPTY_ONLY,
        FORWARD
    }
}
