/*
 * Shows a borderless, topmost progress bar at the bottom-right of the primary screen that reports
 * memory load before and after one cleaning pass. On load, MemUserate takes a snapshot and the bar
 * shows the current load. A worker thread posts the cleaning work back to the UI thread, which
 * starts animeTimer, calls ProcessAssHole.justCleanIt and takes a second snapshot. animeTimer then
 * drains the bar to zero and refills it to the new load, after which dispTimer fades the window
 * out and ends the process.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using ProgressODoom;
namespace OnekeyCleaner
{
    #region 构建MemUserate类
    public class MemUserate
    {//动态链接外部函数
        [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx")]
        public static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX lpBuffer);
        //定义结构休
        public struct MEMORYSTATUSEX
        {
            internal UInt32 dwLength; //分配长度
            internal UInt32 dwMemoryLoad; //内存占用百分率
            internal UInt64 ullTotalPhys; //总物理内存
            internal UInt64 ullAvailPhys; //剩余物理内存
            internal UInt64 ullTotalPageFile; //总页面文件内存
            internal UInt64 ullAvailPageFile; //总可用页面文件内存
            internal UInt64 ullTotalVirtual; //总虚拟内存
            internal UInt64 ullAvailVirtual; //总可用虚拟内存
            internal UInt64 ullAvailExtendedVirtual; //保留
        }

        public int useinfo;//使用信息
        public int allinfo;//全部信息

        public int userate;// 内存占用百分率
        //定义函数
        public MemUserate()
        {
            //建立结构演示体
            MEMORYSTATUSEX vStatus = new MEMORYSTATUSEX();
            // GlobalMemoryStatusEx requires dwLength to equal the struct size before the call.
            vStatus.dwLength = (UInt32)Marshal.SizeOf(vStatus);
            GlobalMemoryStatusEx(ref vStatus);
            //引用函数
            useinfo = System.Convert.ToInt32(vStatus.ullAvailPhys / 1024 / 1024);
            // Byte counts become megabytes by dividing by 1024 twice, e.g. 8,589,934,592 bytes
            // gives 8192; note that useinfo holds available memory, not used memory.
            allinfo = System.Convert.ToInt32(vStatus.ullTotalPhys / 1024 / 1024);
            userate = System.Convert.ToInt32(vStatus.dwMemoryLoad);

        }

    }
    #endregion

    public partial class MainForm : Form
    {
        private MemUserate befMem, nowMem;

        private int befMemValue, posMemValue = 0, posMemrate = 40, prosbar;
        private int rate = -1;
        private bool start = true;
        public MainForm()
        {
            InitializeComponent();
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            this.StartPosition = FormStartPosition.Manual;
            // Anchors the window near the bottom-right corner: its left edge sits the bar width
            // plus one pixel in from the right, and its top sits 89 pixels above the bottom of the
            // screen.
            this.Location = new Point(width - progressBarEx1.Width - 1, height - 89);
            this.TopMost = true;
            // Pixels in the form's back colour are drawn transparent, so only the bar shows.
            TransparencyKey = this.BackColor;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.befMem = new MemUserate();
            this.befMemValue = this.befMem.useinfo;
            this.prosbar = this.befMem.userate;

            this.progressBarEx1.Value = this.prosbar;
            this.progressBarEx1.Text = "当前使用率:" + this.prosbar + "%，正在分析清理内存..";

            Thread dothread = new Thread(new ThreadStart(doThread));
            dothread.Start();
        }

        private void doThread()
        {
            // BeginInvoke runs this delegate on the UI thread, so the cleaning blocks that thread
            // and no animeTimer tick is handled until posMemValue and posMemrate are set; this is
            // why the default posMemrate of 40 is replaced before any tick reads it.
            this.BeginInvoke(new ThreadStart(delegate()
            {
                animeTimer.Enabled = true;
                animeTimer.Start();

                ProcessAssHole.justCleanIt();
                this.nowMem = new MemUserate();
                // The megabytes freed are the rise in available physical memory, e.g. 2000 MB
                // before and 2600 MB after gives 600.
                this.posMemValue = this.nowMem.useinfo - this.befMemValue;
                this.posMemrate = this.nowMem.userate;
                 
            }));
        }

        /// <summary>
        /// Each tick moves the bar by one percent: rate starts at -1, so the bar drains from the
        /// first load down to 0, then rate flips to 1 and the bar climbs until it equals the new
        /// load; e.g. 60% before and 45% after shows 60 down to 0, then 1 up to 45, then the freed
        /// megabytes.
        /// </summary>
        private void startAnimation(object sender, EventArgs e)
        {
            if (this.prosbar == 0)
            {
                this.rate = 1;
                Thread.Sleep(100);
            }
                
            this.prosbar += this.rate;
            this.progressBarEx1.Value = this.prosbar;
            this.progressBarEx1.Text = "示例网工具-已用内存:" + this.prosbar + "%";
            // Checking rate keeps the stop from firing while the bar is still falling past the new
            // load value.
            if (this.rate == 1 && this.prosbar == this.posMemrate)
            {
                this.animeTimer.Stop();
                this.progressBarEx1.Text = "共释放出了" + this.posMemValue + " MB可用内存";
                this.dispTimer.Enabled = true;
            }
        }

        /// <summary>
        /// The first tick holds the final message for 2.5 seconds; each later tick lowers opacity
        /// by 0.05, about twenty steps to zero, and at zero the timer stops and the process exits
        /// with code 1.
        /// </summary>
        private void dispExitAnimation(object sender, EventArgs e)
        {
            if(start){
                Thread.Sleep(2500);
                start = false;
            }
                
            this.Opacity -= 0.05;

            if (this.Opacity == 0)
            {
                this.dispTimer.Stop();
                Environment.Exit(1);
            }
        }
    }
}
