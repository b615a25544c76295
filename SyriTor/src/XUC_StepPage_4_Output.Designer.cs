namespace SyriTor
{
    partial class XUC_StepPage_4_Output
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.panelControlRight = new DevExpress.XtraEditors.PanelControl();
            this.panelControlRightMain = new DevExpress.XtraEditors.PanelControl();
            this.panelControlUSBandTerminal = new DevExpress.XtraEditors.PanelControl();
            this.panelControlUSBT = new DevExpress.XtraEditors.PanelControl();
            this.panelControlToUsb = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControlUSB = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControlToUsbButton = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditSaveToUSB = new DevExpress.XtraEditors.PictureEdit();
            this.checkEditAllRemovableDisk = new DevExpress.XtraEditors.CheckEdit();
            this.panelControlToTerminal = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControlTerminal = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControlTerminalBottom = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditPublish = new DevExpress.XtraEditors.PictureEdit();
            this.checkEditAllTerminal = new DevExpress.XtraEditors.CheckEdit();
            this.xuC_TerminalColumnHead = new SyriTor.XUC_Terminal();
            this.panelControlToTerminalButton = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditSearch = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditAdd = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEditResolution = new DevExpress.XtraEditors.PictureEdit();
            this.panelControlHead = new DevExpress.XtraEditors.PanelControl();
            this.lblToTerminalTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblToUSBTitle = new DevExpress.XtraEditors.LabelControl();
            this.panelControlRightLeft = new DevExpress.XtraEditors.PanelControl();
            this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
            this.panelControlLoopAndTimer = new DevExpress.XtraEditors.PanelControl();
            this.panelControlLoop = new DevExpress.XtraEditors.PanelControl();
            this.panelControlSingelPro = new DevExpress.XtraEditors.PanelControl();
            this.panelControlProFrame = new DevExpress.XtraEditors.PanelControl();
            this.pictureEditSingelPro = new DevExpress.XtraEditors.PictureEdit();
            this.xtraScrollableControlLoopList = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelControlTimer = new DevExpress.XtraEditors.PanelControl();
            this.xuC_OupPutTimeAxis2 = new SyriTor.XUC_OupPutTimeAxis();
            this.xuC_OupPutTimeAxis1 = new SyriTor.XUC_OupPutTimeAxis();
            this.panelControlTopTitle = new DevExpress.XtraEditors.PanelControl();
            this.labelControlTitleText = new DevExpress.XtraEditors.LabelControl();
            this.peOutPutTitle = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRight)).BeginInit();
            this.panelControlRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightMain)).BeginInit();
            this.panelControlRightMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlUSBandTerminal)).BeginInit();
            this.panelControlUSBandTerminal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlUSBT)).BeginInit();
            this.panelControlUSBT.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToUsb)).BeginInit();
            this.panelControlToUsb.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToUsbButton)).BeginInit();
            this.panelControlToUsbButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSaveToUSB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllRemovableDisk.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToTerminal)).BeginInit();
            this.panelControlToTerminal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTerminalBottom)).BeginInit();
            this.panelControlTerminalBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditPublish.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllTerminal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToTerminalButton)).BeginInit();
            this.panelControlToTerminalButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAdd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditResolution.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlHead)).BeginInit();
            this.panelControlHead.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
            this.panelControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLoopAndTimer)).BeginInit();
            this.panelControlLoopAndTimer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLoop)).BeginInit();
            this.panelControlLoop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSingelPro)).BeginInit();
            this.panelControlSingelPro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlProFrame)).BeginInit();
            this.panelControlProFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSingelPro.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTimer)).BeginInit();
            this.panelControlTimer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTopTitle)).BeginInit();
            this.panelControlTopTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peOutPutTitle.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlRight
            // 
            this.panelControlRight.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlRight.Appearance.Options.UseBackColor = true;
            this.panelControlRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRight.Controls.Add(this.panelControlRightMain);
            this.panelControlRight.Controls.Add(this.panelControlRightLeft);
            this.panelControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControlRight.Location = new System.Drawing.Point(475, 0);
            this.panelControlRight.Name = "panelControlRight";
            this.panelControlRight.Size = new System.Drawing.Size(378, 490);
            this.panelControlRight.TabIndex = 2;
            // 
            // panelControlRightMain
            // 
            this.panelControlRightMain.Appearance.BackColor = System.Drawing.Color.FromArgb(179, 179, 179);
            this.panelControlRightMain.Appearance.Options.UseBackColor = true;
            this.panelControlRightMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRightMain.Controls.Add(this.panelControlUSBandTerminal);
            this.panelControlRightMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlRightMain.Location = new System.Drawing.Point(12, 0);
            this.panelControlRightMain.Name = "panelControlRightMain";
            this.panelControlRightMain.Padding = new System.Windows.Forms.Padding(10);
            this.panelControlRightMain.Size = new System.Drawing.Size(366, 490);
            this.panelControlRightMain.TabIndex = 1;
            this.panelControlRightMain.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlRightMain_Paint);
            // 
            // panelControlUSBandTerminal
            // 
            this.panelControlUSBandTerminal.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlUSBandTerminal.Appearance.Options.UseBackColor = true;
            this.panelControlUSBandTerminal.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlUSBandTerminal.Controls.Add(this.panelControlUSBT);
            this.panelControlUSBandTerminal.Controls.Add(this.panelControlHead);
            this.panelControlUSBandTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlUSBandTerminal.Location = new System.Drawing.Point(10, 10);
            this.panelControlUSBandTerminal.Name = "panelControlUSBandTerminal";
            this.panelControlUSBandTerminal.Size = new System.Drawing.Size(346, 470);
            this.panelControlUSBandTerminal.TabIndex = 0;
            this.panelControlUSBandTerminal.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlUSBandTerminal_Paint);
            // 
            // panelControlUSBT
            // 
            this.panelControlUSBT.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlUSBT.Appearance.Options.UseBackColor = true;
            this.panelControlUSBT.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlUSBT.Controls.Add(this.panelControlToUsb);
            this.panelControlUSBT.Controls.Add(this.panelControlToTerminal);
            this.panelControlUSBT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlUSBT.Location = new System.Drawing.Point(0, 56);
            this.panelControlUSBT.Name = "panelControlUSBT";
            this.panelControlUSBT.Size = new System.Drawing.Size(346, 414);
            this.panelControlUSBT.TabIndex = 1;
            // 
            // panelControlToUsb
            // 
            this.panelControlToUsb.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.panelControlToUsb.Appearance.Options.UseBackColor = true;
            this.panelControlToUsb.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlToUsb.Controls.Add(this.xtraScrollableControlUSB);
            this.panelControlToUsb.Controls.Add(this.panelControlToUsbButton);
            this.panelControlToUsb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlToUsb.Location = new System.Drawing.Point(0, 0);
            this.panelControlToUsb.Name = "panelControlToUsb";
            this.panelControlToUsb.Size = new System.Drawing.Size(346, 414);
            this.panelControlToUsb.TabIndex = 0;
            // 
            // xtraScrollableControlUSB
            // 
            this.xtraScrollableControlUSB.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraScrollableControlUSB.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControlUSB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlUSB.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlUSB.Name = "xtraScrollableControlUSB";
            this.xtraScrollableControlUSB.Size = new System.Drawing.Size(346, 312);
            this.xtraScrollableControlUSB.TabIndex = 1;
            // 
            // panelControlToUsbButton
            // 
            this.panelControlToUsbButton.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlToUsbButton.Appearance.Options.UseBackColor = true;
            this.panelControlToUsbButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlToUsbButton.Controls.Add(this.pictureEditSaveToUSB);
            this.panelControlToUsbButton.Controls.Add(this.checkEditAllRemovableDisk);
            this.panelControlToUsbButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControlToUsbButton.Location = new System.Drawing.Point(0, 312);
            this.panelControlToUsbButton.Name = "panelControlToUsbButton";
            this.panelControlToUsbButton.Size = new System.Drawing.Size(346, 102);
            this.panelControlToUsbButton.TabIndex = 0;
            // 
            // pictureEditSaveToUSB
            // 
            this.pictureEditSaveToUSB.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditSaveToUSB.EditValue = global::SyriTor.Properties.Resources.SaveToUSB_cn;
            this.pictureEditSaveToUSB.Location = new System.Drawing.Point(23, 36);
            this.pictureEditSaveToUSB.Name = "pictureEditSaveToUSB";
            this.pictureEditSaveToUSB.Properties.AllowFocused = false;
            this.pictureEditSaveToUSB.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditSaveToUSB.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditSaveToUSB.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditSaveToUSB.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditSaveToUSB.Size = new System.Drawing.Size(306, 58);
            this.pictureEditSaveToUSB.TabIndex = 3;
            this.pictureEditSaveToUSB.Tag = "";
            this.pictureEditSaveToUSB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditSaveToUSB_MouseClick);
            this.pictureEditSaveToUSB.MouseEnter += new System.EventHandler(this.pictureEditSaveToUSB_MouseEnter);
            this.pictureEditSaveToUSB.MouseLeave += new System.EventHandler(this.pictureEditSaveToUSB_MouseLeave);
            // 
            // checkEditAllRemovableDisk
            // 
            this.checkEditAllRemovableDisk.Location = new System.Drawing.Point(26, 7);
            this.checkEditAllRemovableDisk.Name = "checkEditAllRemovableDisk";
            this.checkEditAllRemovableDisk.Properties.AllowFocused = false;
            this.checkEditAllRemovableDisk.Properties.Caption = "所有可移动磁盘";
            this.checkEditAllRemovableDisk.Size = new System.Drawing.Size(235, 19);
            this.checkEditAllRemovableDisk.TabIndex = 1;
            this.checkEditAllRemovableDisk.CheckedChanged += new System.EventHandler(this.checkEditAllRemovableDisk_CheckedChanged);
            // 
            // panelControlToTerminal
            // 
            this.panelControlToTerminal.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlToTerminal.Controls.Add(this.xtraScrollableControlTerminal);
            this.panelControlToTerminal.Controls.Add(this.panelControlTerminalBottom);
            this.panelControlToTerminal.Controls.Add(this.checkEditAllTerminal);
            this.panelControlToTerminal.Controls.Add(this.xuC_TerminalColumnHead);
            this.panelControlToTerminal.Controls.Add(this.panelControlToTerminalButton);
            this.panelControlToTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlToTerminal.Location = new System.Drawing.Point(0, 0);
            this.panelControlToTerminal.Name = "panelControlToTerminal";
            this.panelControlToTerminal.Size = new System.Drawing.Size(346, 414);
            this.panelControlToTerminal.TabIndex = 0;
            // 
            // xtraScrollableControlTerminal
            // 
            this.xtraScrollableControlTerminal.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.xtraScrollableControlTerminal.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControlTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlTerminal.Location = new System.Drawing.Point(0, 104);
            this.xtraScrollableControlTerminal.Name = "xtraScrollableControlTerminal";
            this.xtraScrollableControlTerminal.Size = new System.Drawing.Size(346, 236);
            this.xtraScrollableControlTerminal.TabIndex = 3;
            // 
            // panelControlTerminalBottom
            // 
            this.panelControlTerminalBottom.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.panelControlTerminalBottom.Appearance.Options.UseBackColor = true;
            this.panelControlTerminalBottom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTerminalBottom.Controls.Add(this.pictureEditPublish);
            this.panelControlTerminalBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControlTerminalBottom.Location = new System.Drawing.Point(0, 340);
            this.panelControlTerminalBottom.Name = "panelControlTerminalBottom";
            this.panelControlTerminalBottom.Size = new System.Drawing.Size(346, 74);
            this.panelControlTerminalBottom.TabIndex = 0;
            // 
            // pictureEditPublish
            // 
            this.pictureEditPublish.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditPublish.EditValue = global::SyriTor.Properties.Resources.Publish_cn;
            this.pictureEditPublish.Location = new System.Drawing.Point(23, 8);
            this.pictureEditPublish.Name = "pictureEditPublish";
            this.pictureEditPublish.Properties.AllowFocused = false;
            this.pictureEditPublish.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditPublish.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditPublish.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditPublish.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditPublish.Size = new System.Drawing.Size(306, 58);
            this.pictureEditPublish.TabIndex = 2;
            this.pictureEditPublish.Tag = "Publish";
            this.pictureEditPublish.ToolTip = "Publish";
            this.pictureEditPublish.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureEditAdd_Paint);
            this.pictureEditPublish.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureEditAdd_MouseClick);
            this.pictureEditPublish.MouseEnter += new System.EventHandler(this.pictureEditPublish_MouseEnter);
            this.pictureEditPublish.MouseLeave += new System.EventHandler(this.pictureEditPublish_MouseLeave);
            // 
            // checkEditAllTerminal
            // 
            this.checkEditAllTerminal.Location = new System.Drawing.Point(9, 74);
            this.checkEditAllTerminal.Name = "checkEditAllTerminal";
            this.checkEditAllTerminal.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.checkEditAllTerminal.Properties.Appearance.Options.UseBackColor = true;
            this.checkEditAllTerminal.Properties.Caption = "";
            this.checkEditAllTerminal.Size = new System.Drawing.Size(21, 19);
            this.checkEditAllTerminal.TabIndex = 0;
            this.checkEditAllTerminal.CheckedChanged += new System.EventHandler(this.checkEditAllTerminal_CheckedChanged);
            // 
            // xuC_TerminalColumnHead
            // 
            this.xuC_TerminalColumnHead.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.xuC_TerminalColumnHead.Appearance.Options.UseBackColor = true;
            this.xuC_TerminalColumnHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.xuC_TerminalColumnHead.IsCheck = false;
            this.xuC_TerminalColumnHead.Location = new System.Drawing.Point(0, 62);
            this.xuC_TerminalColumnHead.Name = "xuC_TerminalColumnHead";
            this.xuC_TerminalColumnHead.Size = new System.Drawing.Size(346, 42);
            this.xuC_TerminalColumnHead.TabIndex = 2;
            this.xuC_TerminalColumnHead.Tag = "ColumnHead";
            this.xuC_TerminalColumnHead.TerminalIP = null;
            this.xuC_TerminalColumnHead.TerminalName = null;
            this.xuC_TerminalColumnHead.TerminalScreen = null;
            this.xuC_TerminalColumnHead.TerminalSN = null;
            this.xuC_TerminalColumnHead.UserControlCheckChanged += new SyriTor.XUC_Terminal.CheckChangeHandle(this.terminal_UserControlCheckChanged);
            // 
            // panelControlToTerminalButton
            // 
            this.panelControlToTerminalButton.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.panelControlToTerminalButton.Appearance.Options.UseBackColor = true;
            this.panelControlToTerminalButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlToTerminalButton.Controls.Add(this.pictureEditSearch);
            this.panelControlToTerminalButton.Controls.Add(this.pictureEditAdd);
            this.panelControlToTerminalButton.Controls.Add(this.pictureEditResolution);
            this.panelControlToTerminalButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlToTerminalButton.Location = new System.Drawing.Point(0, 0);
            this.panelControlToTerminalButton.Name = "panelControlToTerminalButton";
            this.panelControlToTerminalButton.Size = new System.Drawing.Size(346, 62);
            this.panelControlToTerminalButton.TabIndex = 1;
            this.panelControlToTerminalButton.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlToTerminalButton_Paint);
            // 
            // pictureEditSearch
            // 
            this.pictureEditSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditSearch.EditValue = global::SyriTor.Properties.Resources.synchroniza;
            this.pictureEditSearch.Location = new System.Drawing.Point(288, 8);
            this.pictureEditSearch.Name = "pictureEditSearch";
            this.pictureEditSearch.Properties.AllowFocused = false;
            this.pictureEditSearch.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditSearch.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditSearch.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditSearch.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditSearch.Size = new System.Drawing.Size(46, 46);
            this.pictureEditSearch.TabIndex = 1;
            this.pictureEditSearch.Tag = "Search";
            this.pictureEditSearch.ToolTip = "Search";
            this.pictureEditSearch.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureEditAdd_Paint);
            this.pictureEditSearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditSearch_MouseClick);
            this.pictureEditSearch.MouseLeave += new System.EventHandler(this.pictureEditSearch_MouseLeave);
            this.pictureEditSearch.MouseHover += new System.EventHandler(this.pictureEditSearch_MouseHover);
            // 
            // pictureEditAdd
            // 
            this.pictureEditAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditAdd.EditValue = global::SyriTor.Properties.Resources.addTerminal;
            this.pictureEditAdd.Location = new System.Drawing.Point(236, 8);
            this.pictureEditAdd.Name = "pictureEditAdd";
            this.pictureEditAdd.Properties.AllowFocused = false;
            this.pictureEditAdd.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditAdd.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditAdd.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditAdd.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditAdd.Size = new System.Drawing.Size(46, 46);
            this.pictureEditAdd.TabIndex = 0;
            this.pictureEditAdd.Tag = "Add";
            this.pictureEditAdd.ToolTip = "Add";
            this.pictureEditAdd.Visible = false;
            this.pictureEditAdd.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureEditAdd_Paint);
            this.pictureEditAdd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureEditAdd_MouseClick);
            // 
            // pictureEditResolution
            // 
            this.pictureEditResolution.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureEditResolution.EditValue = global::SyriTor.Properties.Resources.selectResolution;
            this.pictureEditResolution.Location = new System.Drawing.Point(238, 8);
            this.pictureEditResolution.Name = "pictureEditResolution";
            this.pictureEditResolution.Properties.AllowFocused = false;
            this.pictureEditResolution.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditResolution.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditResolution.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditResolution.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditResolution.Size = new System.Drawing.Size(46, 46);
            this.pictureEditResolution.TabIndex = 1;
            this.pictureEditResolution.Tag = "Resolution";
            this.pictureEditResolution.ToolTip = "Resolution";
            this.pictureEditResolution.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureEditResolution_Paint);
            this.pictureEditResolution.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditResolution_MouseClick);
            this.pictureEditResolution.MouseLeave += new System.EventHandler(this.pictureEditResolution_MouseLeave);
            this.pictureEditResolution.MouseHover += new System.EventHandler(this.pictureEditResolution_MouseHover);
            // 
            // panelControlHead
            // 
            this.panelControlHead.Appearance.BackColor = System.Drawing.Color.FromArgb(179, 179, 179);
            this.panelControlHead.Appearance.Options.UseBackColor = true;
            this.panelControlHead.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlHead.Controls.Add(this.lblToTerminalTitle);
            this.panelControlHead.Controls.Add(this.lblToUSBTitle);
            this.panelControlHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlHead.Location = new System.Drawing.Point(0, 0);
            this.panelControlHead.Name = "panelControlHead";
            this.panelControlHead.Size = new System.Drawing.Size(346, 56);
            this.panelControlHead.TabIndex = 0;
            // 
            // lblToTerminalTitle
            // 
            this.lblToTerminalTitle.Appearance.BackColor = System.Drawing.Color.Silver;
            this.lblToTerminalTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.lblToTerminalTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.lblToTerminalTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblToTerminalTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblToTerminalTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblToTerminalTitle.Location = new System.Drawing.Point(174, 1);
            this.lblToTerminalTitle.Name = "lblToTerminalTitle";
            this.lblToTerminalTitle.Size = new System.Drawing.Size(170, 55);
            this.lblToTerminalTitle.TabIndex = 3;
            this.lblToTerminalTitle.Tag = "Terminal";
            this.lblToTerminalTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.lblToTerminalTitle_Paint);
            this.lblToTerminalTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblToTerminalTitle_MouseDown);
            // 
            // lblToUSBTitle
            // 
            this.lblToUSBTitle.Appearance.BackColor = System.Drawing.Color.FromArgb(232, 232, 232);
            this.lblToUSBTitle.Appearance.Font = new System.Drawing.Font("YouYuan", 20F, System.Drawing.FontStyle.Bold);
            this.lblToUSBTitle.Appearance.ForeColor = System.Drawing.Color.DarkGray;
            this.lblToUSBTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblToUSBTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblToUSBTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblToUSBTitle.Location = new System.Drawing.Point(1, 1);
            this.lblToUSBTitle.Name = "lblToUSBTitle";
            this.lblToUSBTitle.Size = new System.Drawing.Size(170, 55);
            this.lblToUSBTitle.TabIndex = 2;
            this.lblToUSBTitle.Tag = "USB";
            this.lblToUSBTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.lblToUSBTitle_Paint);
            this.lblToUSBTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblToUSBTitle_MouseDown);
            // 
            // panelControlRightLeft
            // 
            this.panelControlRightLeft.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlRightLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelControlRightLeft.Location = new System.Drawing.Point(0, 0);
            this.panelControlRightLeft.Name = "panelControlRightLeft";
            this.panelControlRightLeft.Size = new System.Drawing.Size(12, 490);
            this.panelControlRightLeft.TabIndex = 0;
            // 
            // panelControlMain
            // 
            this.panelControlMain.Appearance.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
            this.panelControlMain.Appearance.Options.UseBackColor = true;
            this.panelControlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlMain.Controls.Add(this.panelControlLoopAndTimer);
            this.panelControlMain.Controls.Add(this.panelControlTopTitle);
            this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlMain.Location = new System.Drawing.Point(0, 0);
            this.panelControlMain.Name = "panelControlMain";
            this.panelControlMain.Padding = new System.Windows.Forms.Padding(2);
            this.panelControlMain.Size = new System.Drawing.Size(475, 490);
            this.panelControlMain.TabIndex = 3;
            this.panelControlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlMain_Paint);
            // 
            // panelControlLoopAndTimer
            // 
            this.panelControlLoopAndTimer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlLoopAndTimer.Controls.Add(this.panelControlLoop);
            this.panelControlLoopAndTimer.Controls.Add(this.panelControlTimer);
            this.panelControlLoopAndTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlLoopAndTimer.Location = new System.Drawing.Point(2, 50);
            this.panelControlLoopAndTimer.Name = "panelControlLoopAndTimer";
            this.panelControlLoopAndTimer.Size = new System.Drawing.Size(471, 438);
            this.panelControlLoopAndTimer.TabIndex = 3;
            // 
            // panelControlLoop
            // 
            this.panelControlLoop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelControlLoop.Appearance.Options.UseBackColor = true;
            this.panelControlLoop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlLoop.Controls.Add(this.panelControlSingelPro);
            this.panelControlLoop.Controls.Add(this.xtraScrollableControlLoopList);
            this.panelControlLoop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlLoop.Location = new System.Drawing.Point(0, 0);
            this.panelControlLoop.Name = "panelControlLoop";
            this.panelControlLoop.Size = new System.Drawing.Size(471, 438);
            this.panelControlLoop.TabIndex = 1;
            // 
            // panelControlSingelPro
            // 
            this.panelControlSingelPro.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlSingelPro.Controls.Add(this.panelControlProFrame);
            this.panelControlSingelPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlSingelPro.Location = new System.Drawing.Point(0, 0);
            this.panelControlSingelPro.Name = "panelControlSingelPro";
            this.panelControlSingelPro.Size = new System.Drawing.Size(471, 298);
            this.panelControlSingelPro.TabIndex = 1;
            // 
            // panelControlProFrame
            // 
            this.panelControlProFrame.Appearance.BackColor = System.Drawing.Color.FromArgb(25, 29, 28);
            this.panelControlProFrame.Appearance.Options.UseBackColor = true;
            this.panelControlProFrame.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlProFrame.Controls.Add(this.pictureEditSingelPro);
            this.panelControlProFrame.Location = new System.Drawing.Point(25, 16);
            this.panelControlProFrame.Name = "panelControlProFrame";
            this.panelControlProFrame.Padding = new System.Windows.Forms.Padding(10);
            this.panelControlProFrame.Size = new System.Drawing.Size(420, 236);
            this.panelControlProFrame.TabIndex = 1;
            this.panelControlProFrame.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlProFrame_Paint);
            // 
            // pictureEditSingelPro
            // 
            this.pictureEditSingelPro.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureEditSingelPro.Location = new System.Drawing.Point(10, 10);
            this.pictureEditSingelPro.Name = "pictureEditSingelPro";
            this.pictureEditSingelPro.Properties.AllowFocused = false;
            this.pictureEditSingelPro.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditSingelPro.Properties.ShowMenu = false;
            this.pictureEditSingelPro.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditSingelPro.Size = new System.Drawing.Size(400, 216);
            this.pictureEditSingelPro.TabIndex = 0;
            this.pictureEditSingelPro.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureEditSingelPro_Paint);
            this.pictureEditSingelPro.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditSingelPro_MouseClick);
            this.pictureEditSingelPro.MouseLeave += new System.EventHandler(this.pictureEditSingelPro_MouseLeave);
            this.pictureEditSingelPro.MouseHover += new System.EventHandler(this.pictureEditSingelPro_MouseHover);
            // 
            // xtraScrollableControlLoopList
            // 
            this.xtraScrollableControlLoopList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.xtraScrollableControlLoopList.Location = new System.Drawing.Point(0, 298);
            this.xtraScrollableControlLoopList.Name = "xtraScrollableControlLoopList";
            this.xtraScrollableControlLoopList.Size = new System.Drawing.Size(471, 140);
            this.xtraScrollableControlLoopList.TabIndex = 0;
            // 
            // panelControlTimer
            // 
            this.panelControlTimer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTimer.Controls.Add(this.xuC_OupPutTimeAxis2);
            this.panelControlTimer.Controls.Add(this.xuC_OupPutTimeAxis1);
            this.panelControlTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlTimer.Location = new System.Drawing.Point(0, 0);
            this.panelControlTimer.Name = "panelControlTimer";
            this.panelControlTimer.Size = new System.Drawing.Size(471, 438);
            this.panelControlTimer.TabIndex = 2;
            // 
            // xuC_OupPutTimeAxis2
            // 
            this.xuC_OupPutTimeAxis2.AccessibleRole = System.Windows.Forms.AccessibleRole.IpAddress;
            this.xuC_OupPutTimeAxis2.Appearance.BackColor = System.Drawing.Color.Silver;
            this.xuC_OupPutTimeAxis2.Appearance.Options.UseBackColor = true;
            this.xuC_OupPutTimeAxis2.CurAddTimeAxisCount = 0;
            this.xuC_OupPutTimeAxis2.Location = new System.Drawing.Point(68, 226);
            this.xuC_OupPutTimeAxis2.Name = "xuC_OupPutTimeAxis2";
            this.xuC_OupPutTimeAxis2.Size = new System.Drawing.Size(202, 205);
            this.xuC_OupPutTimeAxis2.TabIndex = 1;
            this.xuC_OupPutTimeAxis2.Tag = "2";
            this.xuC_OupPutTimeAxis2.UserControlTimeAxisMouseMove += new SyriTor.XUC_OupPutTimeAxis.TimeAxisMouseMoveHandel(this.xuC_OupPutTimeAxis1_UserControlTimeAxisMouseMove);
            // 
            // xuC_OupPutTimeAxis1
            // 
            this.xuC_OupPutTimeAxis1.AccessibleRole = System.Windows.Forms.AccessibleRole.IpAddress;
            this.xuC_OupPutTimeAxis1.Appearance.BackColor = System.Drawing.Color.Silver;
            this.xuC_OupPutTimeAxis1.Appearance.Options.UseBackColor = true;
            this.xuC_OupPutTimeAxis1.CurAddTimeAxisCount = 0;
            this.xuC_OupPutTimeAxis1.Location = new System.Drawing.Point(23, 6);
            this.xuC_OupPutTimeAxis1.Name = "xuC_OupPutTimeAxis1";
            this.xuC_OupPutTimeAxis1.Size = new System.Drawing.Size(202, 205);
            this.xuC_OupPutTimeAxis1.TabIndex = 0;
            this.xuC_OupPutTimeAxis1.Tag = "1";
            this.xuC_OupPutTimeAxis1.UserControlTimeAxisMouseMove += new SyriTor.XUC_OupPutTimeAxis.TimeAxisMouseMoveHandel(this.xuC_OupPutTimeAxis1_UserControlTimeAxisMouseMove);
            // 
            // panelControlTopTitle
            // 
            this.panelControlTopTitle.Appearance.BackColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.panelControlTopTitle.Appearance.Options.UseBackColor = true;
            this.panelControlTopTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTopTitle.Controls.Add(this.labelControlTitleText);
            this.panelControlTopTitle.Controls.Add(this.peOutPutTitle);
            this.panelControlTopTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTopTitle.Location = new System.Drawing.Point(2, 2);
            this.panelControlTopTitle.Name = "panelControlTopTitle";
            this.panelControlTopTitle.Size = new System.Drawing.Size(471, 48);
            this.panelControlTopTitle.TabIndex = 2;
            // 
            // labelControlTitleText
            // 
            this.labelControlTitleText.Appearance.Font = new System.Drawing.Font("Tahoma", 16F);
            this.labelControlTitleText.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlTitleText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlTitleText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.labelControlTitleText.Location = new System.Drawing.Point(44, 3);
            this.labelControlTitleText.Name = "labelControlTitleText";
            this.labelControlTitleText.Size = new System.Drawing.Size(267, 39);
            this.labelControlTitleText.TabIndex = 1;
            this.labelControlTitleText.Paint += new System.Windows.Forms.PaintEventHandler(this.labelControlTitleText_Paint);
            // 
            // peOutPutTitle
            // 
            this.peOutPutTitle.EditValue = global::SyriTor.Properties.Resources.outputTitle;
            this.peOutPutTitle.Location = new System.Drawing.Point(5, 11);
            this.peOutPutTitle.Name = "peOutPutTitle";
            this.peOutPutTitle.Properties.AllowFocused = false;
            this.peOutPutTitle.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peOutPutTitle.Properties.Appearance.Options.UseBackColor = true;
            this.peOutPutTitle.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peOutPutTitle.Properties.ShowMenu = false;
            this.peOutPutTitle.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peOutPutTitle.Size = new System.Drawing.Size(33, 25);
            this.peOutPutTitle.TabIndex = 0;
            // 
            // XUC_StepPage_4_Output
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelControlMain);
            this.Controls.Add(this.panelControlRight);
            this.Name = "XUC_StepPage_4_Output";
            this.Size = new System.Drawing.Size(853, 490);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRight)).EndInit();
            this.panelControlRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightMain)).EndInit();
            this.panelControlRightMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlUSBandTerminal)).EndInit();
            this.panelControlUSBandTerminal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlUSBT)).EndInit();
            this.panelControlUSBT.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToUsb)).EndInit();
            this.panelControlToUsb.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToUsbButton)).EndInit();
            this.panelControlToUsbButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSaveToUSB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllRemovableDisk.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToTerminal)).EndInit();
            this.panelControlToTerminal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTerminalBottom)).EndInit();
            this.panelControlTerminalBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditPublish.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllTerminal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlToTerminalButton)).EndInit();
            this.panelControlToTerminalButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAdd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditResolution.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlHead)).EndInit();
            this.panelControlHead.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlRightLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
            this.panelControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLoopAndTimer)).EndInit();
            this.panelControlLoopAndTimer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlLoop)).EndInit();
            this.panelControlLoop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlSingelPro)).EndInit();
            this.panelControlSingelPro.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlProFrame)).EndInit();
            this.panelControlProFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSingelPro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTimer)).EndInit();
            this.panelControlTimer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTopTitle)).EndInit();
            this.panelControlTopTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peOutPutTitle.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControlRight;
        private DevExpress.XtraEditors.PanelControl panelControlRightMain;
        private DevExpress.XtraEditors.PanelControl panelControlToTerminal;
        private DevExpress.XtraEditors.PanelControl panelControlToTerminalButton;
        private DevExpress.XtraEditors.PanelControl panelControlToUsb;
        private DevExpress.XtraEditors.PanelControl panelControlToUsbButton;
        private DevExpress.XtraEditors.CheckEdit checkEditAllRemovableDisk;
        private DevExpress.XtraEditors.PanelControl panelControlRightLeft;
        private DevExpress.XtraEditors.PanelControl panelControlMain;
        private DevExpress.XtraEditors.PanelControl panelControlLoop;
        private DevExpress.XtraEditors.PanelControl panelControlTopTitle;
        private DevExpress.XtraEditors.PanelControl panelControlLoopAndTimer;
        private DevExpress.XtraEditors.PictureEdit peOutPutTitle;
        private DevExpress.XtraEditors.LabelControl labelControlTitleText;
        private DevExpress.XtraEditors.PanelControl panelControlTimer;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlUSB;
        private DevExpress.XtraEditors.PictureEdit pictureEditAdd;
        private DevExpress.XtraEditors.PictureEdit pictureEditPublish;
        private DevExpress.XtraEditors.PictureEdit pictureEditSearch;
        private DevExpress.XtraEditors.PictureEdit pictureEditResolution;
        public XUC_OupPutTimeAxis xuC_OupPutTimeAxis1;
        public XUC_OupPutTimeAxis xuC_OupPutTimeAxis2;
        private DevExpress.XtraEditors.CheckEdit checkEditAllTerminal;
        private DevExpress.XtraEditors.PanelControl panelControlUSBandTerminal;
        private DevExpress.XtraEditors.PanelControl panelControlUSBT;
        private DevExpress.XtraEditors.PanelControl panelControlHead;
        private XUC_Terminal xuC_TerminalColumnHead;
        private DevExpress.XtraEditors.LabelControl lblToTerminalTitle;
        private DevExpress.XtraEditors.LabelControl lblToUSBTitle;
        private DevExpress.XtraEditors.PanelControl panelControlSingelPro;
        private DevExpress.XtraEditors.PanelControl panelControlProFrame;
        private DevExpress.XtraEditors.PictureEdit pictureEditSingelPro;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlLoopList;
        private DevExpress.XtraEditors.PanelControl panelControlTerminalBottom;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlTerminal;
        private DevExpress.XtraEditors.PictureEdit pictureEditSaveToUSB;
    }
}
