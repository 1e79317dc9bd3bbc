/*
 * Allows one running copy per user session through a named mutex. A second launch shows the
 * duplicate-process error with its numeric code and exits. Otherwise the main form runs until it
 * closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using VncGuiApp.Properties;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;

namespace VncGuiApp
{
  static class Program
  {
    
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main()
    {
      // Get the Mutex.
      Mutex mutex = new Mutex(false, Resources.AppName);                  

      // Attempt to acquire it without blocking.
      if (!mutex.WaitOne(0, false))              
      {
        MessageBox.Show(VncGuiApp.GetErrorMessage(VncGuiApp.VncErrorCode.E_DUPPLICATE_PROCESS) + "(" + (int)VncGuiApp.VncErrorCode.E_DUPPLICATE_PROCESS + ")",
          Resources.AppName + " " + VncView.Error,
          MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        return;
      }

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new Main2(new VncGuiApp()));
      // Reached only after Application.Run returns, when the main form has closed.
      mutex.ReleaseMutex();
    }
  }
}
