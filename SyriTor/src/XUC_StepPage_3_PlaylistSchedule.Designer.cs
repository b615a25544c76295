namespace SyriTor
{
    partial class XUC_StepPage_3_PlaylistSchedule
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XUC_StepPage_3_PlaylistSchedule));
            this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
            this.pnlContain = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControlLoop = new DevExpress.XtraEditors.XtraScrollableControl();
            this.pnlTimer = new DevExpress.XtraEditors.PanelControl();
            this.pnlPlayType = new DevExpress.XtraEditors.PanelControl();
            this.xuC_ScheduleTimeAxis2 = new SyriTor.XUC_ScheduleTimeAxis();
            this.xuC_ScheduleTimeAxis1 = new SyriTor.XUC_ScheduleTimeAxis();
            this.xuC_RadioGroup = new SyriTor.XUC_Radio();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
            this.panelControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlContain)).BeginInit();
            this.pnlContain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTimer)).BeginInit();
            this.pnlTimer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPlayType)).BeginInit();
            this.pnlPlayType.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControlMain
            // 
            this.panelControlMain.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.panelControlMain.Appearance.Options.UseBackColor = true;
            this.panelControlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlMain.Controls.Add(this.pnlContain);
            this.panelControlMain.Controls.Add(this.pnlPlayType);
            this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlMain.Location = new System.Drawing.Point(0, 0);
            this.panelControlMain.Name = "panelControlMain";
            this.panelControlMain.Padding = new System.Windows.Forms.Padding(2);
            this.panelControlMain.Size = new System.Drawing.Size(851, 426);
            this.panelControlMain.TabIndex = 0;
            this.panelControlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlMain_Paint);
            // 
            // pnlContain
            // 
            this.pnlContain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlContain.Controls.Add(this.xtraScrollableControlLoop);
            this.pnlContain.Controls.Add(this.pnlTimer);
            this.pnlContain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContain.Location = new System.Drawing.Point(2, 40);
            this.pnlContain.Name = "pnlContain";
            this.pnlContain.Size = new System.Drawing.Size(847, 384);
            this.pnlContain.TabIndex = 3;
            // 
            // xtraScrollableControlLoop
            // 
            this.xtraScrollableControlLoop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraScrollableControlLoop.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControlLoop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlLoop.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlLoop.Name = "xtraScrollableControlLoop";
            this.xtraScrollableControlLoop.Size = new System.Drawing.Size(847, 384);
            this.xtraScrollableControlLoop.TabIndex = 3;
            // 
            // pnlTimer
            // 
            this.pnlTimer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTimer.Controls.Add(this.xuC_ScheduleTimeAxis2);
            this.pnlTimer.Controls.Add(this.xuC_ScheduleTimeAxis1);
            this.pnlTimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTimer.Location = new System.Drawing.Point(0, 0);
            this.pnlTimer.Name = "pnlTimer";
            this.pnlTimer.Size = new System.Drawing.Size(847, 384);
            this.pnlTimer.TabIndex = 2;
            // 
            // pnlPlayType
            // 
            this.pnlPlayType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlPlayType.Appearance.Options.UseBackColor = true;
            this.pnlPlayType.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlPlayType.Controls.Add(this.xuC_RadioGroup);
            this.pnlPlayType.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPlayType.Location = new System.Drawing.Point(2, 2);
            this.pnlPlayType.Name = "pnlPlayType";
            this.pnlPlayType.Size = new System.Drawing.Size(847, 38);
            this.pnlPlayType.TabIndex = 2;
            // 
            // xuC_ScheduleTimeAxis2
            // 
            this.xuC_ScheduleTimeAxis2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xuC_ScheduleTimeAxis2.Appearance.Options.UseBackColor = true;
            this.xuC_ScheduleTimeAxis2.CurAddTimeAxisCount = 0;
            this.xuC_ScheduleTimeAxis2.Location = new System.Drawing.Point(443, 56);
            this.xuC_ScheduleTimeAxis2.Name = "xuC_ScheduleTimeAxis2";
            this.xuC_ScheduleTimeAxis2.Size = new System.Drawing.Size(320, 206);
            this.xuC_ScheduleTimeAxis2.TabIndex = 1;
            this.xuC_ScheduleTimeAxis2.Tag = "2";
            this.xuC_ScheduleTimeAxis2.timeAxisEndTime = null;
            this.xuC_ScheduleTimeAxis2.UserControlTimeAxisMouseMove += new SyriTor.XUC_ScheduleTimeAxis.TimeAxisMouseMoveHandel(this.xuC_ScheduleTimeAxis1_UserControlTimeAxisMouseMove);
            // 
            // xuC_ScheduleTimeAxis1
            // 
            this.xuC_ScheduleTimeAxis1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xuC_ScheduleTimeAxis1.Appearance.Options.UseBackColor = true;
            this.xuC_ScheduleTimeAxis1.CurAddTimeAxisCount = 0;
            this.xuC_ScheduleTimeAxis1.Location = new System.Drawing.Point(83, 40);
            this.xuC_ScheduleTimeAxis1.Name = "xuC_ScheduleTimeAxis1";
            this.xuC_ScheduleTimeAxis1.Size = new System.Drawing.Size(291, 222);
            this.xuC_ScheduleTimeAxis1.TabIndex = 0;
            this.xuC_ScheduleTimeAxis1.Tag = "1";
            this.xuC_ScheduleTimeAxis1.timeAxisEndTime = null;
            this.xuC_ScheduleTimeAxis1.UserControlTimeAxisMouseMove += new SyriTor.XUC_ScheduleTimeAxis.TimeAxisMouseMoveHandel(this.xuC_ScheduleTimeAxis1_UserControlTimeAxisMouseMove);
            // 
            // xuC_RadioGroup
            // 
            this.xuC_RadioGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xuC_RadioGroup.Appearance.Options.UseBackColor = true;
            this.xuC_RadioGroup.IsLoopCheck = true;
            this.xuC_RadioGroup.IsTimerCheck = false;
            this.xuC_RadioGroup.Location = new System.Drawing.Point(0, 3);
            this.xuC_RadioGroup.Name = "xuC_RadioGroup";
            this.xuC_RadioGroup.Size = new System.Drawing.Size(349, 32);
            this.xuC_RadioGroup.TabIndex = 0;
            this.xuC_RadioGroup.UserControlRadioCheckChanged += new SyriTor.XUC_Radio.RadioCheckChangeHandle(this.xuC_RadioGroup_UserControlRadioCheckChanged);
            // 
            // XUC_StepPage_3_PlaylistSchedule
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelControlMain);
            this.Name = "XUC_StepPage_3_PlaylistSchedule";
            this.Size = new System.Drawing.Size(851, 426);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
            this.panelControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlContain)).EndInit();
            this.pnlContain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTimer)).EndInit();
            this.pnlTimer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlPlayType)).EndInit();
            this.pnlPlayType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControlMain;
        private DevExpress.XtraEditors.PanelControl pnlPlayType;
        private DevExpress.XtraEditors.PanelControl pnlContain;
        private DevExpress.XtraEditors.PanelControl pnlTimer;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlLoop;
        public XUC_ScheduleTimeAxis xuC_ScheduleTimeAxis1;
        public XUC_ScheduleTimeAxis xuC_ScheduleTimeAxis2;
        public XUC_Radio xuC_RadioGroup;
    }
}
