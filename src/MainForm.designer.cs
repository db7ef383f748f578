namespace OnekeyCleaner
{
    partial class MainForm
    {       
        private System.ComponentModel.IContainer components = null;

        private ProgressODoom.ProgressBarEx progressBarEx1;
        private ProgressODoom.GradientBackgroundPainter gradientBackgroundPainter1;
        private ProgressODoom.StyledBorderPainter styledBorderPainter1;
        private ProgressODoom.BarberPoleProgressPainter barberPoleProgressPainter1;
        private System.Windows.Forms.Timer animeTimer;
        private System.Windows.Forms.Timer dispTimer;
        
        protected override void Dispose(bool disposing)
        {
            //如果组件不为空
            if (disposing && (components != null))
            {
                //释放组件
                components.Dispose();
            }
            //释放基类资源
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            //实例化组件容器
            this.components = new System.ComponentModel.Container();
            //实例化进度条控件
            this.progressBarEx1 = new ProgressODoom.ProgressBarEx();
            //实例化渐变背景绘图器
            this.gradientBackgroundPainter1 = new ProgressODoom.GradientBackgroundPainter();
            //实例化单纯边框绘图器
            this.styledBorderPainter1 = new ProgressODoom.StyledBorderPainter();
            //实例化螺旋矩阵进度绘图器
            this.barberPoleProgressPainter1 = new ProgressODoom.BarberPoleProgressPainter();
            //实例化计时器
            this.animeTimer = new System.Windows.Forms.Timer(this.components);
            //实例化显示计时器
            this.dispTimer = new System.Windows.Forms.Timer(this.components);
            //挂起布局
            this.SuspendLayout();

            // 修改进度条控件设置
            this.progressBarEx1.BackgroundPainter = gradientBackgroundPainter1;
            this.progressBarEx1.BorderPainter = styledBorderPainter1;
            this.progressBarEx1.Location = new System.Drawing.Point(1, 3);
            this.progressBarEx1.MarqueePercentage = 25;
            this.progressBarEx1.MarqueeSpeed = 30;
            this.progressBarEx1.MarqueeStep = 1;
            this.progressBarEx1.Maximum = 100;
            this.progressBarEx1.Minimum = 0;
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.ProgressPadding = 0;
            this.progressBarEx1.ProgressPainter = barberPoleProgressPainter1;
            this.progressBarEx1.ProgressType = ProgressODoom.ProgressType.Smooth;
            this.progressBarEx1.ShowPercentage = false;
            this.progressBarEx1.Size = new System.Drawing.Size(359, 33);
            this.progressBarEx1.TabIndex = 0;
            this.progressBarEx1.Text = "正在分析清理内存...";
            this.progressBarEx1.Value = 50;
            
            // 修改渐变背景绘图器设置
            this.gradientBackgroundPainter1.BottomColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.gradientBackgroundPainter1.GlossPainter = null;
            this.gradientBackgroundPainter1.TopColor = System.Drawing.Color.FromArgb(240, 240, 240);

            this.styledBorderPainter1.Border3D = System.Windows.Forms.Border3DStyle.Flat;

            this.barberPoleProgressPainter1.Color = System.Drawing.Color.FromArgb(239, 237, 119);
            this.barberPoleProgressPainter1.GlossPainter = null;
            this.barberPoleProgressPainter1.ProgressBorderPainter = null;

            // 设置计时器控件
            this.animeTimer.Interval = 1;
            this.animeTimer.Tick += new System.EventHandler(this.startAnimation);
            this.dispTimer.Tick += new System.EventHandler(this.dispExitAnimation);
            // 设置主窗体控件
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 38);
            this.Controls.Add(this.progressBarEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MainForm";
            this.ShowInTaskbar = false;
            this.Text = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
        }
    }
}
