/*
 * Checks a server for a newer release of the application, works out which local files differ,
 * downloads them and installs them over the program folder before offering to start SyriTor.exe.
 * The constructor runs the version check synchronously and builds update_file before the form
 * appears. MainForm_Shown then starts the BackgroundWorker, which fetches each file into a
 * download folder through a temporary ".bin" file that can be resumed. RunWorkerCompleted checks
 * that every file arrived, rewrites Update\Update.xml, copies the files into place and writes the
 * new version to Version.txt. The worker and UI thread share update_file, the index i, the byte
 * counters polled by timer1, and the static m_status that the three step panels paint from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Globalization;

namespace SyritorUpdate
{
    using System.Runtime.InteropServices;

    public class MainForm : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label DetailsLbl;
        private System.Windows.Forms.Label InfoLbl;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label labelUpdateTips;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private DevExpress.XtraEditors.SimpleButton ButtonNext;
        private System.Windows.Forms.Panel panel2;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelPrepare;
        private System.Windows.Forms.Panel panelUpdate;
        private System.Windows.Forms.Panel panelFinish;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        /// <summary>
        /// Its DoWork, ProgressChanged and RunWorkerCompleted handlers are wired in
        /// InitializeComponent; WorkerReportsProgress must stay true for the ReportProgress calls
        /// in Shown and DoWork.
        /// </summary>
        public System.ComponentModel.BackgroundWorker backgroundWorker;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRetry;
        private System.Windows.Forms.Label lblTotalSize;
        private System.Windows.Forms.Label lblCurSize;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblCur;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ErrorProvider errorProvider1;

        /// <summary>
        /// 备份文件地址
        /// </summary>
        private readonly string tempFilePath = Application.StartupPath + "\\download";

        /// <summary>
        /// Holds one culture name such as "zh-CN"; GetDefaultCulture creates it from the current
        /// culture when it is missing.
        /// </summary>
        private string language = Application.StartupPath + "\\Language.txt";

        /// <summary>
        /// Resource keys are this prefix plus a control's Name, e.g. "MainForm." + "DetailsLbl"
        /// gives "MainForm.DetailsLbl".
        /// </summary>
        private string m_LanguagePrefix = "MainForm.";

        /// <summary>
        /// One-based index of the file in update_file being processed; it is both the progress
        /// value and, minus one, the list index, and Retry resets it to 1.
        /// </summary>
        private int i = 1;

        /// <summary>
        /// Filled by reference in Utilities.UpdateSoftware; the constructor goes ahead with the
        /// update only when it equals "200".
        /// </summary>
        private string status = "";

        /// <summary>
        /// Read in a field initializer, so a missing UpdateAddress.txt throws before the
        /// constructor body runs; the endpoint names are appended directly, so the text must end
        /// where a path can follow.
        /// </summary>
        private readonly string m_AddressPrefix = File.ReadAllText(Application.StartupPath + "\\UpdateAddress.txt").Trim();

        /// <summary>
        /// Cleared by HttpDownLoadFile on failure; RunWorkerCompleted sets it back to true and then
        /// derives it again from which files exist in the download folder.
        /// </summary>
        private bool m_Download = true;

        //自定义委托
        private delegate void UpdateDownload(string errorFile);

        /// <summary>
        /// Entries that differ between the local and server lists; null means nothing to download,
        /// and MainForm_Shown tests for that before starting the worker.
        /// </summary>
        List<DownloadInfo> update_file;

        /// <summary>
        /// Start settings for SyriTor.exe, completed in the constructor and used when Finish is
        /// clicked; pro holds a reference to this same object, so later changes to it still apply.
        /// </summary>
        ProcessStartInfo info = new ProcessStartInfo();

        Process pro = new Process();

        /// <summary>
        /// Bytes of the current file received so far; written on the worker thread and read by
        /// timer1 on the UI thread.
        /// </summary>
        private int m_CurrentDownloadLength;

        /// <summary>
        /// Size of the current file taken from DownloadInfo.FileSize, shown by ShowFileSize beside
        /// the byte count.
        /// </summary>
        private int m_CurrentDownloadTotalLength;

        /// <summary>
        /// Releases the designer components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the borderless layout: panel2 is the custom title bar, tableLayoutPanel1 holds
        /// the three step labels drawn by their Paint handlers with pictureBox2 and pictureBox3
        /// between them, and Retry and Next sit at the same place so one is hidden while the other
        /// shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.DetailsLbl = new System.Windows.Forms.Label();
            this.InfoLbl = new System.Windows.Forms.Label();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.simpleButtonRetry = new DevExpress.XtraEditors.SimpleButton();
            this.ButtonNext = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelUpdateTips = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelPrepare = new System.Windows.Forms.Panel();
            this.panelUpdate = new System.Windows.Forms.Panel();
            this.panelFinish = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.xuC_UserTemplate_CloseBtn2 = new XUC_UserTemplate_CloseBtn();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblCur = new System.Windows.Forms.Label();
            this.lblTotalSize = new System.Windows.Forms.Label();
            this.lblCurSize = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // DetailsLbl
            // 
            this.DetailsLbl.AutoSize = true;
            this.DetailsLbl.Location = new System.Drawing.Point(3, 265);
            this.DetailsLbl.Name = "DetailsLbl";
            this.DetailsLbl.Size = new System.Drawing.Size(53, 12);
            this.DetailsLbl.TabIndex = 1;
            this.DetailsLbl.Text = "Details:";
            // 
            // InfoLbl
            // 
            this.InfoLbl.AutoSize = true;
            this.InfoLbl.ForeColor = System.Drawing.Color.Blue;
            this.InfoLbl.Location = new System.Drawing.Point(74, 265);
            this.InfoLbl.Name = "InfoLbl";
            this.InfoLbl.Size = new System.Drawing.Size(0, 12);
            this.InfoLbl.TabIndex = 2;
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(520, 39);
            this.panelControl1.TabIndex = 9;
            this.panelControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControl1_MouseDown);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(3, 245);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(365, 15);
            this.progressBar.TabIndex = 10;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.singleWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panel1.Controls.Add(this.simpleButtonRetry);
            this.panel1.Controls.Add(this.ButtonNext);
            this.panel1.Controls.Add(this.simpleButtonCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 352);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(523, 35);
            this.panel1.TabIndex = 11;
            // 
            // simpleButtonRetry
            // 
            this.simpleButtonRetry.AllowFocus = false;
            this.simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.Retry_cn;
            this.simpleButtonRetry.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonRetry.Location = new System.Drawing.Point(299, 3);
            this.simpleButtonRetry.Name = "simpleButtonRetry";
            this.simpleButtonRetry.Size = new System.Drawing.Size(93, 27);
            this.simpleButtonRetry.TabIndex = 9;
            this.simpleButtonRetry.Tag = "0";
            this.simpleButtonRetry.Click += new System.EventHandler(this.simpleButtonRetry_Click);
            this.simpleButtonRetry.MouseEnter += new System.EventHandler(this.simpleButtonRetry_MouseEnter);
            this.simpleButtonRetry.MouseLeave += new System.EventHandler(this.simpleButtonRetry_MouseLeave);
            // 
            // ButtonNext
            // 
            this.ButtonNext.AllowFocus = false;
            this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_cn;
            this.ButtonNext.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.ButtonNext.Location = new System.Drawing.Point(299, 4);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(93, 27);
            this.ButtonNext.TabIndex = 8;
            this.ButtonNext.Tag = "0";
            this.ButtonNext.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ButtonNext_MouseClick);
            this.ButtonNext.MouseEnter += new System.EventHandler(this.simpleButton1_MouseEnter);
            this.ButtonNext.MouseLeave += new System.EventHandler(this.simpleButton1_MouseLeave);
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.AllowFocus = false;
            this.simpleButtonCancel.Appearance.Font = new System.Drawing.Font("YouYuan", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.simpleButtonCancel.Appearance.Options.UseFont = true;
            this.simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelBar_cn;
            this.simpleButtonCancel.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonCancel.Location = new System.Drawing.Point(416, 4);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(93, 27);
            this.simpleButtonCancel.TabIndex = 7;
            this.simpleButtonCancel.Tag = "Cancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButton2_Click);
            this.simpleButtonCancel.Paint += new System.Windows.Forms.PaintEventHandler(this.simpleButton1_Paint);
            this.simpleButtonCancel.MouseEnter += new System.EventHandler(this.simpleButton2_MouseEnter);
            this.simpleButtonCancel.MouseLeave += new System.EventHandler(this.simpleButton2_MouseLeave);
            // 
            // labelUpdateTips
            // 
            this.labelUpdateTips.AutoSize = true;
            this.labelUpdateTips.Location = new System.Drawing.Point(3, 43);
            this.labelUpdateTips.Name = "labelUpdateTips";
            this.labelUpdateTips.Size = new System.Drawing.Size(137, 12);
            this.labelUpdateTips.TabIndex = 18;
            this.labelUpdateTips.Text = "正在升级产品请稍等 ...";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 79.6875F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.3125F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.Controls.Add(this.panelPrepare, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelUpdate, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.panelFinish, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 3, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(365, 29);
            this.tableLayoutPanel1.TabIndex = 20;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // panelPrepare
            // 
            this.panelPrepare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPrepare.Location = new System.Drawing.Point(0, 0);
            this.panelPrepare.Margin = new System.Windows.Forms.Padding(0);
            this.panelPrepare.Name = "panelPrepare";
            this.panelPrepare.Size = new System.Drawing.Size(102, 29);
            this.panelPrepare.TabIndex = 18;
            this.panelPrepare.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPrepare_Paint);
            // 
            // panelUpdate
            // 
            this.panelUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUpdate.Location = new System.Drawing.Point(128, 0);
            this.panelUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.panelUpdate.Name = "panelUpdate";
            this.panelUpdate.Size = new System.Drawing.Size(100, 29);
            this.panelUpdate.TabIndex = 19;
            this.panelUpdate.Paint += new System.Windows.Forms.PaintEventHandler(this.panelUpdate_Paint);
            // 
            // panelFinish
            // 
            this.panelFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFinish.Location = new System.Drawing.Point(255, 0);
            this.panelFinish.Margin = new System.Windows.Forms.Padding(0);
            this.panelFinish.Name = "panelFinish";
            this.panelFinish.Size = new System.Drawing.Size(110, 29);
            this.panelFinish.TabIndex = 20;
            this.panelFinish.Paint += new System.Windows.Forms.PaintEventHandler(this.panelFinish_Paint);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(102, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(26, 29);
            this.panel4.TabIndex = 21;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.Image = SyritorUpdate.Properties.Resources.箭头;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(26, 29);
            this.pictureBox2.TabIndex = 16;
            this.pictureBox2.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pictureBox3);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(228, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(27, 29);
            this.panel5.TabIndex = 22;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox3.Image = SyritorUpdate.Properties.Resources.蓝色;
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(27, 29);
            this.pictureBox3.TabIndex = 17;
            this.pictureBox3.TabStop = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.Color.Silver;
            this.richTextBox1.Location = new System.Drawing.Point(3, 58);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(365, 181);
            this.richTextBox1.TabIndex = 21;
            this.richTextBox1.Text = "";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panel2.Controls.Add(this.xuC_UserTemplate_CloseBtn2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(523, 36);
            this.panel2.TabIndex = 39;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            this.panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel2_MouseDown);
            // 
            // xuC_UserTemplate_CloseBtn2
            // 
            this.xuC_UserTemplate_CloseBtn2.Appearance.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.xuC_UserTemplate_CloseBtn2.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn2.Location = new System.Drawing.Point(467, 0);
            this.xuC_UserTemplate_CloseBtn2.Name = "xuC_UserTemplate_CloseBtn2";
            this.xuC_UserTemplate_CloseBtn2.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn2.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = SyritorUpdate.Properties.Resources.tupian;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(131, 316);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.19231F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 74.80769F));
            this.tableLayoutPanel2.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 36);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(523, 316);
            this.tableLayoutPanel2.TabIndex = 40;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblTotal);
            this.panel3.Controls.Add(this.lblCur);
            this.panel3.Controls.Add(this.lblTotalSize);
            this.panel3.Controls.Add(this.lblCurSize);
            this.panel3.Controls.Add(this.tableLayoutPanel1);
            this.panel3.Controls.Add(this.progressBar);
            this.panel3.Controls.Add(this.richTextBox1);
            this.panel3.Controls.Add(this.InfoLbl);
            this.panel3.Controls.Add(this.DetailsLbl);
            this.panel3.Controls.Add(this.labelUpdateTips);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(134, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(386, 310);
            this.panel3.TabIndex = 13;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(230, 286);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(0, 12);
            this.lblTotal.TabIndex = 25;
            // 
            // lblCur
            // 
            this.lblCur.AutoSize = true;
            this.lblCur.Location = new System.Drawing.Point(62, 286);
            this.lblCur.Name = "lblCur";
            this.lblCur.Size = new System.Drawing.Size(0, 12);
            this.lblCur.TabIndex = 24;
            // 
            // lblTotalSize
            // 
            this.lblTotalSize.AutoSize = true;
            this.lblTotalSize.Location = new System.Drawing.Point(163, 286);
            this.lblTotalSize.Name = "lblTotalSize";
            this.lblTotalSize.Size = new System.Drawing.Size(65, 12);
            this.lblTotalSize.TabIndex = 23;
            this.lblTotalSize.Text = "File Size:";
            // 
            // lblCurSize
            // 
            this.lblCurSize.AutoSize = true;
            this.lblCurSize.Location = new System.Drawing.Point(3, 286);
            this.lblCurSize.Name = "lblCurSize";
            this.lblCurSize.Size = new System.Drawing.Size(53, 12);
            this.lblCurSize.TabIndex = 22;
            this.lblCurSize.Text = "Current:";
            // 
            // timer1
            // 
            this.timer1.Interval = 10;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ClientSize = new System.Drawing.Size(523, 387);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = SyritorUpdate.Properties.Resources.Androidlogo;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SyritorUpdate";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private int downloadFileSign = 0;

        /// <summary>
        /// The order matters: the culture must be known before Applanguage looks up strings, and
        /// update_file must be built here so MainForm_Shown can start the download.
        /// </summary>
        public MainForm()
        {

            InitializeComponent();
            
            // GetString reads DEFAULT_CULTURE, so it has to be set before any text is fetched.
            DEFAULT_CULTURE = GetDefaultCulture();

            Applanguage();

            // Prepare makes panelPrepare paint as the active step; the two separator images are
            // swapped here and swapped back in DoWork, so they follow the current step.
            m_status = DownloadStatus.Prepare;
            this.pictureBox2.Image = SyritorUpdate.Properties.Resources.蓝色;
            this.pictureBox3.Image = SyritorUpdate.Properties.Resources.箭头;

            this.DetailsLbl.Visible = false;
            this.lblCurSize.Visible = false;
            this.lblTotalSize.Visible = false;

            // Next stays disabled until RunWorkerCompleted enables it as the Finish button.
            this.ButtonNext.Enabled = false;
            this.simpleButtonRetry.Visible = false;
            this.ButtonNext.Visible = true;
            
            // The local version text is sent as the query value, e.g. prefix +
            // "esCheckVersion.sw?ver=" + contents of Version.txt.
            string hVersion = System.IO.File.ReadAllText(Application.StartupPath + "\\Version.txt");

            string url = m_AddressPrefix + "esCheckVersion.sw?ver=" + hVersion;
            // result holds the server reply text, which GetServerCompareFile parses below.
            string result = Utilities.UpdateSoftware(url, ref status);

            string serverinforesult = "";
            if (status.Equals("200"))
            {
                // The local list and the server list are compared to give the entries whose files
                // must be downloaded; serverinforesult receives text that is shown in
                // richTextBox1.
                List<DownloadInfo> clientFile = Utilities.ReadUpdateFile();
                List<DownloadInfo> serverFile = Utilities.GetServerCompareFile(result, ref serverinforesult);
                update_file = Utilities.CompareUpdateFile(clientFile, serverFile);
                // Progress values are file indexes, so with 5 files the bar runs from 1 to 5.
                progressBar.Maximum = update_file.Count;
                if (update_file.Count == 0)
                {
                    // A newer version with no file changed is taken as installed, and there is nothing to download.
                    File.WriteAllText(Application.StartupPath + "\\Version.txt", Utilities.server_version);
                    // A null list makes MainForm_Shown skip starting the worker.
                    update_file = null;
                    // Application.Exit returns to its caller, so the rest of the constructor still
                    // runs.
                    Application.Exit();
                }

                backgroundWorker.WorkerSupportsCancellation = true;
                richTextBox1.AppendText(serverinforesult);
            }
            else
            {
                // Any status other than "200" ends the program without updating.
                Application.Exit();
            }
            info.FileName = "SyriTor.exe";
            if (Type.GetType("Mono.Runtime") != null)   // Mono starts an .exe only through mono
            {
                // Under mono the program path becomes the argument, quoted so a StartupPath with
                // spaces stays one argument.
                info.Arguments = "\"" + Application.StartupPath + "/" + info.FileName + "\"";
                info.FileName = "mono";
            }
            pro.StartInfo = info;
            
            this.simpleButtonRetry.Visible = false;
        }

        /// <summary>
        /// Label texts come from resources keyed by control name; the button images carry their own
        /// text, so zh-CN picks the _cn images and every other culture, Japanese included, picks
        /// the _en ones.
        /// </summary>
        private void Applanguage()
        {
            DetailsLbl.Text = GetString(m_LanguagePrefix + DetailsLbl.Name);
            lblCurSize.Text = GetString(m_LanguagePrefix + lblCurSize.Name);
            lblTotalSize.Text = GetString(m_LanguagePrefix + lblTotalSize.Name);
            labelUpdateTips.Text = GetString(m_LanguagePrefix + labelUpdateTips.Name);

            if (DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelBar_cn;
                ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_cn;
                simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.Retry_cn;
            }
            else
            {
                simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelBar_en;
                ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_en;
                simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.Retry_en;
            }
        }

        /// <summary>
        /// Results of HttpDownLoadFile: 0 when the final file already exists, 1 at the end of the
        /// resume path, 2 at the end of a fresh download, 3 to ask DoWork for one more attempt, and
        /// 4 for a failure.
        /// </summary>
        private enum DownloadFileSign
        {
            Exists = 0,
            Resumed = 1,
            Downloaded = 2,
            Retry = 3,
            ErrorFile = 4
        }

        /// <summary>
        /// 文件下载状态
        /// </summary>
        public enum DownloadStatus
        {
            /// <summary>
            /// Each value marks which of panelPrepare, panelUpdate or panelFinish paints as the
            /// active step.
            /// </summary>
            Prepare = 0,
            Updating = 1,
            Finished = 2,
        };
       
        /// <summary>
        /// Static step state, set to Prepare in the constructor, Updating in DoWork and Finished in
        /// RunWorkerCompleted, and read by the three step Paint handlers.
        /// </summary>
        public static DownloadStatus m_status;
      
        /// <summary>
        /// Compared by its ToString() to "zh-CN" throughout the form to choose image sets;
        /// GetString can replace it with CurrentCulture.
        /// </summary>
        public static CultureInfo DEFAULT_CULTURE;
        
        /// <summary>
        /// Created on the first GetString call and reused afterwards.
        /// </summary>
        private static ResourceManager LANGUAGE_RESOURCE;

        /// <summary>
        /// Looks up a string in the form's resource set for DEFAULT_CULTURE; a missing key gives
        /// null, as ResourceManager.GetString does.
        /// </summary>
        public static string GetString(string itemName)
        {
            string itemText = string.Empty;
            if (LANGUAGE_RESOURCE == null)
            {
                LANGUAGE_RESOURCE = new ResourceManager("SyriTorUpdate.Globalization.SyriTorUpdate", Assembly.GetExecutingAssembly());
            }
            try { itemText = LANGUAGE_RESOURCE.GetString(itemName, DEFAULT_CULTURE); }
            catch
            {
                // After a failed lookup the current culture replaces DEFAULT_CULTURE for good,
                // which also changes the image sets chosen later; a second failure is not caught.
                DEFAULT_CULTURE = CultureInfo.CurrentCulture;
                itemText = LANGUAGE_RESOURCE.GetString(itemName, DEFAULT_CULTURE);
            }
            return itemText;
        }

        /// <summary>
        /// Maps the saved language name to a culture, saving the current culture's name on first
        /// run so that later runs reuse it.
        /// </summary>
        private CultureInfo GetDefaultCulture()
        {
            CultureInfo cur;
            string language_use;
            if (File.Exists(language))
            {
                language_use = File.ReadAllText(language);
            }
            else
            {
                language_use = System.Globalization.CultureInfo.CurrentCulture.ToString();
                File.Create(language).Close();
                File.WriteAllText(language, language_use);
            }
            // The file text is matched exactly, so "en-US", "zh-TW" or "zh-CN" followed by a
            // newline all fall to the default.
            switch (language_use)
            {
                case "zh-CN":
                    // CreateSpecificCulture turns "zh-CN" into zh-CN, "ja" into ja-JP and "en"
                    // into en-US, so the "zh-CN" comparisons elsewhere match only the first.
                    cur = CultureInfo.CreateSpecificCulture(language_use);
                    break;
                case "ja":
                    cur = CultureInfo.CreateSpecificCulture("ja");
                    break;
                case "en":
                    cur = CultureInfo.CreateSpecificCulture("en");
                    break;
                default:
                    cur = CultureInfo.CreateSpecificCulture("en");
                    break;
            }
            return cur;
        }

        /// <summary>
        /// 把当前进程显示并且激活到前面来
        /// </summary>
        public static bool HandleRunningInstance(Process instance)
        {
            // Maximizes the other program's main window and then tries to bring it to the front;
            // the result of SetForegroundWindow is returned.
            ShowWindowAsync(instance.MainWindowHandle, WS_MAXIMIZE);
            return SetForegroundWindow(instance.MainWindowHandle);
        }

        /// <summary>
        /// 最大化
        /// </summary>
        private const int WS_MAXIMIZE = 3;

        //使目标窗体Activer
        [DllImport("User32.dll")]
        private static extern Int32 SendMessage(IntPtr wnd, Int32 msg, IntPtr wP, IntPtr lP);
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);//设定目标窗体到最前面显示

        /// <summary>
        /// Starts the download once the form is visible, provided the constructor left a list; the
        /// size labels appear and timer1 begins polling the byte counters every 10 ms.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (update_file != null)
            {
                // Moves the bar to the first file before any download starts.
                backgroundWorker.ReportProgress(i);
                this.DetailsLbl.Visible = true;
                this.lblCurSize.Visible = true;
                this.lblTotalSize.Visible = true;
                // i is 1 here, so the labels show the first file in the list.
                InfoLbl.Text = update_file[i - 1].FilePath;
                this.lblTotal.Text = update_file[i - 1].FileSize + "KB";
                this.timer1.Enabled = true;
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Called from the worker thread; Invoke re-enters on the UI thread and blocks the worker
        /// until the labels are changed, then Retry replaces Next.
        /// </summary>
        private void ShowUpdate(string errorFile)
        {
            if (this.InvokeRequired)
            {
                UpdateDownload showDelegate = new UpdateDownload(this.ShowUpdate);
                this.Invoke(showDelegate, new object[] { errorFile });
            }
            else
            {
                this.simpleButtonRetry.Visible = true;
                this.ButtonNext.Visible = false;
                string name = errorFile;
                this.InfoLbl.Text = name + "     " + GetString("MainForm.DownloadFailed");
            }
        }

        /// <summary>
        /// Runs on the worker thread and fetches each listed file into the download folder in list
        /// order, reporting progress after each one.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            m_status = DownloadStatus.Updating;
            pictureBox2.Image = SyritorUpdate.Properties.Resources.箭头;
            pictureBox3.Image = SyritorUpdate.Properties.Resources.蓝色;
            foreach (DownloadInfo info in update_file)
            {

                string fileName = info.FilePath;
                string siganture = info.FileSignature;
                
                // Each file is requested by the server version and its signature rather than by
                // its path.
                string downloadUrl = m_AddressPrefix + "esDownloadFile.sw?ver=" + Utilities.server_version + "&signature=" + siganture;
                if (!Directory.Exists(tempFilePath))
                {
                    Directory.CreateDirectory(tempFilePath);
                }
                // The file's path under download may contain folders, e.g. "lib\a.dll", so the
                // folder for it is created before writing.
                string dir = tempFilePath + "\\" + fileName;
                if (!Directory.Exists(Utilities.GetFilePath(dir)))
                {
                    Directory.CreateDirectory(Utilities.GetFilePath(dir));
                }
                int k = HttpDownLoadFile(downloadUrl, tempFilePath, fileName);
                // Retry is returned only for SyriTor.exe and BlowfishClass.dll; they get one more
                // attempt, and a second Retry result is not handled here, so the completion
                // handler's file check reports it.
                if (k == (int)DownloadFileSign.Retry)
                {
                    k = HttpDownLoadFile(downloadUrl, tempFilePath, fileName);
                    if (k == (int)DownloadFileSign.ErrorFile)
                    {
                        ShowUpdate(info.FilePath);
                        // CancelAsync only sets CancellationPending; this loop does not read it,
                        // so the remaining files are still attempted.
                        this.backgroundWorker.CancelAsync();
                    }
                }
                else if (k == (int)DownloadFileSign.ErrorFile)
                {
                    ShowUpdate(info.FilePath);
                    this.backgroundWorker.CancelAsync();
                }
                // Reports the current index and then advances it; with 3 files the reports are 1,
                // 2 and 3, and i ends at 4.
                backgroundWorker.ReportProgress(i++);
            }
        }

        /// <summary>
        /// Saves one file to fileSaveDir\fileName through a temporary file, resuming that temporary
        /// file when one is left from an earlier run, and returns a DownloadFileSign value as an
        /// int.
        /// </summary>
        private int HttpDownLoadFile(string downloadUrl, string fileSaveDir, string fileName, string signature = null)
        {

            // Keeps the name up to and including its last dot, so "lib\a.dll" gives the temporary
            // file "lib\a.bin"; a name with no dot gives an empty prefix and the temporary file
            // "bin".
            string fileExt = fileName.Substring(0, fileName.LastIndexOf(".", StringComparison.Ordinal) + 1);
            if (!Directory.Exists(fileSaveDir))
            {
                Directory.CreateDirectory(fileSaveDir, null);
            }
            string tmpFile = fileSaveDir + "\\" + fileExt + "bin";         //临时文件
            string saveFile = fileSaveDir + "\\" + fileName;                //为了覆盖之前的文件,将下载下来的临时文件换名为saveFile

            // 增加进度条数据
            foreach (DownloadInfo info in update_file)
            {
                // Sets the total shown beside the byte counter from the list entry, unless the
                // file is already saved.
                if (info.FilePath.Equals(fileName) && !File.Exists(saveFile))
                {
                    m_CurrentDownloadTotalLength = Convert.ToInt32(info.FileSize);
                    break;
                }
            }
            // An already saved file is skipped, so Retry can restart from the first file and
            // download only the ones that are missing.
            if (File.Exists(saveFile)) return 0;
            // Resume path: the bytes already in the temporary file are kept, and only the rest is
            // requested.
            if (File.Exists(tmpFile))
            {
                long startPos = 0;
                FileStream fs = File.OpenWrite(tmpFile);
                startPos = fs.Length;
                // OpenWrite starts at position 0, so seeking by the file length from the current
                // position moves to its end, where new bytes are appended.
                fs.Seek(startPos, SeekOrigin.Current);
                HttpWebResponse response = null;
                try
                {
                    HttpWebRequest request; request = WebRequest.Create(downloadUrl) as HttpWebRequest;
                    request.Timeout = 30000;
                    request.Method = "GET";
                    request.Accept = "*/*";
                    if (startPos > 0)
                    {
                        // The Range header asks for the bytes from startPos onward; the int cast
                        // limits resuming to offsets below 2 GB.
                        request.AddRange((int)startPos);//设置http头部,从指定位置开始传输数据 
                    }
                    response = request.GetResponse() as HttpWebResponse;
                    // Only a 206 Partial Content reply is written; any other status leaves the
                    // temporary file as it is and the method returns 1 with no saved file.
                    if (response.StatusCode == System.Net.HttpStatusCode.PartialContent)
                    {
                        // For a 206 reply ContentLength counts only the remaining bytes, e.g. a
                        // 10000-byte file with 4000 kept gives 6000.
                        int length = (int)response.ContentLength;
                        DateTime dt = response.LastModified;
                        if (length > 0)
                        {
                            Stream stream = response.GetResponseStream();
                            BinaryReader br = new BinaryReader(stream);
                            byte[] data = new byte[4096];
                            
                            // Starting the counter at the kept length makes the size label show
                            // the whole file's progress, not just this request.
                            m_CurrentDownloadLength = Convert.ToInt32(startPos);
                            try
                            {
                                int dataLength = 0;
                                // Reads at most 4096 bytes or what remains; Read may return fewer,
                                // and length is reduced by the actual count.
                                if (length > 4096)
                                {
                                    dataLength = br.Read(data, 0, 4096);
                                }
                                else
                                {
                                    dataLength = br.Read(data, 0, length);
                                }
                                fs.Write(data, 0, dataLength);
                                length -= dataLength;
                                m_CurrentDownloadLength += dataLength;
                                while (length > 0)
                                {
                                    if (length > 4096)
                                    {
                                        dataLength = br.Read(data, 0, 4096);
                                    }
                                    else
                                    {
                                        dataLength = br.Read(data, 0, length);
                                    }
                                    fs.Write(data, 0, dataLength);
                                    fs.Flush();
                                    length -= dataLength;
                                    m_CurrentDownloadLength += dataLength;
                                }
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                if (stream != null)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                    stream = null;
                                }
                                // The finished temporary file replaces the saved file, its
                                // creation time is set to the server's Last-Modified value, and
                                // the temporary file is removed.
                                File.Copy(tmpFile, saveFile, true);   //将目标下载完成的文件复制到目标文件夹
                                File.SetCreationTime(saveFile, dt);
                                File.Delete(tmpFile);                   //删除备份文件夹中的文件                          
                            }
                            catch (System.Exception)
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }

                                if (stream != null)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                    stream = null;
                                }
                                m_Download = false;
                                return (int)DownloadFileSign.ErrorFile;
                            }
                            finally
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                if (stream != null)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                    stream = null;
                                }
                            }
                        }
                        else
                        {
                            if (response != null)
                            {
                                response.Close();
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                    m_Download = false;
                    return (int)DownloadFileSign.ErrorFile;
                }
                // Resume path result, reached after a successful resume and after a non-206 reply
                // alike.
                return 1;
            }
            else
            {
                // Fresh path: there is no temporary file, so the whole file is requested.
                HttpWebResponse response = null;
                try
                {
                    HttpWebRequest request; request = WebRequest.Create(downloadUrl) as HttpWebRequest;
                    request.Timeout = 30000;
                    request.Method = "GET";
                    request.Accept = "*/*";

                    // 如果保存的文件存在则文件最后一次修改的时间
                    if (File.Exists(saveFile))
                    {
                        request.IfModifiedSince = File.GetCreationTime(saveFile);
                    }
                    response = request.GetResponse() as HttpWebResponse;

                    // Only a 200 reply is written; any other status falls through to the
                    // Downloaded result with no file saved.
                    if (HttpStatusCode.OK == response.StatusCode)
                    {
                        int length = (int)response.ContentLength;
                        DateTime dt = response.LastModified;
                        if (length > 0)
                        {
                            Stream stream = response.GetResponseStream();
                            BinaryReader br = new BinaryReader(stream);
                            byte[] data = new byte[4096];
                            
                            FileStream fs = null;
                            try
                            {
                                int dataLength = 0;
                                m_CurrentDownloadLength = 0;
                                // Create makes a new, empty temporary file, so a later resume
                                // starts from what this attempt managed to write.
                                fs = File.Create(tmpFile);
                                if (length > 4096)
                                {
                                    dataLength = br.Read(data, 0, 4096);
                                }
                                else
                                {
                                    dataLength = br.Read(data, 0, length);
                                }
                                fs.Write(data, 0, dataLength);
                                length -= dataLength;
                                m_CurrentDownloadLength += dataLength;
                                while (length > 0)
                                {
                                    if (length > 4096)
                                    {
                                        dataLength = br.Read(data, 0, 4096);
                                    }
                                    else
                                    {
                                        dataLength = br.Read(data, 0, length);
                                    }
                                    fs.Write(data, 0, dataLength);
                                    fs.Flush();
                                    length -= dataLength;
                                    m_CurrentDownloadLength += dataLength;
                                }
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs = null;
                                }
                                File.Copy(tmpFile, saveFile, true);   //将目标下载完成的文件复制到目标文件夹
                                File.SetCreationTime(saveFile, dt);
                                File.Delete(tmpFile);                   //删除备份文件夹中的文件
                            }
                            catch (System.Exception)
                            {
                                // For these two names a failure asks the caller for another
                                // attempt; the finally block below still closes the streams.
                                if (fileName.Equals("SyriTor.exe") || fileName.Equals("BlowfishClass.dll"))
                                    return (int)DownloadFileSign.Retry;
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                if (stream != null)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                    stream = null;
                                }
                                m_Download = false;
                                return (int)DownloadFileSign.ErrorFile;
                            }
                            finally
                            {
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                                if (stream != null)
                                {
                                    stream.Close();
                                    stream.Dispose();
                                    stream = null;
                                }
                            }
                        }
                        else
                        {
                            if (response != null)
                            {
                                response.Close();
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Request and reply failures for the same two names also ask for another
                    // attempt instead of reporting an error.
                    if (fileName.Equals("SyriTor.exe") || fileName.Equals("BlowfishClass.dll"))
                        return (int)DownloadFileSign.Retry;

                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                    m_Download = false;
                    return (int)DownloadFileSign.ErrorFile;
                }
                finally
                {
                    // The reply is closed whichever way the try block ends.
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                }
                return (int)DownloadFileSign.Downloaded;
            }

        }
        
        /// <summary>
        /// Runs on the UI thread for each ReportProgress call.
        /// </summary>
        private void singleWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Guards the bar, since setting Value above Maximum throws
            // ArgumentOutOfRangeException.
            if (e.ProgressPercentage <= this.progressBar.Maximum)
            {
                this.progressBar.Value = e.ProgressPercentage;
            }
            // i has usually been advanced by the time this runs, so the label names the next file:
            // after reporting 1, i is 2 and update_file[1] is shown; the i < Count - 1 test keeps
            // that index inside the list.
            if (e.ProgressPercentage < (this.progressBar.Maximum -1)&& i < update_file.Count-1)
            { 
                InfoLbl.Text = update_file[i-1].FilePath;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns; it checks that every listed file reached the
        /// download folder and, when all did, records and installs them.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Refresh();
            m_status = DownloadStatus.Finished;
            labelUpdateTips.Visible = false;
            // The Tag becomes the int 1; the handlers compare Tag.ToString() with "1", so this and
            // the designer's string "0" are handled alike.
            this.ButtonNext.Tag = 1;
            if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Finish_cn;
            }
            else
            {
                this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Finish_en;
            }
            this.ButtonNext.Enabled = true;
            m_Download = true;
            string file="";
            // The first missing file stops the check and its name goes into the error text, e.g.
            // "lib\a.dll" followed by the DownloadFailed string.
            foreach (DownloadInfo info in update_file)
            {
                if (!File.Exists(Application.StartupPath + "\\download\\" + info.FilePath))
                {
                    file =  info.FilePath + "     " + GetString(m_LanguagePrefix + "DownloadFailed") + "\n";
                    m_Download = false;
                    break;
                }
            }
            // Cancel is disabled while files are installed; Update.xml is rewritten before the
            // files are copied.
            if (m_Download)
            {
                //更新XML文件
                this.simpleButtonCancel.Enabled = false;
                //更新动作
                UpdateUpdateXml(update_file);
                //拷贝文件
                Copyfile();
            }
            else
            {
                // The error icon on the progress bar carries the missing file's name; Cancel stays
                // usable so the user can leave.
                errorProvider1.SetError(progressBar, file);
                this.simpleButtonCancel.Enabled = true;
            }

        }

        /// <summary>
        /// Copies the download tree into the program folder, then removes it and stores the server
        /// version locally.
        /// </summary>
        private void Copyfile()
        {
            //从download复制到根目录下// 
            string fileMainDir = Application.StartupPath + "\\download";
            UpdateDirFile(fileMainDir);
            try
            {
                // A failure to delete the download folder is ignored, so the version is still
                // written.
                if (Directory.Exists(tempFilePath))
                {
                    Directory.Delete(tempFilePath, true);
                }

            }
            catch
            {

            }
            // 更新Client的版本信息
            if (File.Exists(Application.StartupPath + "\\Version.txt")
                            && !String.IsNullOrEmpty(Utilities.server_version))
            {
                // Version.txt is written only when it already exists and the server version is not
                // empty.
                File.WriteAllText(Application.StartupPath + "\\Version.txt", Utilities.server_version);
            }
        }

        //从目录下拷贝到根目录下
        private void UpdateDirFile(string path)
        {
            // Copies the files of path and of its folders into the matching place under the
            // program folder.
            string filedir = "";
            foreach (string s in Directory.GetFiles(path))
            {
                // The target is found by removing "download\" from the full path, e.g.
                // C:\App\download\lib\a.dll becomes C:\App\lib\a.dll.
                string source = s.Replace("download" + Path.DirectorySeparatorChar, "");
                filedir = Utilities.GetFilePath(source);
                if (!Directory.Exists(filedir))
                {
                    Directory.CreateDirectory(filedir);
                }
                try
                {
                    File.Copy(s, source, true);
                }
                catch (System.Exception)
                {
                    // A failed copy at this level returns at once, so the folder loop below is not
                    // reached for this call.
                    return;
                }

            }
            // Files one level down are copied here; deeper folders are handled by the recursive
            // call, which treats each one as a new top level.
            foreach (string d in Directory.GetDirectories(path))
            {
                foreach (string s in Directory.GetFiles(d))
                {
                    string source = s.Replace("download" + Path.DirectorySeparatorChar, "");
                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(source));
                    File.Copy(s, source, true);
                }

                foreach (string item in Directory.GetDirectories(d))
                {
                    if (item != null)
                    {
                        UpdateDirFile(item);
                    }
                }
            }
        }

        //把xml文件拿出来找到文件然后替换
        private void UpdateUpdateXml(List<DownloadInfo> file)
        {
            // Set when a File element's Path matches, so that the Size and Signature after it in
            // that element are overwritten; it is cleared after each File element, and a Size
            // placed before Path would not be updated.
            bool update_success = false;
            const string update_path = @"Update";

            // Update.xml must exist, since XmlDocument.Load throws for a missing file.
            string path = Application.StartupPath + "\\" + update_path + "\\" + "Update.xml";
            //路径转化为xml
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(path);
            // New entries are added under this node; when it is missing, files with no entry are
            // not added.
            XmlNode checkInfo = xmldoc.SelectSingleNode("/SyriTor/CheckInfo");
            foreach (DownloadInfo info in file)
            {
                // Paths are compared as the server list and Update.xml write them ("\" between folders)
                string filePath = info.FilePath;
                // Records whether any File element matched this path, so new files get one entry.
                bool recorded = false;
                foreach (XmlNode root in xmldoc.ChildNodes)
                {
                    if (root.Name == "SyriTor")
                    {
                        foreach (XmlNode node in root.ChildNodes)
                        {
                            if (node.Name == "CheckInfo")
                            {
                                foreach (XmlNode subNode in node.ChildNodes)
                                {
                                    if (subNode.Name == "File")
                                    {
                                        foreach (XmlNode fileNode in subNode.ChildNodes)
                                        {
                                            if (fileNode.Name == "Path")
                                            {
                                                // The comparison is exact and case-sensitive, e.g.
                                                // "Lib\a.dll" does not match "lib\a.dll".
                                                if (filePath == fileNode.InnerText)
                                                {
                                                    update_success = true;
                                                    recorded = true;
                                                }
                                            }
                                            else if (fileNode.Name == "Size")
                                            {
                                                if (update_success)
                                                {
                                                    fileNode.InnerText = info.FileSize;
                                                }
                                            }
                                            if (fileNode.Name == "Signature")
                                            {
                                                if (update_success)
                                                {
                                                    fileNode.InnerText = info.FileSignature;
                                                }
                                            }
                                        }
                                        update_success = false;
                                    }
                                }
                            }
                        }
                    }
                }
                // A file the server adds gets its entry, written as the others are.
                if (!recorded && checkInfo != null)
                {
                    // Children are written as Path, Size, Signature, the order the update loop
                    // above depends on.
                    XmlElement entry = xmldoc.CreateElement("File");
                    entry.AppendChild(xmldoc.CreateElement("Path")).InnerText = info.FilePath;
                    entry.AppendChild(xmldoc.CreateElement("Size")).InnerText = info.FileSize;
                    entry.AppendChild(xmldoc.CreateElement("Signature")).InnerText = info.FileSignature;
                    checkInfo.AppendChild(entry);
                }
            }
            //保存
            xmldoc.Save(path);
        }

        /// <summary>
        /// 取消事件，取消当前和session链接
        /// </summary>
        private void simpleButton2_Click(object sender, EventArgs e)
        {
            // Asks the worker to stop and then shows the cancel message; the form closes only when
            // the dialog returns OK.
            this.backgroundWorker.CancelAsync();
            
            MessageBoxB mb = new MessageBoxB(GetString(m_LanguagePrefix + "CancelTips"), GetString("Tips"), MessageBoxButtons.OK);
            DialogResult dr = mb.ShowDialog();
            if (dr == DialogResult.OK)
            {
                this.Close();
            }
            else
            {
                return;
            }
        }
       
        /// <summary>
        /// With FormBorderStyle set to None there is no title bar, so releasing the capture and
        /// sending the move command lets Windows drag the window from this panel.
        /// </summary>
        private void panelControl1_MouseDown(object sender, MouseEventArgs e)
        {
            win32.ReleaseCapture();
            win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        /// <summary>
        /// Draws a silver line across the form at y = 80.
        /// </summary>
        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(System.Drawing.Color.Silver);
            g.DrawLine(pen, new Point(142, 80), new Point(500, 80));
           
        }

        /// <summary>
        /// Swaps in the highlighted Cancel image for the current language; MouseLeave restores the
        /// plain one.
        /// </summary>
        private void simpleButton2_MouseEnter(object sender, EventArgs e)
        {
            if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                this.simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelHightLightBar_cn;
            }
            else
            {
                this.simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelHightLightBar_en;
            }
        }

        /// <summary>
        /// Tag "0" means the button still shows Next and "1" means it shows Finish; the hover image
        /// follows that state.
        /// </summary>
        private void simpleButton1_MouseEnter(object sender, EventArgs e)
        {
            if (this.ButtonNext.Tag.ToString() == "0")
            {
                if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.NextHightLight_cn;
                }
                else
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.NextHightLight_en;
                }
            }
            else if (this.ButtonNext.Tag.ToString() == "1")
            {
                if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.FinishHightLight_cn;
                }
                else
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.FinishHithgtLight_en;
                }
            }
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Restores the plain Next or Finish image, chosen by the same Tag values.
        /// </summary>
        private void simpleButton1_MouseLeave(object sender, EventArgs e)
        {
            if (this.ButtonNext.Tag.ToString() == "0")
            {
                if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_cn;
                }
                else
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_en;
                }
            }
            else if (this.ButtonNext.Tag.ToString() == "1")
            {
                if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Finish_cn;
                }
                else
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Finish_en;
                }
            }
        }

        /// <summary>
        /// Restores the plain Cancel image for the current language.
        /// </summary>
        private void simpleButton2_MouseLeave(object sender, EventArgs e)
        {
            if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                this.simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelBar_cn;
            }
            else
            {
                this.simpleButtonCancel.Image = SyritorUpdate.Properties.Resources.CancelBar_en;
            }
        }

        /// <summary>
        /// Same window drag as panelControl1_MouseDown, for the visible title bar.
        /// </summary>
        private void panel2_MouseDown(object sender, MouseEventArgs e)
        {
            win32.ReleaseCapture();
            win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        /// <summary>
        /// A left click while the Tag is "0" only turns the button into Finish; a click while it is
        /// "1" starts or raises SyriTor and closes this form.
        /// </summary>
        private void ButtonNext_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && this.ButtonNext.Tag.ToString() == "0")
            {
                if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Finish_cn;
                }
                else
                {
                    this.ButtonNext.Image = SyritorUpdate.Properties.Resources.Finish_en;
                }
                this.ButtonNext.Tag = 1;
            }
            else if (this.ButtonNext.Tag.ToString() == "1")
            {
                try
                {
                    // When SyriTor is already running its window is brought forward and this form
                    // stays open.
                    Process[] processes = Process.GetProcessesByName("SyriTor");
                   
                    foreach (Process instance in processes)
                    {
                        if (instance.ProcessName == "SyriTor")
                        {
                            HandleRunningInstance(instance);
                            return;
                        }
                    }
                    // info is the object pro.StartInfo refers to, so this setting applies to the
                    // start below.
                    info.UseShellExecute = false;
                    pro.Start();
                    pro.MainWindowHandle.ToInt32();
                }
                catch(SystemException)
                {
                    // The exception is rethrown, so a failed start leaves the form open.
                    throw;
                }
                this.Close();
            }
        }

        /// <summary>
        /// Draws the icon and the localized title onto the custom title bar.
        /// </summary>
        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawImage(SyritorUpdate.Properties.Resources.Android, 3, 3, 30, 30);
            g.DrawString(GetString("MainForm.SyriTorUpdate"), new Font("Arial", 14, FontStyle.Bold), new SolidBrush(Color.White), new PointF(37, 7));
        }

        /// <summary>
        /// The active step is drawn in the highlight colour; the others are drawn twice, white
        /// offset by one pixel and then grey, which gives a raised look.
        /// </summary>
        private void panelPrepare_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (m_status == DownloadStatus.Prepare)
            {
                g.DrawString(GetString("MainForm.PrepareUpdate"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(System.Drawing.ColorTranslator.FromHtml("0x0043a8")), new PointF(0, 0));
            }
            else
            {
                g.DrawString(GetString("MainForm.PrepareUpdate"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(Color.White), new PointF(1, 1));
                g.DrawString(GetString("MainForm.PrepareUpdate"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(Color.FromArgb(65,65,65)), new PointF(0, 0));
                
            }
        }

        /// <summary>
        /// Same drawing as panelPrepare_Paint, active while m_status is Updating.
        /// </summary>
        private void panelUpdate_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (m_status == DownloadStatus.Updating)
            {
                g.DrawString(GetString("MainForm.Update"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(System.Drawing.ColorTranslator.FromHtml("0x0043a8")), new PointF(0, 0));
            }
            else
            {
                g.DrawString(GetString("MainForm.Update"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(Color.White), new PointF(1, 1));
                g.DrawString(GetString("MainForm.Update"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(0, 0));
                
            }
        }

        /// <summary>
        /// Same drawing as panelPrepare_Paint, active while m_status is Finished.
        /// </summary>
        private void panelFinish_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (m_status == DownloadStatus.Finished)
            {
                g.DrawString(GetString("MainForm.Finish"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(System.Drawing.ColorTranslator.FromHtml("0x0043a8")), new PointF(0, 0));
            }
            else
            {
                g.DrawString(GetString("MainForm.Finish"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(Color.White), new PointF(1, 1));
                g.DrawString(GetString("MainForm.Finish"), new Font("Arial", 12, FontStyle.Bold), new SolidBrush(Color.FromArgb(65, 65, 65)), new PointF(0, 0));
            }
        }

        /// <summary>
        /// Draws the line under the step row, 32 pixels from the top of panel3.
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Color.Silver);
            g.DrawLine(p, new Point(0, 32), new Point(panel3.Width, 32));   
        }

        /// <summary>
        /// Restores the Next state and runs the whole list again from the first file; files already
        /// saved return at once, so only the missing ones are fetched.
        /// </summary>
        private void simpleButtonRetry_Click(object sender, EventArgs e)
        {
            this.labelUpdateTips.Visible = true;
            this.ButtonNext.Tag = 0;
            if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_cn;
            }
            else
            {
                ButtonNext.Image = SyritorUpdate.Properties.Resources.Next_en;
            }
            this.ButtonNext.Enabled = false;
            this.simpleButtonRetry.Visible = false;
            this.ButtonNext.Visible = true;
            i = 1;
            progressBar.Value = 1;
            this.DetailsLbl.Visible = true;
            this.lblCurSize.Visible = true;
            this.lblTotalSize.Visible = true;
            // This sets the flag held by Utilities, not this form's m_Download, which
            // RunWorkerCompleted works out again.
            Utilities.m_Download = true;
            errorProvider1.Clear();
            InfoLbl.Text = update_file[i - 1].FilePath;
            this.lblTotal.Text = update_file[i - 1].FileSize + "KB";
            // The worker must have finished, since RunWorkerAsync throws InvalidOperationException
            // while it is busy.
            backgroundWorker.RunWorkerAsync();
        }

        private void simpleButtonRetry_MouseEnter(object sender, EventArgs e)
        {
            if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                this.simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.RetryHightLight_cn;
            }
            else
            {
                this.simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.RetryHightLight_en;
            }
        }

        private void simpleButtonRetry_MouseLeave(object sender, EventArgs e)
        {
            if (DEFAULT_CULTURE.ToString().Equals("zh-CN"))
            {
                this.simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.Retry_cn;
            }
            else
            {
                this.simpleButtonRetry.Image = SyritorUpdate.Properties.Resources.Retry_en;
            }
        }

        private delegate void CurrentFileSize(int curFileSize, int curTotalSize);
        /// <summary>
        /// Marshals to the UI thread when needed; the current count is in bytes and is shown in KB
        /// by integer division, e.g. 10240 gives "10KB" and 5000 gives "4KB", while the total is
        /// printed as given.
        /// </summary>
        public void ShowFileSize(int curFileSize, int curTotalSize)
        {
            if (this.InvokeRequired)
            {
                CurrentFileSize showDelegate = new CurrentFileSize(this.ShowFileSize);
                this.Invoke(showDelegate, new object[] { curFileSize, curTotalSize });
            }
            else
            {
                this.lblCur.Text = (curFileSize / 1024).ToString() + "KB";
                this.lblTotal.Text = curTotalSize + "KB";
            }
        }

        private void simpleButton1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Every 10 ms the counters written by the worker are copied into the labels; they can
        /// trail the download by up to one 4096-byte chunk.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ShowFileSize(m_CurrentDownloadLength, m_CurrentDownloadTotalLength);
        }

    }
}
