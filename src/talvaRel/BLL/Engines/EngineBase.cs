/*
 * Base for the build engines: it keeps the progress reporter and a step counter that runs from
 * startStep toward endStep, and turns each log call into a BuildProgress report plus a line in the
 * global message log. Every Log overload ends in the private Log(BuildProgress, bool), so each
 * logged message also advances the step. Init or the three-argument constructor must run before
 * logging, because the parameterless constructor leaves the reporter null.
 */
using System;


namespace talvaRel.BLL.Engines
{
    public class EngineBase
    {
        //--------------------------------------------------------------------
        IProgress<BuildProgress>    m_iProgress;
        int                         m_startStep;
        int                         m_endStep;

        //--------------------------------------------------------------------
        public EngineBase()
        {
        }

        //--------------------------------------------------------------------
        public EngineBase(  IProgress<BuildProgress> iProgress, 
                            int startStep, int endStep)
        {
            Init(iProgress, startStep, endStep);
        }

        //--------------------------------------------------------------------
        public void Init(IProgress<BuildProgress> iProgress, 
                            int startStep, int endStep)
        {
            m_iProgress = iProgress;
            m_startStep = startStep;
            m_endStep   = endStep;
        }

        //--------------------------------------------------------------------
        protected void Log(string message, bool error = false)
        {
            // Passing DateTime.Now as the start time makes the reported duration close to zero.
            Log(DateTime.Now, message, error);
        }

        //--------------------------------------------------------------------
        protected void Log(Exception ex)
        {
            Globals.Message.Log(ex);
            // The full exception goes to the global log; the progress report carries only its
            // message, or "Exception" when the message is null.
            Log(DateTime.Now, ex.Message == null ? "Exception" : ex.Message, true);
        }

        //--------------------------------------------------------------------
        protected void Log(DateTime startTime, string message, bool error = false, bool lastStep = false )
        {
            BuildStep bs = new BuildStep() { StartTime = startTime, EndTime = DateTime.Now, Message = message };
            BuildProgress progress;

            // The step compares m_startStep before incrementing it and reports the incremented
            // value; e.g. with startStep 3 and endStep 10 the first call reports 4 and the next 5,
            // and once the counter has passed endStep, endStep is reported.
            progress = new BuildProgress()
            {
                Status = message + "..." + Environment.NewLine + _T("Elapsed MilliSeconds") + ":" + bs.Duration + Environment.NewLine,
                Step = m_startStep++ <= m_endStep ? m_startStep : m_endStep,
                Error = error,
            };
            Log(progress, lastStep);
        }


        //--------------------------------------------------------------------
        private void Log(BuildProgress buildProgress, bool lastStep)
        {
            // A last step forces the bar to endStep however many messages were logged before it.
            if (lastStep)
                buildProgress.Step = m_endStep;

            m_iProgress.Report(buildProgress);

            Globals.Message.Log(buildProgress.Status);
        }

        //--------------------------------------------------------------------
        protected string _T(string text)
        {
            return Globals.Text._T(text);
        }

        //---------------------------------------------------------------------
    }
}
