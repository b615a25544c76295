namespace SyriTor
{
    partial class XUC_FormTopBorder_ControlPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLanguage;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExit;
        private DevExpress.XtraBars.BarSubItem barSubItemLanguage;
        private DevExpress.XtraBars.BarButtonItem barButtonItemEnglish;
        private DevExpress.XtraBars.BarButtonItem barButtonItemChinese;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemOptions;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNetWork;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAbout;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHelp;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPhoneList;
        private DevExpress.XtraBars.BarButtonItem barButtonItemQueueImage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItemOptions = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemNetWork = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPhoneList = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemQueueImage = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemLanguage = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemEnglish = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemChinese = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemExit = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLanguage = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemOptions),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemNetWork),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPhoneList),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemQueueImage),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemLanguage),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHelp),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAbout),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExit)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.ShowCaption = true;
            // 
            // barButtonItemOptions
            // 
            this.barButtonItemOptions.Caption = "Options";
            this.barButtonItemOptions.Id = 8;
            this.barButtonItemOptions.Name = "barButtonItemOptions";
            this.barButtonItemOptions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemOptions_ItemClick);
            // 
            // barButtonItemNetWork
            // 
            this.barButtonItemNetWork.Caption = "NetWork Settings";
            this.barButtonItemNetWork.Id = 9;
            this.barButtonItemNetWork.Name = "barButtonItemNetWork";
            this.barButtonItemNetWork.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemNetWork_ItemClick);
            // 
            // barButtonItemPhoneList
            // 
            this.barButtonItemPhoneList.Caption = "Phone List";
            this.barButtonItemPhoneList.Id = 12;
            this.barButtonItemPhoneList.Name = "barButtonItemPhoneList";
            this.barButtonItemPhoneList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPhoneList_ItemClick);
            // 
            // barButtonItemQueueImage
            // 
            this.barButtonItemQueueImage.Caption = "QueueImage";
            this.barButtonItemQueueImage.Id = 13;
            this.barButtonItemQueueImage.Name = "barButtonItemQueueImage";
            this.barButtonItemQueueImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemQueueImage_ItemClick);
            // 
            // barSubItemLanguage
            // 
            this.barSubItemLanguage.Caption = "Language";
            this.barSubItemLanguage.Id = 5;
            this.barSubItemLanguage.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEnglish),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemChinese)});
            this.barSubItemLanguage.Name = "barSubItemLanguage";
            // 
            // barButtonItemEnglish
            // 
            this.barButtonItemEnglish.Caption = "English";
            this.barButtonItemEnglish.Id = 6;
            this.barButtonItemEnglish.Name = "barButtonItemEnglish";
            this.barButtonItemEnglish.Tag = "en";
            this.barButtonItemEnglish.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemChinese
            // 
            this.barButtonItemChinese.Caption = "Chinese";
            this.barButtonItemChinese.Id = 7;
            this.barButtonItemChinese.Name = "barButtonItemChinese";
            this.barButtonItemChinese.Tag = "zh-CN";
            this.barButtonItemChinese.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
            // 
            // barButtonItemHelp
            // 
            this.barButtonItemHelp.Caption = "Help";
            this.barButtonItemHelp.Id = 11;
            this.barButtonItemHelp.Name = "barButtonItemHelp";
            this.barButtonItemHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemHelp_ItemClick);
            // 
            // barButtonItemAbout
            // 
            this.barButtonItemAbout.Caption = "About";
            this.barButtonItemAbout.Id = 10;
            this.barButtonItemAbout.Name = "barButtonItemAbout";
            this.barButtonItemAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAbout_ItemClick);
            // 
            // barButtonItemExit
            // 
            this.barButtonItemExit.Caption = "Exit";
            this.barButtonItemExit.Id = 3;
            this.barButtonItemExit.Name = "barButtonItemExit";
            this.barButtonItemExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemExit_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItemLanguage,
            this.barButtonItemExit,
            this.barSubItem1,
            this.barSubItemLanguage,
            this.barButtonItemEnglish,
            this.barButtonItemChinese,
            this.barButtonItemOptions,
            this.barButtonItemNetWork,
            this.barButtonItemAbout,
            this.barButtonItemHelp,
            this.barButtonItemPhoneList,
            this.barButtonItemQueueImage});
            this.barManager1.MaxItemId = 14;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(180, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 30);
            this.barDockControlBottom.Size = new System.Drawing.Size(180, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 30);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(180, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 30);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "barButtonItem1";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItemLanguage
            // 
            this.barButtonItemLanguage.Caption = "语言";
            this.barButtonItemLanguage.DropDownControl = this.popupMenu1;
            this.barButtonItemLanguage.Id = 2;
            this.barButtonItemLanguage.Name = "barButtonItemLanguage";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "barSubItem1";
            this.barSubItem1.Id = 4;
            this.barSubItem1.Name = "barSubItem1";
            // 
            // XUC_FormTopBorder_ControlPanel
            // 
            this.Appearance.BackColor = System.Drawing.Color.Black;
            this.Appearance.ForeColor = System.Drawing.Color.Black;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.LookAndFeel.SkinName = "Darkroom";
            this.Name = "XUC_FormTopBorder_ControlPanel";
            this.Size = new System.Drawing.Size(180, 30);
            this.Load += new System.EventHandler(this.XUC_FormTopBorder_ControlPanel_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.XtraUserControlControlPanel_MouseClick);
            this.MouseLeave += new System.EventHandler(this.XtraUserControlControlPanel_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.XtraUserControlControlPanel_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
