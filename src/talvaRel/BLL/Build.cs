/*
 * Runs a staged build that turns the selected system's stored drawings into compiled MQL, and
 * loads custom indicator files into function records. Start calls AssembleTasks to build three
 * ordered packages of numbered steps and passes the last step number to a modal build form.
 * ExecuteBuildSteps runs the steps on a worker task: it sorts packages by Order and steps by Step,
 * and hands each step to ExecuteStep, which picks its work from the step Name. The steps pass
 * results forward through static fields in a fixed chain: drawings, then per-drawing XML, then an
 * ITL table keyed by drawing guid, then MQL source, then the compiled file name. _failed and
 * _stdout feed the final status. AssembleTasks resets the package list, _failed and _stdout, and
 * the loaddata step writes to the form created in Start, so ExecuteBuildSteps depends on Start
 * having run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using talvaRel.UX.Forms;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using talvaRel.Model;
using talvaRel.BLL.Engines;
using talvaRel.Classes.Drawing;
using System.Security;

namespace talvaRel.BLL
{
    public static class Build
    {
        /// <summary>
        /// Filled on first use by BuildSuccessImage and kept for later builds.
        /// </summary>
        static Image _buildImage = null;
        /// <summary>
        /// Rebuilt by AssembleTasks on each Start. ExecuteBuildSteps iterates over sorted ToList
        /// copies, so the loops do not enumerate this list directly.
        /// </summary>
        private static List<BuildPackage> _buildPackageList = new List<BuildPackage>();
        /// <summary>
        /// Set by finddrawings, which replaces it with the query result, and read by genxml.
        /// </summary>
        private static List<talvaRel.Model.Function> _drawings = new List<talvaRel.Model.Function>();
        /// <summary>
        /// Holds one entry per drawing from genxml. genitl reads it.
        /// </summary>
        private static List<XmlData> _xmlList = new List<XmlData>();
        /// <summary>
        /// Maps each drawing's ElementGuid to its ITL list. Hashtable.Add throws ArgumentException
        /// on a repeated key.
        /// </summary>
        private static Hashtable _itlTable = new Hashtable();
        /// <summary>
        /// Written by gencode. While it is empty, compile is skipped.
        /// </summary>
        private static string _mql = "";
        /// <summary>
        /// Written by compile. While it is empty, copy is skipped.
        /// </summary>
        private static string _mqlFileName = "";
        /// <summary>
        /// Filled by reference from the compiler in compile, reset in AssembleTasks, and appended
        /// under the final status line.
        /// </summary>
        private static string _stdout = "";
        /// <summary>
        /// Set in Start and given to the complete step as its StartTime, so that step's Duration
        /// covers the whole build rather than one step.
        /// </summary>
        private static DateTime _startTime = DateTime.Now;
        /// <summary>
        /// Changed only by compile and copy, and reset to false by AssembleTasks. Once it is true,
        /// copy does nothing.
        /// </summary>
        private static bool _failed = false;

        private static talvaRel.UX.Forms.form_Build _buildForm;
        /// <summary>
        /// Set first thing in Start, even when Start then returns early. Only the complete step's
        /// "Build Time" line reads it.
        /// </summary>
        private static DateTime _buildStartTime;

        /// <summary>
        /// Returns -1 without opening the form when no system is selected. Otherwise ShowDialog
        /// blocks until the form closes, the form's log is written to the message log, and 0 is
        /// returned.
        /// </summary>
        public static int Start()
        {
            _buildStartTime = DateTime.Now;
            if (Globals.Active.SelectedSystem == null) { return -1; }
            _startTime = DateTime.Now;

            // AssembleTasks runs here, after _startTime is set, so the complete step gets this
            // build's start time. Its return value, 46 with the current step list, goes to the
            // form constructor.
            _buildForm = new talvaRel.UX.Forms.form_Build(AssembleTasks());
            _buildForm.ShowDialog();

            Globals.Message.Log(_buildForm.Log);

            return 0;
        }

        /// <summary>
        /// Execute the build steps.
        /// </summary>
        public static Task<BuildStatus> ExecuteBuildSteps(IProgress<BuildProgress> progress, CancellationToken ct)
        {
            // The token is passed to Task.Run as well, so a token canceled before the task starts
            // cancels it without running any step.
            return Task.Run<BuildStatus>(() =>
            {
                // Packages run in Order 1, 2, 3, and steps in ascending Step inside each package.
                // Because the sort uses Step, the numbers set in AssembleTasks decide the run
                // order.
                foreach (BuildPackage pkg in _buildPackageList.OrderBy(i => i.Order).ToList())
                {
                    foreach (BuildStep step in pkg.Steps.OrderBy(i => i.Step).ToList())
                    {
                        // Cancellation is checked only between steps, so a running step finishes
                        // first. The OperationCanceledException ends the task as canceled, and no
                        // BuildStatus is produced.
                        ct.ThrowIfCancellationRequested();

                        ExecuteStep(progress, step);
                    }
                }
                // Success depends only on _failed. The compiler output follows on the next line,
                // and it is empty when compile did not run.
                string message = (!_failed) ? _T("Build Success") :  _T("Build Failed");
                message = message+System.Environment.NewLine + _stdout;
                return new BuildStatus { Message = message, Status = !_failed };
            }, ct);
        }

        /// <summary>
        /// Passes display text through Globals.Text._T, which every translated label in this class
        /// uses.
        /// </summary>
        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Reports a Start line, runs the case matching step.Name (Command is not read), stamps
        /// EndTime, then reports a Complete line with the elapsed milliseconds. A name with no case
        /// still produces the Start and Complete reports.
        /// </summary>
        private static void ExecuteStep(IProgress<BuildProgress> progress, BuildStep step)
        {
            step.StartTime = DateTime.Now;

            //Do the work
            progress.Report(new BuildProgress { Status = "(" + _T("Start")+") " + step.Name + " " + step.Message + Environment.NewLine, Step = step.Step });

            //Prepare
            switch (step.Name)
            {
                case "loaddata":
                    {
                        // Sets the form's success image from the cached resource image.
                        _buildForm.ImageSuccess = BuildSuccessImage;
                    }
                    break;

                case "savedrawings":
                    {
                        // Comes before the finddrawings query because of step order: savedrawings
                        // is step 12 and finddrawings is step 22.
                        DrawingUtil.SaveAll();
                    }
                    break;

                case "finddrawings":
                    {
                        _drawings.Clear();

                        //Get all function drawings in this system
                        using (PlatformDAL<Function> dao = new PlatformDAL<Function>())
                        {
                            // Keeps only functions of the selected system that have DrawingXml.
                            // The result replaces _drawings, so the Clear above matters only if
                            // this query throws.
                            _drawings = dao.Table
                            .Where(f => f.SystemGuid == Globals.Active.SelectedSystem.SystemGuid && f.DrawingXml != null).ToList();

                            //Set build number
                            if (_drawings != null)
                            {
                                // Only the first entry-point drawing gets a new build number. With
                                // no entry point, the build number is left unchanged.
                                Function ef = _drawings.Where(i => i.EntryPoint == true).FirstOrDefault();
                                if (ef != null)
                                {
                                    ef.BuildNumber = ef.BuildNumber + 1;
                                    // Saved through the same context before it is disposed, so the
                                    // new build number is stored before XML generation starts.
                                    dao.SaveChanges();

                                    //Verify system value
                                    if (Globals.Active.SelectedSystem == null)
                                    {
                                        MessageBox.Show("SelectedSystem is null");

                                        Globals.Active.SelectedSystem = new dtoFunction(ef.Author, ef.ElementGuid);
                                    }
                                    // Copies the new number to the selected system, where the
                                    // complete step reads it.
                                    Globals.Active.SelectedSystem.BuildNumber = ef.BuildNumber.GetValueOrDefault();
                                }
                            }
                        }
                        // Here stepEnd is 22 + 10 - 1 = 31. The post-increment reports 22 to 30
                        // for the first nine drawings, and 31 for every later one. step.Step
                        // itself moves forward, so the step's Complete report carries the advanced
                        // number.
                        int stepEnd = step.Step + step.StepRange - 1;
                        foreach (Function drawing in _drawings)
                        {
                            progress.Report(new BuildProgress { Status = _T("Found") + ":" + drawing.Name + Environment.NewLine, Step = (step.Step >= stepEnd) ? step.Step : step.Step++ });
                        }
                    }
                    break;

                case "genxml":
                    {
                        _xmlList.Clear();

                        // Created once with the range 32 to 42, before the loop advances
                        // step.Step.
                        cXmlEngine engine = new cXmlEngine(progress, step.Step, step.Step + step.StepRange);

                        int stepEnd = step.Step + step.StepRange - 1;
                        foreach (talvaRel.Model.Function drawing in _drawings)
                        {
                            // Each drawing is converted to a dtoFunction and then to XML. Its
                            // ElementGuid becomes the key that genitl uses.
                            _xmlList.Add(new XmlData { Name = drawing.Name, Guid = drawing.ElementGuid, Xml = engine.GetXml(new dtoFunction().Set(drawing)) });
                            progress.Report(new BuildProgress { Status = _T("XML Generated") + ":" + drawing.Name + Environment.NewLine, Step = (step.Step >= stepEnd) ? step.Step : step.Step++ });
                        }
                    }
                    break;

                case "genitl":
                    {
                        _itlTable.Clear();
                        cItlEngine engine = new cItlEngine(progress, step.Step, step.Step + step.StepRange);

                        int stepEnd = step.Step + step.StepRange - 1;
                        foreach (XmlData xml in _xmlList)
                        {
                            // Two XmlData entries with the same Guid make Add throw. Nothing here
                            // catches that, so the build task faults.
                            _itlTable.Add(xml.Guid, engine.GetItlList(xml.Xml));
                            // Uses the same capped step count as finddrawings, here 42 to 51.
                            progress.Report(new BuildProgress { Status = _T("XML Generated") + ":" + xml.Name + Environment.NewLine, Step = (step.Step >= stepEnd) ? step.Step : step.Step++ });
                        }
                    }
                    break;

                case "gencode":
                    {
                        _mql = "";
                        //MQL From ITL
                        Mql4Engine engine = new Mql4Engine();
                        engine.Init(progress, step.Step, step.Step + step.StepRange);
                        // GetCode receives the whole ITL table at once and returns a single MQL
                        // source covering every drawing.
                        _mql = engine.GetCode(_itlTable);

                        // The code travels in Data under the status "mql", with Step 43 + 1 = 44.
                        progress.Report(new BuildProgress { Status = "mql", Data = _mql + Environment.NewLine, Step = step.Step + step.StepRange });
                        Globals.Message.Log(_mql);
                    }
                    break;

                case "compile":
                    {
                        // With no MQL, compile is skipped and _failed keeps its value, which is
                        // false after AssembleTasks.
                        if (String.IsNullOrEmpty(_mql)) { break; }

                        //Run console app here
                        Ex4Engine engine = new Ex4Engine(progress, step.Step, step.Step + step.StepRange);
                        // Starts as true. Compile may set it to false by reference, writes its
                        // output into _stdout, and returns the file name that copy uses.
                        bool success = true;
                        _mqlFileName = engine.Compile(_mql, ref _stdout, ref success);
                        Globals.Message.Log(success ? Globals.MessageType.BuildSuccess : Globals.MessageType.BuildError, _stdout, _mqlFileName);
                        // Overwrites _failed rather than combining it with an earlier value.
                        _failed = !success;
                    }
                    break;

                case "copy":
                    {
                        // Copy runs only after a successful compile that produced a file name.
                        if (_failed) { break; }
                        if (String.IsNullOrEmpty(_mqlFileName)) { break; }

                        //Copy ASSET files
                        CopyEngine ce = new CopyEngine(progress, step.Step, step.Step + step.StepRange);
                        // A false result from CopyAll marks the whole build as failed.
                        _failed = !ce.CopyAll(_mqlFileName);
                    }
                    break;

                case "complete":
                    {
                        //Finish done updated progress to indicate complete
                        step.StartTime = _startTime;

                        // Measured from _buildStartTime and cut to whole milliseconds by the int
                        // cast: 1234.7 ms shows as 1234.
                        TimeSpan delta = DateTime.Now - _buildStartTime;

                        progress.Report(new BuildProgress { Status = "(" + _T("End")+")" + step.Name + " " + step.Message + Environment.NewLine +
                            _T("Build Time")+": "+ ((int)delta.TotalMilliseconds).ToString()+ _T(" MilliSeconds")+Environment.NewLine +
                            _T("Build Number") +": "+ Globals.Active.SelectedSystem.BuildNumber.ToString()
                            + Environment.NewLine+Environment.NewLine, Step = step.Step});
                    }
                    break;
            }

            // EndTime is stamped only if it is still unset, and each Start creates fresh steps
            // with it unset.
            if (step.EndTime == default(System.DateTime))
            {
                step.EndTime = DateTime.Now;
            }

            //Report done
            if (step.Name!="complete")
            { 
                progress.Report(
               new BuildProgress
               { 
                   Status = "(" + _T("Complete") + ")" + step.Name + " " + step.Message + Environment.NewLine + _T("Elapsed MilliSeconds")+":" + step.Duration.ToString() + Environment.NewLine,
                   Step = step.Step 
               });
            }
        }

        /// <summary>
        /// Resets _failed and _stdout, then builds three packages. The step numbers come out as
        /// loaddata 2, savedrawings 12, finddrawings 22, genxml 32, genitl 42, gencode 43, compile
        /// 44, copy 45 and complete 46, and the method returns 46. If an exception occurs, it is
        /// logged and the number reached so far is returned.
        /// </summary>
        private static int AssembleTasks()
        {
            _failed = false;
            _stdout = "";
            BuildPackage pkg = null;
            int order = 1;

            try
            {
                _buildPackageList.Clear();

                #region "Download Phase"
                pkg = new BuildPackage { Name = _T("Preparation"), Order = 1, Steps = new List<BuildStep>() };
                pkg.Steps.Add(new BuildStep { Name = "loaddata", Command = "loaddata", Message = _T("Loading data"), Step = ++order, StepRange = 1 });
                _buildPackageList.Add(pkg);
                #endregion

                #region "Assemble Phase"
                pkg = new BuildPackage { Name = _T("Drawings"), Order = 2, Steps = new List<BuildStep>() };
                // The chained assignment advances order before using it. Each of these four steps
                // gets 10 numbers for its per-item progress reports.
                pkg.Steps.Add(new BuildStep { Name = "savedrawings", Command = "savedrawings", Message = _T("Saving open drawings"), Step = order = order + 10, StepRange = 10 });
                pkg.Steps.Add(new BuildStep { Name = "finddrawings", Command = "finddrawings", Message = _T("Finding all drawings"), Step = order = order + 10, StepRange = 10 });
                pkg.Steps.Add(new BuildStep { Name = "genxml", Command = "genxml", Message = _T("Generating XML"), Step = order = order + 10, StepRange = 10 });
                pkg.Steps.Add(new BuildStep { Name = "genitl", Command = "genitl", Message = _T("Generating ITL"), Step = order = order + 10, StepRange = 10 });
                _buildPackageList.Add(pkg);
                #endregion

                #region "Compile Phase"
                pkg = new BuildPackage { Name = _T("Build"), Order = 3, Steps = new List<BuildStep>() };
                // The numbering goes back to +1 steps right after genitl's 42.
                pkg.Steps.Add(new BuildStep { Name = "gencode", Command = "gencode", Message = _T("Generating MQL"), Step = ++order, StepRange = 1 });
                pkg.Steps.Add(new BuildStep { Name = "compile", Command = "compile", Message = _T("Compiling MQL"), Step = ++order, StepRange = 1 });
                pkg.Steps.Add(new BuildStep { Name = "copy", Command = "copy:", Message = _T("Copying EA"), Step = ++order, StepRange = 1 });
                // This StartTime is overwritten when the step starts and set back to _startTime
                // inside the complete case.
                pkg.Steps.Add(new BuildStep { Name = "complete", Command = "complete:", Message =_T("Complete"), Step=++order, StepRange=1, StartTime = _startTime });
                
                _buildPackageList.Add(pkg);
               
                #endregion
            }
            catch(Exception ex) { Globals.Message.Log(ex); }
            return order;
        }

        /// <summary>
        /// Loads the "refresh" resource on first read. ResourceManager.GetObject returns null when
        /// no such resource exists, so a missing image leaves the cache null and is looked up again
        /// on the next read.
        /// </summary>
        private static System.Drawing.Image BuildSuccessImage
        {
            get
            {
                if (_buildImage == null)
                {
                    _buildImage = (System.Drawing.Image)talvaRel.Resources.Images.ResourceManager.GetObject("refresh");
                }
                return _buildImage;
            }
        }
    }

    /// <summary>
    /// One progress message. Step is the position reported for it.
    /// </summary>
    public class BuildProgress
    {
        public string Status;
        public string Data;
        public int Step;
        public bool Error;
    }

    /// <summary>
    /// Status is true when the build did not fail.
    /// </summary>
    public class BuildStatus
    {
        public string Message;
        public bool Status;
    }

    /// <summary>
    /// ExecuteStep reads Name, Message, Step, StepRange, StartTime and EndTime from each step.
    /// </summary>
    public class BuildStep
    {
        public string Name;
        public string Guid;
        public string Data;
        public string Command;
        public string Message;
        public int Step;
        public int StepRange;
        public string Status;
        public bool Failed;
        public talvaRel.Model.Function Drawing;
        public DateTime StartTime;
        public DateTime EndTime;
        /// <summary>
        /// Whole milliseconds between the two times: 1.25 s apart gives 1250. An unset EndTime
        /// gives a large negative value.
        /// </summary>
        public int Duration { get { return (int)(EndTime - StartTime).TotalMilliseconds; } }
        public List<BuildStep> SubSteps = new List<BuildStep>();
    }

    /// <summary>
    /// Packages run in ascending Order.
    /// </summary>
    public class BuildPackage
    {
        public string Name;
        public int Order;
        public List<BuildStep> Steps;
    }

    /// <summary>
    /// The XML for one drawing. Guid holds the drawing's ElementGuid.
    /// </summary>
    public class XmlData
    {
        public string Xml;
        public string Guid;
        public string Name;
    }

    /// <summary>
    /// Builds icustom function records from compiled indicator files and replaces the stored
    /// copies.
    /// </summary>
    public class CustomIndicators
    {
        /// <summary>
        /// Makes one dtoFunction per .ex4 file in path, named after the file, then deletes all
        /// stored functions whose SystemName is "icustom" and inserts the new ones.
        /// </summary>
        public List<dtoFunction> LoadAll(string path)
        {
            List<dtoFunction> _result = new List<dtoFunction>();

            try
            {
                // If the directory is missing, the result is an empty list and the database is not
                // touched.
                if (System.IO.Directory.Exists(path))
                {
                    //Load all EX4 files
                    string[] _filenames = System.IO.Directory.GetFiles(path, "*.ex4");

                    foreach (string _fullfilename in _filenames)
                    {
                        string _name = System.IO.Path.GetFileNameWithoutExtension(_fullfilename);

                        // A new guid is made on each load, so reloading gives every indicator a
                        // different ElementGuid.
                        dtoFunction _indicator = new dtoFunction(Guid.NewGuid().ToString(), "icustom");

                        _indicator.Name = _name;
                        _indicator.FunctionTypeType = "function-icustom";
                        _indicator.LibraryFunctionName = "icustom";
                        _indicator.bAllowClone = true;
                        _indicator.Configured = false;

                        // Lists the indicator under both "Indicators" and "Custom Indicators" in
                        // the function tree.
                        _indicator.DisplayInfoes.Clear();
                        _indicator.DisplayInfoes.Add(new dtoDisplayInfo { ElementGuid = _indicator.ElementGuid, TreeviewName = "treeview-function", TreeviewMenuPath = "Indicators", IconIndexMedium = 0, DisplayOrder = 1 });
                        _indicator.DisplayInfoes.Add(new dtoDisplayInfo { ElementGuid = _indicator.ElementGuid, TreeviewName = "treeview-function", TreeviewMenuPath = "Custom Indicators", IconIndexMedium = 0, DisplayOrder = 2 });

                        //Use Hardcoded parameters now, will be configured by user via dialog on click
                        _indicator.Parameters.Add(new dtoVariable { DataType = "string", Name = "symbol", Value = "CHART", ElementGuid = Guid.NewGuid().ToString(), FunctionParameterGuid = _indicator.ElementGuid, VarType = "parameter", SystemName = _indicator.SystemName, DisplayOrder = 1, ParmCategory = "Parameters", bReadOnly = false});
                        // "symbol" and "timeframe" start as "CHART". "name" is read-only and holds
                        // the file name.
                        _indicator.Parameters.Add(new dtoVariable { DataType = "integer", Name = "timeframe", Value = "CHART", ElementGuid = Guid.NewGuid().ToString(), FunctionParameterGuid = _indicator.ElementGuid, VarType = "parameter", SystemName = _indicator.SystemName, DisplayOrder = 2, ParmCategory = "Parameters", bReadOnly = false});
                        _indicator.Parameters.Add(new dtoVariable { DataType = "string", Name = "name", Value = _indicator.Name, ElementGuid = Guid.NewGuid().ToString(), FunctionParameterGuid = _indicator.ElementGuid, VarType = "parameter", SystemName = _indicator.SystemName, DisplayOrder = 3, ParmCategory = "Parameters", bReadOnly = true});
                        // A void parameter whose Value is a translated label. Its NVP tags it as
                        // ci_add_parameter under the icustom key.
                        _indicator.Parameters.Add(new dtoVariable { Name = "ci_add_parameter", ElementGuid = Guid.NewGuid().ToString(), FunctionParameterGuid = _indicator.ElementGuid, DataType = "void", VarType = "parameter", SystemName = _indicator.SystemName, DisplayOrder=4, ParmCategory = "Parameters", Value=_T("Add Paramter"), ToolTip=_T("Click to configure input parameters and output lines of Custom Indicator ")+_indicator.Name, NVPs=new List<dtoNVP>(){new dtoNVP(){Name="icustom", Value= "ci_add_parameter"}}});
                        // DisplayOrder 98 and 99 keep mode and shift after the first four
                        // parameters.
                        _indicator.Parameters.Add(new dtoVariable { DataType = "integer", Name = "ci_mode_parameter", Value = "0", ElementGuid = Guid.NewGuid().ToString(), FunctionParameterGuid = _indicator.ElementGuid, VarType = "parameter", SystemName = _indicator.SystemName, DisplayOrder = 98, ParmCategory = "Parameters", bReadOnly = false, NVPs=new List<dtoNVP>(){new dtoNVP(){Name="icustom", Value= "ci_mode_parameter"}}});
                        _indicator.Parameters.Add(new dtoVariable { DataType = "integer", Name = "shift", Value = "1", ElementGuid = Guid.NewGuid().ToString(), FunctionParameterGuid = _indicator.ElementGuid, VarType = "parameter", SystemName = _indicator.SystemName, DisplayOrder=99, ParmCategory = "Parameters", bReadOnly = false});
 
                        _result.Add(_indicator);
                    }

                    //Delete PlatformDB
                    using (PlatformDAL<Function> dao = new PlatformDAL<Function>())
                    {
                        // Deletion and insertion use separate contexts, each with its own
                        // SaveChanges. An exception after this save leaves the deletions stored
                        // without the new rows.
                        List<Function> _indicatorList = dao.Table.Where(f => f.SystemName == "icustom").ToList();
                        foreach (Function systemindicator in _indicatorList) { dao.Table.Remove(systemindicator); }
                        dao.SaveChanges();
                    }

                    //Save PlatformDB
                    using (PlatformDAL<Function> dao = new PlatformDAL<Function>())
                    {
                        foreach (dtoFunction indicator in _result)
                        {
                            // Each dto is converted back to a Function entity for insertion.
                            Function _function = new Function().Set(indicator);
                            dao.Table.Add(_function);
                        }
                        dao.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the error and returns whatever indicators were built before it.
                Globals.Message.Log(ex);
            }
            return _result;
        }

        public void LoadFromIdfFile(string fullpathfilename)
        {
            MessageBox.Show("Load Idf "+fullpathfilename);

            try
            {
                var exists = File.Exists(fullpathfilename);
            }

            catch (Exception ex)
            {
                Globals.Message.Log( ex);
            }
        }

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }
    }
}
