namespace SyriTor
{
    partial class FolderBrowserForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.panelControlTitle = new DevExpress.XtraEditors.PanelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.labelControlTitle = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditSearch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.textEditProgramName = new DevExpress.XtraEditors.TextEdit();
            this.textEditProgramPath = new DevExpress.XtraEditors.TextEdit();
            this.gridControlFolder = new DevExpress.XtraGrid.GridControl();
            this.gridViewFolder = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.peCancel = new DevExpress.XtraEditors.PictureEdit();
            this.peOK = new DevExpress.XtraEditors.PictureEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureEditBack = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlProgramName = new System.Windows.Forms.Label();
            this.labelControlProgramPath = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureEditSearch = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlSearch = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTitle)).BeginInit();
            this.panelControlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProgramName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProgramPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFolder)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peCancel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peOK.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditBack.Properties)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSearch.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlTitle
            // 
            this.panelControlTitle.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panelControlTitle.Appearance.Options.UseBackColor = true;
            this.panelControlTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTitle.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panelControlTitle.Controls.Add(this.labelControlTitle);
            this.panelControlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTitle.Location = new System.Drawing.Point(0, 0);
            this.panelControlTitle.Name = "panelControlTitle";
            this.panelControlTitle.Size = new System.Drawing.Size(614, 36);
            this.panelControlTitle.TabIndex = 13;
            this.panelControlTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControlTitle_MouseDown);
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(559, 3);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 2;
            // 
            // labelControlTitle
            // 
            this.labelControlTitle.Appearance.Font = new System.Drawing.Font("YouYuan", 14F);
            this.labelControlTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlTitle.Location = new System.Drawing.Point(22, 9);
            this.labelControlTitle.Name = "labelControlTitle";
            this.labelControlTitle.Size = new System.Drawing.Size(40, 19);
            this.labelControlTitle.TabIndex = 1;
            this.labelControlTitle.Text = "保存";
            // 
            // comboBoxEditSearch
            // 
            this.comboBoxEditSearch.Location = new System.Drawing.Point(3, 8);
            this.comboBoxEditSearch.Name = "comboBoxEditSearch";
            this.comboBoxEditSearch.Properties.AllowFocused = false;
            this.comboBoxEditSearch.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.comboBoxEditSearch.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.comboBoxEditSearch.Properties.Appearance.Options.UseBackColor = true;
            this.comboBoxEditSearch.Properties.Appearance.Options.UseForeColor = true;
            this.comboBoxEditSearch.Properties.AutoHeight = false;
            this.comboBoxEditSearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditSearch.Properties.LookAndFeel.SkinName = "Darkroom";
            this.comboBoxEditSearch.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEditSearch.Size = new System.Drawing.Size(458, 33);
            this.comboBoxEditSearch.TabIndex = 14;
            this.comboBoxEditSearch.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditSearch_SelectedIndexChanged);
            // 
            // textEditProgramName
            // 
            this.textEditProgramName.Location = new System.Drawing.Point(100, 232);
            this.textEditProgramName.Name = "textEditProgramName";
            this.textEditProgramName.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.textEditProgramName.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.textEditProgramName.Properties.Appearance.Options.UseBackColor = true;
            this.textEditProgramName.Properties.Appearance.Options.UseForeColor = true;
            this.textEditProgramName.Properties.LookAndFeel.SkinName = "Darkroom";
            this.textEditProgramName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.textEditProgramName.Size = new System.Drawing.Size(506, 20);
            this.textEditProgramName.TabIndex = 20;
            // 
            // textEditProgramPath
            // 
            this.textEditProgramPath.Location = new System.Drawing.Point(100, 259);
            this.textEditProgramPath.Name = "textEditProgramPath";
            this.textEditProgramPath.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.textEditProgramPath.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.textEditProgramPath.Properties.Appearance.Options.UseBackColor = true;
            this.textEditProgramPath.Properties.Appearance.Options.UseForeColor = true;
            this.textEditProgramPath.Properties.LookAndFeel.SkinName = "Darkroom";
            this.textEditProgramPath.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.textEditProgramPath.Size = new System.Drawing.Size(506, 20);
            this.textEditProgramPath.TabIndex = 21;
            // 
            // gridControlFolder
            // 
            this.gridControlFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.gridControlFolder.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControlFolder.Location = new System.Drawing.Point(100, 50);
            this.gridControlFolder.LookAndFeel.SkinName = "Office 2007 Blue";
            this.gridControlFolder.MainView = this.gridViewFolder;
            this.gridControlFolder.Name = "gridControlFolder";
            this.gridControlFolder.Size = new System.Drawing.Size(506, 176);
            this.gridControlFolder.TabIndex = 24;
            this.gridControlFolder.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFolder});
            this.gridControlFolder.DoubleClick += new System.EventHandler(this.gridControlFolder_DoubleClick);
            this.gridControlFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gridControlFolder_MouseClick);
            // 
            // gridViewFolder
            // 
            this.gridViewFolder.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.gridViewFolder.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridViewFolder.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.gridViewFolder.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewFolder.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.gridViewFolder.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridViewFolder.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.gridViewFolder.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 12F);
            this.gridViewFolder.Appearance.Row.Options.UseBackColor = true;
            this.gridViewFolder.Appearance.Row.Options.UseFont = true;
            this.gridViewFolder.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn4});
            this.gridViewFolder.GridControl = this.gridControlFolder;
            this.gridViewFolder.Name = "gridViewFolder";
            this.gridViewFolder.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewFolder.OptionsCustomization.AllowFilter = false;
            this.gridViewFolder.OptionsCustomization.AllowGroup = false;
            this.gridViewFolder.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewFolder.OptionsDetail.ShowDetailTabs = false;
            this.gridViewFolder.OptionsDetail.SmartDetailExpand = false;
            this.gridViewFolder.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridViewFolder.OptionsFilter.AllowFilterEditor = false;
            this.gridViewFolder.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridViewFolder.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewFolder.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridViewFolder.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.gridViewFolder.OptionsFind.ShowClearButton = false;
            this.gridViewFolder.OptionsFind.ShowCloseButton = false;
            this.gridViewFolder.OptionsFind.ShowFindButton = false;
            this.gridViewFolder.OptionsView.ShowDetailButtons = false;
            this.gridViewFolder.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewFolder.OptionsView.ShowGroupPanel = false;
            this.gridViewFolder.OptionsView.ShowIndicator = false;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "Name";
            this.gridColumn1.FieldName = "Name";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowFocus = false;
            this.gridColumn1.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.AllowShowHide = false;
            this.gridColumn1.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumn1.OptionsColumn.ShowInExpressionEditor = false;
            this.gridColumn1.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn1.OptionsFilter.AllowFilter = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "Type";
            this.gridColumn2.FieldName = "Type";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowFocus = false;
            this.gridColumn2.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn2.OptionsColumn.FixedWidth = true;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "ModifiedTime";
            this.gridColumn4.FieldName = "ModifiedTime";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowFocus = false;
            this.gridColumn4.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 2;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(185)))), ((int)(((byte)(185)))));
            this.panel1.Controls.Add(this.peCancel);
            this.panel1.Controls.Add(this.peOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 333);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(614, 42);
            this.panel1.TabIndex = 25;
            // 
            // peCancel
            // 
            this.peCancel.EditValue = global::SyriTor.Properties.Resources.cancel_cn;
            this.peCancel.Location = new System.Drawing.Point(520, 6);
            this.peCancel.Name = "peCancel";
            this.peCancel.Properties.AllowFocused = false;
            this.peCancel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peCancel.Properties.Appearance.Options.UseBackColor = true;
            this.peCancel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peCancel.Properties.ShowMenu = false;
            this.peCancel.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peCancel.Size = new System.Drawing.Size(80, 30);
            this.peCancel.TabIndex = 25;
            this.peCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.peCancel_MouseClick);
            this.peCancel.MouseEnter += new System.EventHandler(this.peCancel_MouseEnter);
            this.peCancel.MouseLeave += new System.EventHandler(this.peCancel_MouseLeave);
            // 
            // peOK
            // 
            this.peOK.EditValue = global::SyriTor.Properties.Resources.ok_cn;
            this.peOK.Location = new System.Drawing.Point(434, 6);
            this.peOK.Name = "peOK";
            this.peOK.Properties.AllowFocused = false;
            this.peOK.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peOK.Properties.Appearance.Options.UseBackColor = true;
            this.peOK.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peOK.Properties.ShowMenu = false;
            this.peOK.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peOK.Size = new System.Drawing.Size(80, 30);
            this.peOK.TabIndex = 24;
            this.peOK.MouseClick += new System.Windows.Forms.MouseEventHandler(this.peOK_MouseClick);
            this.peOK.MouseEnter += new System.EventHandler(this.peOK_MouseEnter);
            this.peOK.MouseLeave += new System.EventHandler(this.peOK_MouseLeave);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 97F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 512F));
            this.tableLayoutPanel1.Controls.Add(this.gridControlFolder, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textEditProgramPath, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textEditProgramName, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelControlProgramName, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelControlProgramPath, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 42);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 182F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(609, 284);
            this.tableLayoutPanel1.TabIndex = 26;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.comboBoxEditSearch);
            this.panel2.Controls.Add(this.pictureEditBack);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(97, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(512, 47);
            this.panel2.TabIndex = 20;
            // 
            // pictureEditBack
            // 
            this.pictureEditBack.EditValue = global::SyriTor.Properties.Resources.Back;
            this.pictureEditBack.Location = new System.Drawing.Point(467, 5);
            this.pictureEditBack.Name = "pictureEditBack";
            this.pictureEditBack.Properties.AllowFocused = false;
            this.pictureEditBack.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditBack.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditBack.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditBack.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditBack.Size = new System.Drawing.Size(36, 36);
            this.pictureEditBack.TabIndex = 30;
            this.pictureEditBack.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureEditBack_Paint);
            this.pictureEditBack.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditBack_MouseClick);
            this.pictureEditBack.MouseLeave += new System.EventHandler(this.pictureEditBack_MouseLeave);
            this.pictureEditBack.MouseHover += new System.EventHandler(this.pictureEditBack_MouseHover);
            // 
            // labelControlProgramName
            // 
            this.labelControlProgramName.AutoSize = true;
            this.labelControlProgramName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControlProgramName.Location = new System.Drawing.Point(3, 229);
            this.labelControlProgramName.Name = "labelControlProgramName";
            this.labelControlProgramName.Size = new System.Drawing.Size(91, 27);
            this.labelControlProgramName.TabIndex = 28;
            this.labelControlProgramName.Text = "Program Name:";
            this.labelControlProgramName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelControlProgramPath
            // 
            this.labelControlProgramPath.AutoSize = true;
            this.labelControlProgramPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelControlProgramPath.Location = new System.Drawing.Point(3, 256);
            this.labelControlProgramPath.Name = "labelControlProgramPath";
            this.labelControlProgramPath.Size = new System.Drawing.Size(91, 28);
            this.labelControlProgramPath.TabIndex = 29;
            this.labelControlProgramPath.Text = "Program Path:";
            this.labelControlProgramPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pictureEditSearch);
            this.panel3.Controls.Add(this.labelControlSearch);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(97, 47);
            this.panel3.TabIndex = 30;
            // 
            // pictureEditSearch
            // 
            this.pictureEditSearch.EditValue = global::SyriTor.Properties.Resources.Search;
            this.pictureEditSearch.Location = new System.Drawing.Point(5, 5);
            this.pictureEditSearch.Name = "pictureEditSearch";
            this.pictureEditSearch.Properties.AllowFocused = false;
            this.pictureEditSearch.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditSearch.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditSearch.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditSearch.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.pictureEditSearch.Size = new System.Drawing.Size(36, 36);
            this.pictureEditSearch.TabIndex = 31;
            // 
            // labelControlSearch
            // 
            this.labelControlSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControlSearch.AutoSize = true;
            this.labelControlSearch.Location = new System.Drawing.Point(47, 19);
            this.labelControlSearch.Name = "labelControlSearch";
            this.labelControlSearch.Size = new System.Drawing.Size(47, 12);
            this.labelControlSearch.TabIndex = 27;
            this.labelControlSearch.Text = "Search:";
            this.labelControlSearch.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FolderBrowserForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ClientSize = new System.Drawing.Size(614, 375);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelControlTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = global::SyriTor.Properties.Resources.Androidlogo;
            this.Name = "FolderBrowserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FolderBrowserForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FolderBrowserForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTitle)).EndInit();
            this.panelControlTitle.ResumeLayout(false);
            this.panelControlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProgramName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditProgramPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFolder)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peCancel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peOK.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditBack.Properties)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditSearch.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControlTitle;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private DevExpress.XtraEditors.LabelControl labelControlTitle;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSearch;
        private DevExpress.XtraEditors.TextEdit textEditProgramName;
        private DevExpress.XtraEditors.TextEdit textEditProgramPath;
        private DevExpress.XtraGrid.GridControl gridControlFolder;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFolder;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.PictureEdit peCancel;
        private DevExpress.XtraEditors.PictureEdit peOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label labelControlSearch;
        private System.Windows.Forms.Label labelControlProgramName;
        private System.Windows.Forms.Label labelControlProgramPath;
        private DevExpress.XtraEditors.PictureEdit pictureEditBack;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.PictureEdit pictureEditSearch;
    }
}
