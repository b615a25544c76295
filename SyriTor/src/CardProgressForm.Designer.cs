using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace SyriTor
{
    partial class CardProgressForm
    {
        System.ComponentModel.IContainer components = null;
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 设计器生成的代码

       
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardProgressForm));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.hintLabel = new System.Windows.Forms.Label();
            this.singleProgressBar = new System.Windows.Forms.ProgressBar();
            this.singleFileLabel = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.progressBar.Location = new System.Drawing.Point(8, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(334, 21);
            this.progressBar.TabIndex = 0;
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.hintLabel.AutoSize = true;
            this.hintLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.hintLabel.Location = new System.Drawing.Point(5, 8);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(161, 12);
            this.hintLabel.TabIndex = 2;
            this.hintLabel.Text = "正在添加图片，请等待......";
            this.singleProgressBar.Location = new System.Drawing.Point(8, 77);
            this.singleProgressBar.Name = "singleProgressBar";
            this.singleProgressBar.Size = new System.Drawing.Size(332, 23);
            this.singleProgressBar.TabIndex = 3;
            this.singleFileLabel.AutoSize = true;
            this.singleFileLabel.Location = new System.Drawing.Point(8, 54);
            this.singleFileLabel.Name = "singleFileLabel";
            this.singleFileLabel.Size = new System.Drawing.Size(77, 12);
            this.singleFileLabel.TabIndex = 4;
            this.singleFileLabel.Text = "当前文件进度";
            this.btnCancel.Location = new System.Drawing.Point(265, 115);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button1_Click);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
            this.ClientSize = new System.Drawing.Size(352, 150);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.singleFileLabel);
            this.Controls.Add(this.singleProgressBar);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CardProgressForm";
            this.Opacity = 0.8;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CardProgressForm_FormClosing);
            this.Shown += new System.EventHandler(this.CardProgressForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ProgressBar progressBar;
        private BackgroundWorker backgroundWorker;
        internal Label hintLabel;
        private ProgressBar singleProgressBar;
        private Label singleFileLabel;
        private Button btnCancel;

        #endregion

        }
}
