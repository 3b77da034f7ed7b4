/*
 * Copies one file into a set of destination folders and reports each step through the progress
 * logging inherited from EngineBase. CopyAll builds the destination list from the EAOutput option
 * and, when AllPlatforms is "true", from the platform folders, keeping the source file name in
 * every case. It then hands each path to CopyTo. CopyTo creates missing folders, replaces an
 * existing target, copies the file, and turns any exception into a logged false result.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace talvaRel.BLL.Engines
{
    public class CopyEngine: EngineBase
    {
        //--------------------------------------------------------------------
        public CopyEngine(  IProgress<BuildProgress> iProgress,
                            int startStep, 
                            int endStep) : base(iProgress, startStep, endStep)
        {
        }

        //--------------------------------------------------------------------
        public bool CopyAll(string source)
        {
            // Stays true only while every copy so far has succeeded.
            bool resume = true;
            Options options = new Options();
            List<string> destinations = new List<string>();
            // The EAOutput folder, when set, is the first target, whatever the AllPlatforms
            // setting is.
            string output = options.GetValue("EAOutput");
            if (!string.IsNullOrEmpty(output))
                destinations.Add(Path.Combine(output, Path.GetFileName(source)));

            // The comparison is case-sensitive, so only the exact string "true" adds the platform
            // targets.
            if(options.GetValue("AllPlatforms") == "true")
            {
                List<string> platforms = Ex4Engine.GetAllPlatformFolders();
                foreach(string platform in platforms)
                {
                    destinations.Add(Path.Combine(platform, Path.GetFileName(source)));
                }
            }

            foreach(string destination in destinations)
            {
                // && short-circuits, so once a copy has failed CopyTo is no longer called for the
                // remaining destinations and the result stays false.
                resume = resume && CopyTo(source, destination);
            }

            // With no destinations at all the loop never runs and the result is true.
            return resume;
        }

        //--------------------------------------------------------------------
        public bool CopyTo(string source, string destination)  
        {
            bool resume = true;

            try
            {
                if(!Directory.Exists(Path.GetDirectoryName(source)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(source));
                    Log(DateTime.Now, _T("Create folder") + ": " + Path.GetDirectoryName(source), false, false);
                }

                // Path.GetDirectoryName gives an empty string for a bare file name, so the folder
                // step is skipped and the copy goes to the working directory.
                if (!string.IsNullOrEmpty(Path.GetDirectoryName(destination).Trim()) &&
                    !Directory.Exists(Path.GetDirectoryName(destination)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    Log(DateTime.Now, _T("Create folder") + ": " + Path.GetDirectoryName(destination), false, false);
                }

                // File.Copy without the overwrite flag throws when the target exists, so the old
                // file is deleted first.
                if (File.Exists(destination))
                {
                    File.Delete(destination);
                    Log(DateTime.Now, _T("Delete exisitng file") + ": " + destination, false, false);
                }

                File.Copy(source, destination);
                Log(DateTime.Now, _T("Copy from") + ": " + source + " " + _T("to") + " " + destination, false, false);
                
            }
            catch (Exception ex)
            {
                // Any failure in folder creation, delete or copy lands here; steps already done
                // before the failure are not undone.
                resume = false;
                Log(ex);
            }
            return resume;
        }
        //--------------------------------------------------------------------
    }
}
