using System;
using System.Threading;
using System.Windows.Forms;
using NorthernApex.Logger;

namespace App2
{
	/// <summary>
	/// Opens the program's log and writes to it every exception that nothing else catches, so that a
	/// start-up failure is recorded.
	/// </summary>
	internal static class LogSetup
	{
		internal static void Initialize()
		{
			Log.Open(Log.BuildName());
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			Application.ThreadException += OnThreadException;
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Log.AddEvent(LogLevel.Exception, "Unhandled exception on the UI thread: {0}", e.Exception);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Log.AddEvent(LogLevel.Exception, "Unhandled exception: {0}", e.ExceptionObject);
		}
	}
}
