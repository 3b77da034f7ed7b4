/*
 * Holds export settings as public fields of a [Serializable] class: file details, authorship, help
 * text, access and clone flags, version, and the display entries for the exported elements.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using talvaRel;
using talvaRel.UX.Forms;
using Nevron.Collections;
using Nevron.Pdf;
using Nevron.Pdf.DocumentModel;
using Nevron.Pdf.Graphics;

namespace talvaRel.Events
{
    [global::System.Serializable()]
    public class ExportData
    {
        public string FileName;
        public string Author;
        public List<ExportDisplayInfo> DisplayInfos;
        public string Help;
        public bool ReadOnly;
        public bool AllowClone;
        public string Version;
    }
}
