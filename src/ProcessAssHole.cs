/*
 * Ends selected processes and then trims the working sets of running processes to free physical
 * memory. justCleanIt first reloads the name list through readini into the shared checks array. It
 * then kills each process whose executable path contains WindowsApps, WWAHost or iexplore, unless
 * that process's name matches an entry in the list, and finishes with ClearMemory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace OnekeyCleaner
{
    class ProcessAssHole
    {
        private static String[] checks = new String[0];
        [DllImport("psapi.dll")]
        private static extern int EmptyWorkingSet(IntPtr hwProc);
        // kill the asshole processes
        public static void justCleanIt()
        {
            readini();
            bool whitelisted = false;
            // collect the cleaner ass hole
            foreach (Process process in Process.GetProcesses())
            using (process)
            {
                // Reading MainModule or calling Kill can throw for protected or already exited
                // processes; the empty catch skips that process and moves on.
                try
                {
                    String s = process.MainModule.FileName;
                    if( s.Contains("WindowsApps") || s.Contains("WWAHost") || s.Contains("iexplore")    ){
                        
                        // Matching ignores case and surrounding whitespace, which also strips the
                        // newline left over after splitting on carriage returns; the scan starts
                        // at index 1, so the first entry is never compared.
                        for (int i = 1; i < checks.Length; ++i)
                        {
                            // this is the shit process we may wanna clean
                            if (process.ProcessName.ToLower().Equals(checks[i].Trim().ToLower()))
                            {
                                whitelisted = true;
                                break;
                            }
                        }
                        if (!whitelisted) process.Kill();
                        // Resetting the flag keeps one match from sparing the next process.
                        whitelisted = false;
                    }
                }
                catch { }
               }
            // clean the asshole memory
            ClearMemory();
        }

        //读取设置配置文件
        private static void readini()
        {
            try
            {
                string str = string.Empty;
                using (StreamReader r = new StreamReader("白名单.txt"))
                {
                    str = r.ReadToEnd();
                }
                // An empty file leaves checks unchanged, which holds no names on the first run.
                if (str != string.Empty)
                {
                    str = str.Replace("\\n", "");
                    checks =str.Split('\r');
                }
            }
            catch
            {
                // If the file is missing or unreadable, checks becomes two empty names, which
                // match no process name.
                checks = new string[2] { "",""};
            }
        }
        public static void ClearMemory()
        {
            // Collecting and waiting for finalizers frees this program's own managed memory before
            // its working set is trimmed along with the rest.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            foreach (Process proc in Process.GetProcesses())
            using (proc)
            {
                if (proc.ProcessName == "System" || proc.ProcessName == "Idle")
                    continue;
                try
                {
                    // Reading Handle can throw when a process cannot be opened; the empty catch
                    // skips such processes, and each Process object is disposed by the using
                    // block.
                    EmptyWorkingSet(proc.Handle);
                }
                catch { }
            }
        }
    }
}
