/*
 * Runs the cleaner on a host with Mono and /proc, using copies of /bin/sleep placed in folders
 * named WindowsApps as the processes it should close. One test launches the built program and
 * another calls ProcessAssHole.justCleanIt directly, checking that such processes end unless the
 * whitelist file names them. Another test shows MainForm and records each text its progress bar
 * displays. A further test compares MemUserate's figures with /proc/meminfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ProgressODoom;
using Xunit;

namespace OnekeyCleaner.Tests
{
    public class JobTests
    {
        static string TempFolder(string name)
        {
            // The random middle segment keeps each call's folder distinct, while the last segment
            // ends the path in name, such as .../WindowsApps.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), name);
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A process named name whose executable lies in folder: a copy of sleep.
        static Process StartFrom(string folder, string name)
        {
            string exe = Path.Combine(folder, name);
            File.Copy("/bin/sleep", exe);
            // The argument 120 keeps sleep alive for two minutes, well past every wait in these
            // tests.
            return Process.Start(new ProcessStartInfo(exe, "120") { UseShellExecute = false });
        }

        [Fact]
        public void StartedProgramClosesStoreAppsAndExitsWithOne()
        {
            Process storeApp = StartFrom(TempFolder("WindowsApps"), "storeapp");
            string folder = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);
            using (Process cleaner = Process.Start(new ProcessStartInfo("mono", "OnekeyCleaner.exe") { WorkingDirectory = folder, UseShellExecute = false }))
            {
                Assert.True(cleaner.WaitForExit(60000));
                Assert.Equal(1, cleaner.ExitCode);
            }
            // The store app was started before the cleaner, so its exit here shows that the
            // program closed it.
            Assert.True(storeApp.WaitForExit(5000));
        }

        [Fact]
        public void FormShowsLoadRunsBarToZeroAndReportsFreedMemory()
        {
            var texts = new List<string>();
            bool reachedZero = false;
            using (var form = new MainForm())
            {
                var bar = (ProgressBarEx)form.Controls[0];
                // Records every text the bar shows and notes whether any change happened while
                // Value was 0.
                bar.TextChanged += delegate { texts.Add(bar.Text); reachedZero |= bar.Value == 0; };
                form.Show();
                // Pumps the message queue so the form can work until the freed-memory text
                // appears, giving up after 60 seconds.
                for (DateTime end = DateTime.Now.AddSeconds(60); !bar.Text.StartsWith("共释放出了") && DateTime.Now < end; )
                    Application.DoEvents();
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                Assert.Equal(new Point(screen.Width - 360, screen.Height - 89), form.Location);
                Assert.Equal(new Size(363, 38), form.ClientSize);
            }
            Assert.Matches(@"^当前使用率:\d+%，正在分析清理内存\.\.$", texts[0]);
            Assert.Contains(texts, text => Regex.IsMatch(text, @"^示例网工具-已用内存:\d+%$"));
            Assert.True(reachedZero);
            Assert.Matches(@"^共释放出了-?\d+ MB可用内存$", texts.Last());
        }

        [Fact]
        public void MemorySnapshotIsInRange()
        {
            var memory = new MemUserate();
            long totalKb = long.Parse(Regex.Match(File.ReadAllText("/proc/meminfo"), @"MemTotal:\s+(\d+)").Groups[1].Value);
            // Integer division of the kB figure, so 16384100 kB gives 16000 MB.
            Assert.Equal(totalKb / 1024, memory.allinfo);
            Assert.InRange(memory.useinfo, 0, memory.allinfo);
            Assert.InRange(memory.userate, 0, 100);
        }

        [Fact]
        public void CleanerSparesWhitelistedStoreAppsAndOtherFolders()
        {
            string work = TempFolder("work"), apps = TempFolder("WindowsApps"), cwd = Environment.CurrentDirectory;
            Process listed = StartFrom(apps, "Listed"), unlisted = StartFrom(apps, "unlisted");
            Process elsewhere = StartFrom(TempFolder("other"), "unlisted");
            try
            {
                Environment.CurrentDirectory = work;
                // "LISTED" spares the process named "Listed", so the test expects a
                // case-insensitive name match.
                File.WriteAllText("白名单.txt", "白名单\r\nLISTED\r\n");
                ProcessAssHole.justCleanIt();
                Assert.True(unlisted.WaitForExit(5000));
                Assert.False(listed.WaitForExit(500));

                File.Delete("白名单.txt");
                ProcessAssHole.justCleanIt();
                Assert.True(listed.WaitForExit(5000));
                // Without the whitelist the listed app now ends, but a process outside a
                // WindowsApps folder is left alone.
                Assert.False(elsewhere.WaitForExit(500));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                // The cleaner leaves this process running, so the test ends it itself.
                elsewhere.Kill();
            }
        }
    }
}
