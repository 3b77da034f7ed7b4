/*
 * Builds the configuration dialog for a diagram element, choosing the dialog by the element's Type
 * text. For "function", "logic", "variable", "end" and "loop" it first asks the shell for an
 * extension registered under the element's name and returns that if one exists. Otherwise it reads
 * true/false flags from the parameters dictionary and constructs the built-in form for that type.
 * Any other type returns null, so callers must handle a missing form.
 */
using ExtensionInterfaces;
using PlatformInterface;
using ShellInterface;
using System.Collections.Generic;
using UI.Forms;
using UxDto;

namespace Factories
{
    public class FactoryFormElementConfiguration
    {
        /// <summary>
        /// The shellService argument is not read here; the shell is reached through
        /// Globals.Active.ShellService. The parameters dictionary must not be null for the
        /// function, logic, variable and end cases, because ContainsKey is called on it.
        /// </summary>
        public static IFormElementConfigurationInterface GetConfigurationForm( IShellService shellService , IPlatformService platformService, uxDtoElement element, Dictionary<string, string> parameters)
        {
            IFormElementConfigurationInterface form = null;
            bool newElement = false;
            bool admin = false;
            switch (element.Type)
            {
                case "function":
                    // An extension registered under the element's name replaces the built-in form
                    // completely, and then no parameters are read.
                    form = Globals.Active.ShellService.GetExtension<IFormElementConfigurationInterface>(element.Name);
                    if (form != null) return form;
                    // A flag is true only when its value equals "true" in any letter case. A
                    // missing key leaves it false, and any other text, such as "yes" or "1", also
                    // gives false.
                    if (parameters.ContainsKey("newElement"))
                        newElement = parameters["newElement"].ToLower() == "true" ? true : false;
                    if (parameters.ContainsKey("admin"))
                        admin = parameters["admin"].ToLower() == "true" ? true : false;

                    // The as cast gives null when the runtime type does not match the Type string,
                    // and that null is passed on to the form.
                    uxDtoFunction function = element as uxDtoFunction;
                    return new form_ConfigureFunction( Globals.Active.ShellService, platformService, function,newElement,admin );
                case "logic":
                    form = Globals.Active.ShellService.GetExtension<IFormElementConfigurationInterface>(element.Name);
                    if (form != null) return form;
                    if (parameters.ContainsKey("newElement"))
                        newElement = parameters["newElement"].ToLower() == "true" ? true : false;

                    uxDtoLogic element2 = element as uxDtoLogic;
                    return new form_ConfigureLogic(Globals.Active.ShellService, platformService, element2,newElement );
                case "variable":
                case "end":
                    form = Globals.Active.ShellService.GetExtension<IFormElementConfigurationInterface>(element.Name);
                    if (form != null) return form;
                   
                    bool enableParameter = false;

                    if (parameters.ContainsKey("newElement"))
                        newElement = parameters["newElement"].ToLower() == "true" ? true : false;
                    if (parameters.ContainsKey("enableParameter"))
                        enableParameter = parameters["enableParameter"].ToLower() == "true" ? true : false;

                    uxDtoVariable element3 = element as uxDtoVariable;
                    // The variable form gets the inverse of newElement, so an existing element
                    // passes true here. The last four booleans are fixed for every "variable" and
                    // "end" element.
                    return new form_ConfigureVariable(Globals.Active.ShellService, platformService, element3, !newElement,enableParameter, true, true, true, false);
                case "loop":
                    form = Globals.Active.ShellService.GetExtension<IFormElementConfigurationInterface>(element.Name);
                    if (form != null) return form;

                    uxDtoLoop element4 = element as uxDtoLoop;
                    // Loop elements read no parameters; the form gets only the services and the
                    // element.
                    return new form_ConfigureLoop(Globals.Active.ShellService, platformService, element4);

                default: return null;
            }
        }
    }
}
