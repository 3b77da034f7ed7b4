/*
 * Writes the given MQL source to a .mq4 file and runs the configured compiler on it, judging
 * success from the compiler's text output. Compile reads the Compiler, platform, Include Folder
 * and Compiler Flags options. It logs and returns an empty path when the compiler is unset or
 * missing, and otherwise returns the path of the written source file. GetAllPlatformFolders
 * supplies the extra copy targets that CopyEngine.CopyAll uses.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace talvaRel.BLL.Engines
{
    //
    //  ------------------------------------------------------------------------
    //
    public class Ex4Engine : EngineBase
    {
        //--------------------------------------------------------------------
        public Ex4Engine(IProgress<BuildProgress> iProgress, 
                            int startStep, int endStep) : base(iProgress, startStep, endStep)
        {
        }

        //--------------------------------------------------------------------
        public string Compile(string mql, ref string stdout, ref bool success)
        {
            // Stays empty when the compiler checks fail, so callers can test it alongside success.
            string ex4 = "";
            // success is set to true only at the end, so every early return and every exception
            // leaves it false.
            success = false;
            try
            {
                //--- Get Compile executable
                Options options = new Options();
                string compExecutable = options.GetValue("Compiler");

                if(string.IsNullOrEmpty(compExecutable))
                {
                    Log(_T("Compiler value not defined. Go to") + " Configuration->Compiler", true);
                    return ex4;
                }
                if (!File.Exists(compExecutable))
                {
                    Log(compExecutable + " " + _T("Compiler executable file not found. Go to") + " Configuration->Compiler", true);
                    return ex4;
                }

                //--- Saving
                string platformMqlFile = options.GetValue("platform");
                // The platform option may name a file inside the platform folder; in that case its
                // containing folder is used.
                if (File.Exists(platformMqlFile))
                    platformMqlFile = Path.GetDirectoryName(platformMqlFile);

                if (string.IsNullOrEmpty(platformMqlFile))
                {
                    platformMqlFile = Path.Combine(Globals.Folder.Base, "experts");
                    if (!Directory.Exists(platformMqlFile))
                        Directory.CreateDirectory(platformMqlFile);

                    Log(_T("Platform not set. Saving file in") + ": " + platformMqlFile, false);
                }
                // The file name comes from the selected system's name, e.g. "Trend" gives
                // <folder>/Trend.mq4; an existing file with that name is overwritten.
                ex4 = Path.Combine(platformMqlFile, Globals.Active.SelectedSystem.Name + ".mq4");
                File.WriteAllText(ex4, mql);


                string includefolder = "";
                //------------------------
                // Add include folder
                //
                string mqlincluifolder = options.GetValue("Include Folder");
                if (!string.IsNullOrEmpty(mqlincluifolder))
                {
                    // The include folder is appended quoted, so a path with spaces stays one
                    // argument.
                    includefolder = " /i:\"" + mqlincluifolder + "\"";
                }
                // Flags follow the include switch after a space, so the argument text reads
                // /i:"folder" and then the flags.
                string flags = options.GetValue("Compiler Flags");
                if (!string.IsNullOrEmpty(flags))
                {
                    includefolder += " " + flags;
                }

                string out2 = "";
                string out3 = "";
                vProcess.Compile(compExecutable, includefolder, ex4, ref stdout, ref out2, true, ref out3);
                
                //--- FIND Errors
                // eg: Experts\Hedging Long Profit with Auto Target_01-04-2012_04-52-05.mq4 : error  445:  cannot open 'include_file.mqh'; 2  : 1 
                string errorString = " : error ";
                // Any occurrence of " : error " in stdout marks failure; output with warnings but
                // no errors still counts as success.
                if(!stdout.Contains(errorString))
                    success = true;

            }
            catch (Exception ex)
            {
                // On an exception after the file was written, the path is still returned but
                // success stays false.
                Log(ex);
            };
            return ex4;
        }

        //--------------------------------------------------------------------
        public static List<string> GetAllPlatformFolders()
        {
            List<string> folders = new List<string>();
            
            return folders;
        }
        //--------------------------------------------------------------------
    }
}
