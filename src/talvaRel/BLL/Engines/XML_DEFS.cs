using System;

namespace talvaRel.BLL.Engines
{
    //XML_ROOT    (Element)
    //  LINK (Element)  (Name="0" Tyoe = "BEGIN" Function="BEGIN"   GUID="7C05C3A5-DC02-3C20-1A47-6462BA686BD1")
    //     ROW  (Element)  (Tyoe = "GLOBAL_VAR_INIT")
    //        VARIABLE (Element)  (Name="Anonymous" Type="datetime" Value="" GUID="BE0E7BE8-141A-F292-E6CB-7671BABAD613")
    //        VARIABLE (Element)  (Name="Anonymous" Type="datetime" Value="" GUID="14D26331-9215-C9D3-724B-25C862D6605F")
    //        VARIABLE (Element)  (Name="Anonymous" Type="int*" Value="" GUID="53EA4F71-7E3A-ED00-7D50-A979B01E894F")
    //        VARIABLE (Element)  (Name="Anonymous" Type="int*" Value="" GUID="46B107EE-0835-1865-A76D-8C4DD5814BB5")
    //        VARIABLE (Element)  (Name="Anonymous" Type="double*" Value="" GUID="F55DFD18-5DE4-D2A7-927F-E7DAB91570D6")
    //        VARIABLE (Element)  (Name="Anonymous" Type="bool*" Value="" GUID="090A28B8-C12B-E5E8-E864-A85254B33A48")
    //  LINK (Element)  (Name="1" Type = "5" Function="Drawing"        GUID="1CAFDCA2-500F-4C45-BA26-E3B649FD8297")
    //     ROW  (Element)  (Type = "RUNMODE_BAR_BEGIN")
    //        FUNCTION (Element)  (Name="BarCount" Type="int" Value="" GUID="B8DBD0BB-0B79-43D9-910C-D2A2A04BF03B")
    //        FUNCTION (Element)  (Name="CopyClose" Type="int" Value="" GUID="19F81C3F-A279-4EAC-89A6-FCF18B8439AA")
    //        FUNCTION (Element)  (Name="CopyHigh" Type="int" Value="" GUID="F01BDAFE-3CF8-416D-A8F5-4D65910494C2")
    //        FUNCTION (Element)  (Name="CopyLow" Type="int" Value="" GUID="B0CCCE09-D99D-4EFE-8EEC-027BA68B7518")
    //        FUNCTION (Element)  (Name="CopyOpen" Type="int" Value="" GUID="D563C524-3F6B-4758-9BC1-67035DB01741")
    //        FUNCTION (Element)  (Name="CopyRates" Type="int" Value="" GUID="EE111EB7-FCDC-422F-A4A7-9DB2B4506BD4")
    //        FUNCTION (Element)  (Name="CopyTime" Type="int" Value="" GUID="BD96E7F1-637C-4B72-800F-E771EDF525AB")
    //        FUNCTION (Element)  (Name="CopyTickVolume" Type="int" Value="" GUID="CC5E0CB1-3B34-4A9C-896F-942813C0C7ED")
    //        FUNCTION (Element)  (Name="CopyVolume" Type="int" Value="" GUID="F0236233-8BFC-4E76-AEC3-93A8A6F58B6D")
    //     ROW  (Element) (Tyoe =  5)
    //        FUNCTION (Element)  (Name="Print" Type="void" Value="" GUID="ECB8F94B-5BEA-43D7-8B0F-0D86ED7464A4")
    //        FUNCTION (Element)  (Name="StringConcatenate" Type="string" Value="" GUID="6C04C048-3BC7-4631-B866-C6AFD40799C4")
    //        FUNCTION (Element)  (Name="StringFormat" Type="string" Value="" GUID="93F66B65-13BA-3E4E-A07D-78D50B7D5D9A")
    //        FUNCTION (Element)  (Name="TimeToString" Type="string" Value="" GUID="389982AE-1687-4A83-A476-98C3770C9F9E")
    //     ROW  (Element)  (Tyoe = "RUNMODE_SLEEP")
    //        VARIABLE (Element)  (Name="1" Type="int" Value="1" GUID="5648382E-246D-4E39-A148-EC96828BA813")

    public static class XML_DEFS
    {
        /// <summary>
        /// Element and attribute names the ITL reader matches exactly and case-sensitively; the
        /// sample tree above shows their nesting.
        /// </summary>
        public static string E_ROOT     = "XML_ROOT";
        public static string E_LINK     = "LINK";
        public static string E_ROW      = "ROW";

        /// <summary>
        /// Same text as NAME; both attribute constants match the same attribute.
        /// </summary>
        public static string ROWNAME = "NAME";
        public static string LOGICNAME = "LOGICNAME";

        public static string LINKNUMBER = "LINKNUMBER";
        public static string NAME       = "NAME";
        public static string TYPE       = "TYPE";
        public static string VERSION    = "VERSION"; 

        public static string FUNCTION   = "FUNCTION";

        public static string GUID       = "GUID";
        public static string VALUE      = "VALUE";
    }
}
