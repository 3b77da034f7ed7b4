/*
 * Static helpers used across the business layer. GetNextName makes unique numbered element names
 * by checking both the platform Element table and an in-memory list of names already handed out
 * during this process. GetElement loads an element and swaps in a dtoVariable or dtoFunction by
 * its Type, DeleteSystem removes a system's functions, variables, elements and dependencies table
 * by table, and Save upserts a function. Other members convert between bool and numbers without
 * throwing, map MQL type names to defaults and parameter types, copy or list directory trees, and
 * choose the version and data folder depending on whether the application is network deployed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using talvaRel.Model;
using talvaRel.BLL.Enum;
namespace talvaRel.BLL
{
    public static class Utils
    {
        // deal with dispended names not in database yet
        private static List<string> dispensedNames = new List<string>();

        /// <summary>
        /// Holds the last suffix tried by GetNextName's loop and keeps it between calls; the lambda
        /// parameter n in that method's filter is a separate name.
        /// </summary>
        private static int n = 1;
        /// <summary>
        /// GetNextName
        /// </summary>
        /// <param name="baseName"></param>
        /// <returns></returns>
        public static string GetNextName(string baseName)
        {
            int max = 1000;
            // Names become MQL4 identifiers, which can't hold a hyphen.
            baseName = baseName.Replace("-", "_");
            string s = baseName;

            List<string> list = new List<string>();
            // Names handed out earlier may not be saved yet, so they are checked alongside the
            // database. StartsWith gathers every name with the prefix, e.g. "MA" also collects
            // "MA10" and "MAX"; the later Contains does the exact test.
            list.AddRange(dispensedNames.Where(n => n.StartsWith(baseName)).ToList());

            using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
            {
                list.AddRange(dal.Table.Where(el => el.Name.StartsWith(baseName)).Select(el => el.Name).ToList());
            }

            // Tries suffixes from 1 upward and stops at the first free one: with "MA1" and "MA2"
            // taken, n=1 and n=2 fail and "MA3" is returned.
            for (n = 1; n < max; n++)
            {
                s = baseName + n.ToString();
                if (!list.Contains(s))
                {
                    break;
                }
            }

            // Recorded so a second call before the element is stored skips this name; the list
            // only grows in this code.
            dispensedNames.Add(s);
            return s;
        }



        /// <summary>
        /// Null counts as 0, so null and 0 give false and any other number gives true.
        /// </summary>
        public static bool Convert(int? value)
        {
            try
            {
                return System.Convert.ToBoolean(value.GetValueOrDefault());
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Convert to bool
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Convert(decimal? value)
        {
            // Same rule for decimals: 0 or null is false, while 0.5 or -3 is true.
            try
            {
                return System.Convert.ToBoolean(value.GetValueOrDefault());
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Convert to bool
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Convert(string value)
        {
            try
            {
                // Accepts "true" or "false" in any case, with surrounding spaces; a null string
                // gives false, and text such as "1" or "yes" throws a FormatException that is
                // caught, so the result is false.
                return System.Convert.ToBoolean(value);
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Convert to int
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Convert(bool value)
        {
            try
            {
                // true becomes 1 and false becomes 0.
                return System.Convert.ToInt32(value);
            }
            catch (Exception) { }
            return 0;
        }

        /// <summary>
        /// GetByGuid
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static dtoElement GetElement(string guid)
        {
            dtoElement answer = null;

            using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
            {
                Element element = dal.Table.Where(v => v.ElementGuid == guid).FirstOrDefault();
                if (element != null)
                {
                    // The base dto is the result when the Type has no detail table or the detail
                    // row is missing; no Element row gives null.
                    answer = new dtoElement("").Set(element);
                }
            }

            if (answer != null)
            {
                // Type chooses the detail table: "variable" and "end" load from Variable, "system"
                // and the function kinds from Function, each looked up by the same guid, and the
                // richer dto replaces the base one.
                switch (answer.Type)
                {
                    case "variable":
                    case "end":
                         using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
                        {
                            Variable var = dal.Table.Where(v => v.ElementGuid == guid).FirstOrDefault();
                            if (var != null)
                            {
                                answer = new dtoVariable().Set(var);
                            }
                        }
                        break;
                    case "system":
                    case "function":
                    case "function-drawing":
                    case "function-mql":
                    case "function-platform":
                    case "function-icustom":
                        using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
                        {
                            Function f = dal.Table.Where(el => el.ElementGuid == guid).FirstOrDefault();
                            if (f != null)
                            {
                                // The function dto is built with the guid and the row's SystemName
                                // before its fields are copied in.
                                answer = new dtoFunction(guid, f.SystemName).Set(f);
                            }
                        }
                        break;
                }
            }
            return answer;
        }


        /// <summary>
        /// DeleteSystem
        /// </summary>
        /// <param name="guid"></param>
        public static void DeleteSystem(string guid)
        {
            // create a list of all dependencies that are being deleted as part of this systems
            List<Dependency> list = new List<Dependency>();

            // collect dependencies
            using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
            {
                // Dependencies are collected while the system's elements still exist, because
                // those element rows are deleted further down.
                foreach (Element el in dal.Table.Where(e => e.SystemGuid == guid).ToList())
                {
                    if (el.Dependencies != null && el.Dependencies.Count > 0)
                    {
                        list.AddRange(el.Dependencies);
                    }
                }
            }

            // remove function (system head) entries linked to this system first
            using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
            {
                // The system's head function is the Function row whose ElementGuid is the system
                // guid; then every function whose SystemGuid matches goes too.
                Function head = dal.Table.Where(f => f.ElementGuid == guid).FirstOrDefault();
                if (head != null)
                {
                    dal.Table.Remove(head);
                }
                foreach (Function func in dal.Table.Where(f => f.SystemGuid == guid))
                {
                    dal.Table.Remove(func);
                }
                // Each table gets its own DAL and is saved before the next opens, in the order
                // functions, variables, elements, dependencies.
                dal.SaveChanges();
            }

            // remove Variables
            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                // Besides this system's variables, any variable whose FunctionParameterGuid equals
                // that literal is removed, whatever system it belongs to.
                foreach (Variable v in dal.Table.Where(v => v.SystemGuid == guid || v.FunctionParameterGuid=="_666_"))
                {
                    dal.Table.Remove(v);
                }
                dal.SaveChanges();
            }

            // delete Elements
            using (PlatformDAL<Element> dal = new PlatformDAL<Element>())
            {
                foreach (Element e in dal.Table.Where(e => e.SystemGuid == guid))
                {
                    dal.Table.Remove(e);
                }
                dal.SaveChanges();
            }

            // remove dependencies
            if (list.Count > 0)
            {
                using (PlatformDAL<Dependency> dal = new PlatformDAL<Dependency>())
                {
                    foreach (Dependency d in list)
                    {
                        // The collected objects came from a DAL that is already disposed, so each
                        // is found again here by its ElementGuid and DependencyGuid pair, and
                        // pairs no longer present are skipped.
                        Dependency row = dal.Table.Where(i => i.ElementGuid == d.ElementGuid && i.DependencyGuid == d.DependencyGuid).FirstOrDefault();
                        if (row != null)
                        {
                            dal.Table.Remove(row);
                        }
                    }
                    dal.SaveChanges();
                }
            }
        }

        /// <summary>
        /// DefaultValue
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string DefaultValue(string type)
        {
            // Types not listed, matched case-sensitively, keep "0": "bool" and "Int" both give
            // "0", while "color" gives "Black" and "void" an empty string.
            string answer = "0";

            switch(type)
            {
                case "datetime":
                case "int":
                    answer = "0";
                    break;
                case "double":
                    answer = "0.0";
                    break;
                case "color":
                    answer = "Black";
                    break;
                case "void":
                    answer = "";
                    break;
                case "string":
                    answer = "value";
                    break;
            }

            return answer;
        }

        /// <summary>
        /// GetParameterDataType
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ParamterDataType GetParameterDataType(string type)
        {
            // int, string, bool and double must match exactly, while color and datetime are
            // lowercased first, so "Color" maps to Color but "Int" gives None.
            if (type == "int")
            {
                return ParamterDataType.Integer;
            }
            if (type == "string")
            {
                return ParamterDataType.String;
            }
            if (type == "bool")
            {
                return ParamterDataType.Boolean;
            }
            if (type.ToLower() == "color")
            {
                return ParamterDataType.Color;
            }
            if (type.ToLower() == "datetime")
            {
                return ParamterDataType.DateTime;
            }
            if (type == "double")
            {
                return ParamterDataType.Double;
            }
            return ParamterDataType.None;
        }

        /// <summary>
        /// Update Local
        /// </summary>
        /// <param name="dtoFunc"></param>
        /// <returns></returns>
        public static bool Save(dtoFunction dtoFunc)
        {
            // Upsert keyed by ElementGuid: an existing function is updated from the dto, otherwise
            // a new row is filled and added. True is returned whenever SaveChanges completes, and
            // exceptions pass to the caller.
            using (PlatformDAL<Function> dal = new PlatformDAL<Function>())
            {
                Function f = dal.Table.Where(el => el.ElementGuid == dtoFunc.ElementGuid).FirstOrDefault();
                if (f != null)
                {
                    // update
                    f.Set(dtoFunc);
                }
                else
                {
                    // add
                    f = new Function();
                    f.Set(dtoFunc);
                    dal.Table.Add(f);
                }

                // go
                dal.SaveChanges();
            }
            return true;
        }


        /// <summary>
        /// CopyDirectory Contents
        /// </summary>
        /// <param name="sourceDirectory"></param>
        /// <param name="targetDirectory"></param>
        public static void Copy(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget);
        }

        /// <summary>
        /// CopyAll - recursive
        /// Disallow database folder copy if file exists unless there is a settings.txt file with "OverWrite=true"
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // The target tree is created on demand, so copying into a path that does not exist yet
            // works.
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }

            // Copy each file into it's new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                string destFile = Path.Combine(target.FullName, fi.Name);
                // Existing files of the same name in the target are overwritten.
                fi.CopyTo(destFile, true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // The target subfolder is created before the database check, so a skipped folder
                // still exists in the target.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);

                // normal
                if (nextTargetSubDir.Name.ToLower() != "database" || nextTargetSubDir.GetFiles().Count()==0 || OverWriteDataBase())
                {
                    // A subfolder named "database" in any case and at any depth is only copied
                    // into when its target copy is empty or OverWriteDataBase allows it; e.g. a
                    // target Database folder holding files and no settings file keeps its files,
                    // and the whole source Database subtree is skipped.
                    CopyAll(diSourceSubDir, nextTargetSubDir);
                }
            }
        }

        /// <summary>
        /// GetAllFiles
        /// </summary>
        /// <param name="sourceDirectory"></param>
        /// <returns></returns>
        public static List<string> GetAllFiles(string sourceDirectory)
        {
            List<string> list = new List<string>();
            GetAll(new DirectoryInfo(sourceDirectory), ref list);
            return list;
        }

        /// <summary>
        /// GetAll - recursive
        /// </summary>
        /// <param name="source"></param>
        /// <param name="list"></param>
        private static void GetAll(DirectoryInfo source, ref List<string> list)
        {
            // Add each file name.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Only bare file names are added, not paths, so the same name in two folders
                // appears twice; a folder's files come before those of its subfolders.
                list.Add(fi.Name);
            }

            // Walk each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                GetAll(diSourceSubDir, ref list);
            }
        }

        /// <summary>
        /// GetAppVersion
        /// </summary>
        /// <returns></returns>
        public static string GetAppVersion()
        {
            string answer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // When network deployed, the deployment version replaces the assembly version.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                answer = System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
            }
            return answer;
        }

        /// <summary>
        /// OverWrite Database
        /// </summary>
        /// <returns></returns>
        public static bool OverWriteDataBase()
        {
            // The whole file, trimmed and lowercased, must equal "overwrite=true", so
            // "OverWrite=True" followed by a newline passes but a file with any other line does
            // not.
            string file = Path.Combine(GetDataDirectory(), "Export", "Database", "settings.txt");
            if (File.Exists(file) && File.ReadAllText(file).Trim().ToLower() == "overwrite=true")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get Data Content Directory
        /// </summary>
        /// <returns></returns>
        public static string GetDataDirectory()
        {
            // Network-deployed installs keep data in the deployment's data folder; otherwise the
            // folder of the running executable is used.
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
            {
                return System.Deployment.Application.ApplicationDeployment.CurrentDeployment.DataDirectory;
            }

            return System.Windows.Forms.Application.StartupPath;
        }

    }
}
