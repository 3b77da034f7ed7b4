/*
 * Chooses and builds the parameter editor controls for a function's configuration form.
 * GetMultiParameterControl handles groups of parameters in one category that are edited together;
 * it adds an order-selection control when needed and returns the names those group controls cover,
 * or null if there are none. GetParameterControl picks one editor per parameter by name, enum name
 * or 'icustom' name-value entry, and registers validation exceptions on the parent form for the
 * boxes it creates.
 */
using System.Collections.Generic; 
using System.Linq;
using talvaRel.BLL;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Factories
{
  public static class FactoryParameter
  {
    public static List<string> GetMultiParameterControl(form_ConfigureBase parent, cFunctionConfigure cfgControl, dtoFunction function, IListBuilder listBuilder, string category, bool admin = false)
    {
      // handle multiple control parameters
      // when 
      // you have two ints and 4 doubles
      // or 
      // symbol int mm+ int type double price double lots double stop double tp + ticket
      //
      List<string> enable2Ctrlparms = null;

      // Keeps only parameters of the requested category, sorted by DisplayOrder. The four-name
      // check below depends on this order.
      List<dtoVariable> catParameters = function.Parameters.Where(p => (p.ParmCategory == category)).OrderBy(p => p.DisplayOrder).ToList();
      if (catParameters.Count() >= 2)
      {
        // multiple ints and doubles
        var dCtrls = catParameters.Where(i => (i.DataType == "double") && (i.Name.StartsWith("d"))).ToList();
        if (dCtrls != null)
        {
          // look for the ints like days for dDays, nOrShift for dOrShift
          foreach (dtoVariable tctrl in dCtrls)
          {
            // Drops the leading 'd', so dDays becomes Days, which must match an int parameter's
            // name exactly, case included.
            string iname = tctrl.Name.Remove(0, 1); 
            dtoVariable ictrl = catParameters.Where(i => (i.DataType == "int") && (i.Name == iname)).FirstOrDefault();
            if (ictrl != null)
            {
              // The list is created lazily, so the method returns null when neither pattern
              // matches. Callers must handle null.
              if (enable2Ctrlparms == null)
                enable2Ctrlparms = new List<string>();

              // Records the int partner's name, not the double's: for dDays and Days, 'Days' is
              // added.
              enable2Ctrlparms.Add(ictrl.Name);
            }
          }
        }
      }

      if (catParameters.Count >= 4)
      {
        // Only the first four parameters by DisplayOrder are checked, lower-cased. So Symbol,
        // Magic, Type and Ticket in any order and any casing among them qualify.
        IEnumerable<string> testList = catParameters.Take(4).Select(p => p.Name.ToLower());
        if (testList.Contains("symbol") && testList.Contains("magic") && testList.Contains("type") && testList.Contains("ticket"))
        {
          if (enable2Ctrlparms == null)
            enable2Ctrlparms = new List<string>();

          // Added as lower-case literals regardless of the parameters' own casing.
          enable2Ctrlparms.AddRange(new string[] { "symbol", "magic", "type", "ticket" });
          var orderSelector = new cOrderSelection(function, listBuilder);
          orderSelector.Dock = System.Windows.Forms.DockStyle.Top;
          orderSelector.ReadOnly = function.bReadOnly;
          cfgControl.ParmControls.Add(orderSelector);
          parent.AddValidatorException(orderSelector.ValueTextBox, ValidationException.EMPTY_ONLY);
        }
      }

      return enable2Ctrlparms;
    }

    public static cParameterBase GetParameterControl(form_ConfigureBase parent, cFunctionConfigure cfgControl, dtoFunction function, dtoVariable parameter, IListBuilder listBuilder, bool admin=false)
    {
      // Checked first, so a parameter named shift, or one using the shifts enum, gets
      // cShiftParameter even when admin is true or an icustom entry exists. Both comparisons
      // ignore case.
      if ((!string.IsNullOrEmpty(parameter.Name) && parameter.Name.ToLower() == "shift") || (!string.IsNullOrEmpty(parameter.EnumName) && parameter.EnumName.ToLower() == "shifts"))
      {
        return new cShiftParameter(function, parameter, listBuilder);
      }

      // With admin true, every remaining parameter takes this branch, so the ci_mode_parameter
      // branch below is reached only when admin is false.
      if (parameter.GetNvpValue("icustom") == "ci_add_parameter" || admin)
      {
        // special case of ci_add_parameter for NinjaTrader indicators
        var addParmCtrl = new cParameterCustomIndicator(parameter, listBuilder, 3, false, admin) { ParentControl = cfgControl };
        addParmCtrl.ParentControl = cfgControl;
        parent.AddValidatorException(addParmCtrl.CBValue, ValidationException.EMPTY_ONLY);
        parent.AddValidatorException(addParmCtrl.CBType, ValidationException.EMPTY_ONLY);
        // An unnamed parameter gets a generated name from the form's custom-indicator count; for
        // example, a count of 2 gives Parameter2. The name is written into the dtoVariable after
        // the control is built.
        if (string.IsNullOrEmpty(parameter.Name))
          parameter.Name = "Parameter" + cfgControl.CustomIndicatorParameterCount.ToString();

        return addParmCtrl;
      }

      if (parameter.GetNvpValue("icustom") == "ci_mode_parameter")
      {
        // Same control type as above, with admin forced to false and no name generation.
        var modeParmCtrl = new cParameterCustomIndicator(parameter, listBuilder, 3, false, false) { ParentControl = cfgControl };
        modeParmCtrl.ParentControl = cfgControl;
        parent.AddValidatorException(modeParmCtrl.CBValue, ValidationException.EMPTY_ONLY);
        parent.AddValidatorException(modeParmCtrl.CBType, ValidationException.EMPTY_ONLY);
        return modeParmCtrl;
      }

      // Fallback for every other parameter.
      return new cFunctionParameter(function, parameter, listBuilder, admin);
    }
  }
}
