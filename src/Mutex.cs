/*
 * Stops a second copy from running by means of a named system mutex, and releases that mutex on
 * shutdown.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace SJ_FreeSoft_Main {
  public class Mutex {
    /// <summary>
    /// Created unowned and named after the process, so every process started under the same
    /// executable name shares it.
    /// </summary>
    private System.Threading.Mutex mutex = new System.Threading.Mutex(false, Process.GetCurrentProcess().ProcessName);

    //------------------------------------------------------------------------------------------
    // 重複起動判定
    //------------------------------------------------------------------------------------------
    public bool Check_Duplicate() {
      bool boolDuplicated;
      String strAppName = Process.GetCurrentProcess().ProcessName;
      // WaitOne with 0 tries to take the mutex without waiting. A failure means another process
      // holds it, so the message is shown and true is returned.
      if (boolDuplicated = !mutex.WaitOne(0, false)) MessageBox.Show("Cannot run more than one instance of " + strAppName, "Force Application Termination!", MessageBoxButton.OK, MessageBoxImage.Hand);
      
      return boolDuplicated;
    }

    //------------------------------------------------------------------------------------------
    // 終了処理
    //------------------------------------------------------------------------------------------
    public void Close() {
      if (mutex == null) return;
      // ReleaseMutex throws if this thread does not own the mutex, as in a refused duplicate; the
      // catch ignores that.
      try {
        mutex.ReleaseMutex();
        mutex.Close();
      } catch {
      }
    }
  }
}
