using Nevron.UI.WinForm.Controls;
using talvaRel.UX.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// The window the administration commands open on a record set. Their menu group is never
    /// built, so it stays an empty window that names the record set it is keyed on.
    /// </summary>
    public class form_RecordSetBase : NForm, IRecordSet
    {
        public form_RecordSetBase()
        {
            this.Text = RsName;
        }

        public string SearchKey1 { get; set; }
        public string SearchKey2 { get; set; }

        public string RsName
        {
            get { return Globals.Text._T("Record Set"); }
        }
    }
}
