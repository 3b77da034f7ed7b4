/*
 * Runs a small drawing script in two passes. Each line is cleaned and turned into a verb by
 * Factory.Build, and only after every line is parsed are the verbs executed in order. The first
 * verb whose Execute returns false stops the run, and its ErrorMessage is kept and logged. A first
 * line of exactly "TEST ALL" is replaced by one TEST line per platform function. The stopwatch
 * starts in the constructor, so the logged elapsed time also covers any delay before Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PlatformInterface;
using System.Diagnostics;
using Interface;

namespace Shell.Main.Classes.Drawing.Scripting
{
    public class Interpreter
    {
        IPlatformService m_platformService = Globals.Active.PlatformService;
        string[] m_lines = null;
        string m_errorMessage = "";
        string m_mql = "";
        string m_testName = "";
        Stopwatch m_stopwatch = new Stopwatch();

        public Interpreter(string[] lines, bool silent = false)
        {
            m_stopwatch.Start();
            m_lines = lines;
        }

        public bool Run()
        {
            try
            {
                List<VerbBase> verbs = new List<VerbBase>();

                // The match ignores case but the line is not trimmed, so " test all" with a
                // leading space is treated as an ordinary line.
                if (m_lines.Count() > 0 && m_lines[0].ToUpper() == "TEST ALL")
                {
                    List<string> tests = new List<string>();

                    // The generated lines replace the whole script, so any lines after TEST ALL
                    // are dropped.
                    foreach (string functionName in m_platformService.GetAllPlatformFunctions())
                        tests.Add("TEST " + functionName + "\n");

                    m_lines = tests.ToArray();
                }

                foreach (string line in m_lines)
                {
                    if (line.Trim().StartsWith("//") || line.Trim().Count() == 0)
                        continue;

                    RegexOptions options = RegexOptions.None;
                    Regex regex = new Regex("[ ]{2,}", options);
                    // Runs of two or more spaces collapse to one, so verbs can split on single
                    // spaces: "ADD  VARIABLE   x" becomes "add variable x". Lowercasing here also
                    // means names and paths reach the verbs in lower case.
                    string inputLine = regex.Replace(line, " ").Trim().ToLower();

                    // Keeps the system name for the completion log. It is upper-cased because
                    // inputLine is already lower case, so "add system foo" gives "FOO".
                    if (inputLine.ToUpper().StartsWith("ADD SYSTEM")) m_testName = inputLine.ToUpper().Replace("ADD SYSTEM", "").Trim();

                    verbs.Add(Factory.Build(m_platformService, inputLine));
                }

                foreach (VerbBase verb in verbs)
                {
                    if (!verb.Execute())
                    {
                        m_errorMessage = verb.ErrorMessage;

                        ShellService.Instance.Log("error", m_errorMessage);

                        return false;
                    }

                    if (verb is VerbTest)
                    {
                        ShellService.Instance.Log("success", "TEST PASSED: " + verb.Line);

                        Globals.Forms.Welcome.RefreshIcons();
                    }

                }
            }
            catch (Exception ex)
            {
                m_errorMessage = ex.Message;
                ShellService.Instance.Log("error", ex.Message);
                return false;
            }
            finally
            {
                // This runs on success, on a failed verb and on an exception alike, so the
                // completion line with the elapsed time is always logged.
                m_stopwatch.Stop();
                ShellService.Instance.Log("success", m_testName + " TEST COMPLETE " + m_stopwatch.Elapsed.ToString());
            }

            return true;
        }

        public string Mql
        {
            get { return m_mql; }
        }

        public string ErrorMessage
        {
            get { return m_errorMessage; }
        }

        /// <summary>
        /// Maps a comparison symbol to the operator name stored on conditions, after trimming.
        /// Null, empty or unrecognised input such as "=&gt;" falls back to "EQUAL_TO", while "none"
        /// matches in any case.
        /// </summary>
        public static string GetOperator(string str)
        {
            if (!String.IsNullOrEmpty(str) )
            {
                string opStr = str.Trim();

                if (opStr == "==") return "EQUAL_TO";
                if (opStr == "!=") return "NOT_EQUAL";
                if (opStr == ">") return "GREATER_THAN";
                if (opStr == ">=") return "GREATER_THAN_EQUAL";
                if (opStr == "<") return "LESS_THAN";
                if (opStr == "<=") return "LESS_THAN_EQUAL";
                if (opStr.ToUpper() == "NONE") return "NONE";
            }

            return "EQUAL_TO";
        }
    }
}
