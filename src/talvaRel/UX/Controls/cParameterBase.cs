/*
 * Abstract base for parameter editor controls: subclasses expose a parameter's name, types, value
 * and related properties, and createExtern builds a new extern variable from a parameter, lets the
 * user configure it in a dialog, stores it, and takes its value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using talvaRel.BLL;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls {
	/// <summary>
	/// The provider substitutes UserControl, so a designer can instantiate this abstract type.
	/// </summary>
	[TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<cParameterBase, UserControl>))]
	public abstract class cParameterBase : UserControl {

        public string _T(string text)
        {
            return global::Globals.Text._T(text);
        }

		public abstract bool ReadOnly {set;}
		public abstract string PType {get; set;}
		public abstract string PDataType {get;set;}
		public abstract string PName {get;set;}
		public abstract string PValue {get;set;}
		public abstract string PDefaultValue {get;set;}
		public abstract string PCategory {get;}
		public abstract string EnumName { get; }
		public abstract Control ValueTextBox {get;} 
		public abstract void Save();
		public abstract bool IsParm {get;}
		public abstract bool Point { get;set; }

		protected void createExtern(dtoVariable parameter)
		{
			// The new variable gets a fresh GUID and a name from Utils.GetNextName on "ext" plus
			// the parameter's name; its data type and value start as the parameter's.
			dtoVariable dtoExtVar = new dtoVariable(
				Guid.NewGuid().ToString(),
				parameter.SystemName,
				Utils.GetNextName("ext" + parameter.Name)) {
				FunctionParameterGuid = "0",
				DataType = parameter.DataType,
				Value = parameter.Value,
				VarType ="extern",
				SystemGuid = parameter.SystemGuid,
			};

			var VarConfigForm = new form_ConfigureVariable(dtoExtVar, false, new ListBuilder(),
				false, false, false, false, true); 

			// Cancelling the dialog stores nothing and leaves PValue unchanged.
			if (VarConfigForm.ShowDialog() != DialogResult.OK)
				return;

			using (var db = new talvaRel.Model.PlatformDAL<Model.Variable>())
			{
				// Updates the row with this GUID if one exists, otherwise inserts a new Variable
				// with empty Offset and Tag.
				var updateVar = db.Table.Where(el => el.ElementGuid == dtoExtVar.ElementGuid).FirstOrDefault();

				if (updateVar != null)
				{
					updateVar.Set(dtoExtVar, false);
				}
				else
				{
					var el = new talvaRel.Model.Variable()
					{
						Offset = new Model.Offset(),
						Tag = new Model.Tag(),
						FunctionParameterGuid = "0",
					};
					el.Set(dtoExtVar, false);
					db.Table.Add(el);
				}

				db.SaveChanges();
			}
			// PValue takes the dialog's ValueText only after the save has run.
			this.PValue = VarConfigForm.ValueText;
		}
	}
}
