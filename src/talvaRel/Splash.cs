using System;
using System.Threading;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace talvaRel
{
	#region Partial Class SplashForm

	public partial class SplashForm : NForm
	{
	}

	#endregion Partial Class SplashForm

	#region Class Splash

	/// <summary>
	/// Keeps the splash on its own thread and message loop so it paints while the caller is busy.
	/// </summary>
	public static class Splash
	{
		#region Fields (3) 

		/// <summary>
		/// A Thread object is used for showing and closing the 
		/// splash screen.
		/// </summary>
		public static SplashForm ms_frmSplash = null;
		public static Thread ms_oThread = null;
		private static readonly ManualResetEvent ms_evtShown = new ManualResetEvent(false);

        #endregion Fields

        #region Constructors (1)

        // Static Constructor (1) 

        static Splash()
        {
        }

		#endregion Constructors 

		#region Delegates and Events (1) 

		// Delegates (1) 
		private delegate void CloseSplashScreenDelegate();

		#endregion Delegates and Events 

		#region Methods (5) 

		// Private Methods (3) 
		private static void CloseSplashScreen()
		{
			ms_frmSplash.Close();
		}

		private static void ShowForm()
		{
			// Created here so the splash thread owns the handle; Run returns only when the form
			// closes.
			ms_frmSplash = new SplashForm();
			ms_frmSplash.Shown += delegate { ms_evtShown.Set(); };
			Application.Run(ms_frmSplash);
		}


		// Public Methods (2) 
		/// <summary>
		/// A static method exposed to other classes to
		/// allow the splash screen to be show.  This will
		/// create a new thread and instantiate the Splash.frmSplash
		/// windows form within that thread.
		/// </summary>
		public static void ShowSplashScreen()
		{
			// Make sure it's only launched once.
			if (ms_frmSplash != null)
				return;
			ms_oThread = new Thread(new ThreadStart(ShowForm));
			// Background, so an open splash never keeps the process alive; forms need an STA
			// thread.
			ms_oThread.IsBackground = true;
			ms_oThread.SetApartmentState(ApartmentState.STA);
			ms_oThread.Start();
		}

		public static void CloseForm()
		{
			if (ms_oThread == null)
				return;

			// Wait until the splash thread has created and shown the form.
			while (!ms_evtShown.WaitOne(5))
				if (!ms_oThread.IsAlive)
					return;

			Thread.Sleep(5);

			try
			{
				// Close must run on the form's owning thread, so calls from other threads are
				// marshalled there.
				if (ms_frmSplash.InvokeRequired)
					ms_frmSplash.Invoke(new CloseSplashScreenDelegate(CloseSplashScreen));
				else
					CloseSplashScreen();

			}
			catch (Exception)
			{
				// One retry after 25 ms; a second failure reaches the caller.
				Thread.Sleep(25);

				if (ms_frmSplash.InvokeRequired)
					ms_frmSplash.Invoke(new CloseSplashScreenDelegate(CloseSplashScreen));
				else
					CloseSplashScreen();
			}
		}

		#endregion Methods 
	}

	#endregion Class Splash
}
