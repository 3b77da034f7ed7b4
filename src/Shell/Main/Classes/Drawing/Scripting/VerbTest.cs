/*
 * Runs self-tests against the platform service for TEST lines. TEST LOGIC builds a logic element
 * with conditions in a throwaway system, then checks that the conditions are stored and later
 * removed. TEST {name} saves a platform function under a new name into a throwaway system and
 * checks the parameter links on both sides; it then checks that deleting the system clears the
 * saved function's parameters. Checks keep running after a failure, so ErrorMessage holds the last
 * failing check, and the result is false if any check failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UxDto;
using Nevron.UI.WinForm.Controls;
using MindFusion.Diagramming.WinForms;
using Shell.Classes.Node;
using Shell.Classes.Tree;
using Shell.Classes.Drawing;
using Shell.Classes;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls.Docking;
using Interface;
using ShellInterface;
using PlatformInterface;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public class VerbTest : VerbBase
    {
        public VerbTest(IPlatformService platformService, string line)
            : base(platformService, line)
        {
        }

        public override string ErrorMessage { get ; set; }

        public override string Output { get ; set ; }

        public override bool Execute()
        {
            bool retValue = true;
            try
            {
                string[] tokens = m_line.Split(' ');

                // The second word picks the test: "logic" runs TestLogic, and anything else is
                // treated as a platform function name.
                if (tokens.Count() > 1)
                {
                    string name = tokens[1].Trim();

                    if (name.ToLower() == "logic")
                    {
                        return TestLogic();
                    }
                    else
                    {
                        return TestFunction(tokens[1].Trim());
                    }
                }
                else
                {
                    ErrorMessage = "Error: missing arguments after " + m_line + "\nUsage: TEST {platform function name}";
                    retValue = false;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error in:[" + m_line + "]:" + ex.Message;
                retValue = false;
            }
            return retValue;
        }

        bool TestFunction(string name)
        {
            bool retValue = true;

            uxDtoFunction dtoFunc = m_platformService.GetFunctionByName(name, "nosys");

            if ( dtoFunc == null || dtoFunc.FunctionTypeType != "function-platform")
            {
                ErrorMessage = "Error: platform function not found: " + name + "\nUsage: TEST {platform function name}";
                retValue = false;

                if (dtoFunc == null) return retValue;
            }

            // A function with no parameters has nothing to check, so the test returns its result
            // so far before any system is created.
            int paramCount = dtoFunc.Parameters.Count();

            if (paramCount == 0) return retValue;            
         
            string userSysName = m_platformService.GetNextName("FunctionTest_" + name);

            // The original name and guid are saved before dtoFunc is renamed, because later checks
            // compare against the platform original.
            string functionName = dtoFunc.Name;
            string functionGuid = dtoFunc.ElementGuid;
            
            // Create new user system
            Utilities.LoadSystem(Globals.Active.PlatformService, userSysName, new uxDtoFunction() { Name = userSysName }, false);

            string newName =  m_platformService.GetNextName(functionName);

            // Get platform function for variables
            List<uxDtoVariable> dtoVars = m_platformService.GetVariablesByFunctionParameterGuid(functionGuid);            

            // Baseline count of variables whose FunctionParameterGuid is the platform function's
            // guid. It is compared again after the save, to show the count did not change.
            int dtoVarsCount = dtoVars.Count();

            dtoFunc.Name = newName;

            m_platformService.SaveAsToSystem(ref dtoFunc, Globals.Active.SelectedSystem,
                "treeview-function", Globals.Active.PlatformService.TreeviewFunctionMenu, 3);

            dtoFunc.Configured = true;
            m_platformService.SaveToDatabase(dtoFunc);
            // After the save, the function is reloaded by its new name in the selected system. Its
            // guid is the one the new function's parameters must carry.
            dtoFunc = m_platformService.GetFunctionByName(dtoFunc.Name, Globals.Active.SelectedSystem.Name);

            string newGuid = dtoFunc.ElementGuid;

            // Reloads the original by name in the platform scope to check its parameters still
            // point at the platform guid.
            uxDtoFunction cloned = m_platformService.GetFunctionByName(functionName, "nosys");

            // Both the original and the new function must still have the original parameter count.
            // A mismatch records a message, and the remaining checks still run.
            if (cloned.Parameters.Count() != paramCount)
            {
                ErrorMessage = "Error: Platform function wrong parameter count: " + functionName + " count:" + cloned.Parameters.Count();
                retValue = false;
            }

            if (dtoFunc.Parameters.Count() != paramCount)
            {
                ErrorMessage = "Error: User function wrong parameter count: " + newName + " count:" + dtoFunc.Parameters.Count();
                retValue = false;
            }

            // Each platform parameter must still point at the platform guid, and the next loop
            // requires each new parameter to point at the new guid. For example, a new function
            // with guid G needs FunctionParameterGuid == G on every parameter.
            foreach (uxDtoVariable var in cloned.Parameters)
            {
                if (var.FunctionParameterGuid != functionGuid)
                {
                    ErrorMessage = "Error: platform function parameter guid incorrect" + var.Name;
                    retValue = false;
                }
            }

            foreach (uxDtoVariable var in dtoFunc.Parameters)
            {
                if (var.FunctionParameterGuid != newGuid)
                {
                    ErrorMessage = "Error: platform function parameter guid incorrect" + var.Name;
                    retValue = false;
                }
            }

            dtoVars = m_platformService.GetVariablesByFunctionParameterGuid(functionGuid);

            if (dtoVars.Count() != dtoVarsCount)
            {
                ErrorMessage = "Error: platform function FunctionParameterGuid incorrect count: " + dtoVars.Count();
                retValue = false;
            }

            // The test system's guid is read from the current selection before CloseSystem, and
            // the delete uses that saved value.
            string sysGuid = Globals.Active.SelectedSystem.SystemGuid;

            Utilities.CloseSystem(true);

            // A positive return from DeleteSystem is reported as the system not being fully
            // deleted.
            if (m_platformService.DeleteSystem(sysGuid) > 0)
            {
                ErrorMessage = "Error: system not fully deleted: " + userSysName;
                retValue = false;
            }

            // Once the system is deleted, no variable may still reference the new function's guid.
            dtoVars = m_platformService.GetVariablesByFunctionParameterGuid(newGuid);

            if (dtoVars.Count() != 0)
            {
                ErrorMessage = "Error: Not all user function FunctionParameterGuid's deleted: " + dtoVars.Count();
                retValue = false;
            }
            return retValue;
        }       

        /// <summary>
        /// Creates a throwaway system with a logic element and adds six conditions. It checks that
        /// the stored count matches, that deleting the element removes all the conditions, and that
        /// the system itself can be deleted.
        /// </summary>
        bool TestLogic()
        {
            bool retValue = true;

            string logicName = m_platformService.GetNextName("logic");
            string userSysName = m_platformService.GetNextName("LogicTest_" + logicName);

            // Create new user system
            Utilities.LoadSystem(Globals.Active.PlatformService, userSysName, new uxDtoFunction() { Name = userSysName }, false);

            uxDtoLogic testLogic = new uxDtoLogic("LogicTest", logicName);

            testLogic.Type = "logic";
            testLogic.HelpTopic = "logic";
            testLogic.SystemGuid = Globals.Active.SelectedSystem.SystemGuid;

            m_platformService.SaveAsToSystem(ref testLogic, Globals.Active.SelectedSystem,
                "treeview-logics", Globals.Active.PlatformService.TreeviewLogicMenu, 5);

            m_platformService.SaveToDatabase(testLogic);
            // Because of the reload by guid, conditions are added to the stored version of the
            // logic.
            testLogic = m_platformService.GetUxLogic(testLogic.ElementGuid);
            
            // Add conditions
            uxDtoCondition cond = null;

            int conditionCount = 5;

            // Conditions 1 to 5 compare i with i*10 using "<" and chain with OR. For example, i =
            // 3 gives "3" LESS_THAN "30" with order 3.
            for (int i = 1;i <= conditionCount;i++)
            {
                cond = new uxDtoCondition();
                cond.LeftOperand = (i).ToString();
                cond.RightOperand = (i * 10).ToString();
                cond.Operator = Interpreter.GetOperator("<");
                cond.NextOperation = "OR";
                cond.ConditionOrder = i;

                testLogic.Conditions.Add(cond);
            }

            // The increment makes conditionCount 6, which is both the order of the final condition
            // and the total expected after saving.
            conditionCount++;

            cond = new uxDtoCondition();
            cond.LeftOperand = (conditionCount).ToString();
            cond.RightOperand = (conditionCount * 10).ToString();
            cond.Operator = Interpreter.GetOperator("==");
            // The final condition compares "6" EQUAL_TO "60" and ends the chain with "TRUE".
            cond.NextOperation = "TRUE";
            cond.ConditionOrder = conditionCount;

            testLogic.Conditions.Add(cond);

            m_platformService.SaveToDatabase(testLogic);
            testLogic = m_platformService.GetUxLogic(testLogic.ElementGuid);

            // Test add conditions
            string elementGuid = testLogic.ElementGuid;

            // Conditions are counted from storage by the logic's guid, not from the in-memory
            // list.
            int dtoCondsCount = m_platformService.GetConditionsByGuid(elementGuid).Count();

            if (dtoCondsCount != conditionCount)
            {
                ErrorMessage = "Error: logic conditions incorrect count: " + dtoCondsCount;
                retValue = false;
            }

            // Deleting the element must also delete its conditions, so the same guid lookup must
            // then return none.
            m_platformService.DeleteElement(testLogic);

            // Test delete conditions
            dtoCondsCount = m_platformService.GetConditionsByGuid(elementGuid).Count();

            if (dtoCondsCount != 0)
            {
                ErrorMessage = "Error: logic conditions not deleted: " + dtoCondsCount;
                retValue = false;
            }

            // Cleanup matches TestFunction: close the system, then delete it by the guid captured
            // before closing.
            string sysGuid = Globals.Active.SelectedSystem.SystemGuid;

            Utilities.CloseSystem(true);

            if (m_platformService.DeleteSystem(sysGuid) > 0)
            {
                ErrorMessage = "Error: system not fully deleted: " + userSysName;
                retValue = false;
            }
            
            return retValue;
        }
    }
}
