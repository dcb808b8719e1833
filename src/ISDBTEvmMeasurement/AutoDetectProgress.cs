/*
 * Shows a small always-on-top window with a message box and a progress bar while auto detection
 * runs, and hides itself when the bar fills. Progress comes from two sources that share the same
 * bar: a one-second timer started on Load, and callers invoking AdvanceProgressBar. Whichever
 * reaches Maximum first sets DialogResult to OK and hides the window, and ResetProgressBar clears
 * both so the window can be used again. A user close only hides the window, so the instance
 * survives to be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    using Application = System.Windows.Forms.Application;

    public class AutoDetectProgress : Form
    {
        /// <summary>
        /// Owned by components, so Dispose also releases it. With Maximum 50 and a 1000 ms
        /// interval, the timer alone fills the bar in about 50 seconds.
        /// </summary>
        private Timer m_FlashTimer;
        private IContainer components;
        private ProgressBar progressBar1;
        private TextBox textBox1;

        public AutoDetectProgress(bool createHidden)
        {
            InitializeComponent();
            // Visibility is set once the controls and the Load handler exist, so a shown dialog
            // starts its flash timer.
            Visible = !createHidden;

            // Force the handle creation before the progress is updated,
            // otherwise we'll get an unexpected exception.
            CreateHandle();
        }

        public void SetProgressMax(int max)
        {
            progressBar1.Maximum = max;
        }

        public void ResetProgressBar()
        {
            progressBar1.Value = 0;
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Step is 1 and PerformStep stops at Maximum, so extra calls never overshoot. DoEvents
        /// lets the bar repaint while the caller keeps the UI thread busy.
        /// </summary>
        public void AdvanceProgressBar()
        {
            progressBar1.PerformStep();
            Application.DoEvents();
            if (progressBar1.Value == progressBar1.Maximum)
            {
                DialogResult = DialogResult.OK;
                Hide();
            }
        }

        /// <summary>
        /// Make this progress move so that there is some indication to the user that things are
        /// still working.
        /// </summary>
        private void CalProgress_Load(object sender, EventArgs e)
        {
            progressBar1.Value = 0;
            m_FlashTimer.Tick += Timer;
            m_FlashTimer.Start();
        }

        private void Timer(object sender, EventArgs e)
        {
            if (!IsHandleCreated)
            {
                return;
            }

            // Checked first because assigning Value above Maximum throws.
            if (progressBar1.Value + 1 <= progressBar1.Maximum)
            {
                progressBar1.Value++;
            }
            if (progressBar1.Value == progressBar1.Maximum)
            {
                DialogResult = DialogResult.OK;
                Hide();
            }
        }

        // Progress shouldn't allow being closed
        protected override void OnClosing(CancelEventArgs e)
        {
            var closeArgs = (FormClosingEventArgs)e;
            // Only a user close becomes a hide; other close reasons let the form close normally.
            if (closeArgs.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true; // Hide instead of closing
                Hide();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoDetectProgress));
            progressBar1 = new System.Windows.Forms.ProgressBar();
            textBox1 = new System.Windows.Forms.TextBox();
            m_FlashTimer = new System.Windows.Forms.Timer( components );
            SuspendLayout();
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(29, 136);
            progressBar1.Margin = new System.Windows.Forms.Padding(4);
            progressBar1.Maximum = 50;
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(664, 41);
            progressBar1.Step = 1;
            progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            progressBar1.TabIndex = 0;
            // 
            // m_FlashTimer
            // 
            m_FlashTimer.Interval = 1000;
            // 
            // textBox1
            // 
            textBox1.Font = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            textBox1.Location = new Point(29, 25);
            textBox1.Margin = new System.Windows.Forms.Padding(4);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(664, 90);
            textBox1.TabIndex = 2;
            textBox1.Text = resources.GetString("textBox1.Text");
            textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            textBox1.SelectionStart = 0; textBox1.SelectionLength = 0; //Textbox failing to scroll back to start.
            // 
            // AutoDetectProgress
            // 
            AutoScaleDimensions = new SizeF(8.0f, 16.0f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new Size(717, 196);
            Controls.Add(textBox1);
            Controls.Add(progressBar1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            Location = new Point(10, 20);
            Margin = new System.Windows.Forms.Padding(4);
            Name = "AutoDetectProgress";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Auto Detecting...";
            TopMost = true;
            Load += new System.EventHandler(CalProgress_Load);
            ResumeLayout(false);
            PerformLayout();

        }
    #endregion

        /// <summary>
        /// Lets callers change the message shown above the bar.
        /// </summary>
        public TextBox TextBox1
        {
            get { return textBox1; }
            set { textBox1 = value; }
        }
    }
}
