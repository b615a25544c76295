namespace SyriTor
{
    partial class PhoneSettings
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.groupBoxOut = new System.Windows.Forms.GroupBox();
            this.gridControlOut = new DevExpress.XtraGrid.GridControl();
            this.gridViewOut = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnNameOut = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPhoneOut = new DevExpress.XtraGrid.Columns.GridColumn();
            this.textEditPhoneOut = new DevExpress.XtraEditors.TextEdit();
            this.pictureEditDeleteOut = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlNameOut = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditAddOut = new DevExpress.XtraEditors.PictureEdit();
            this.textEditNameOut = new DevExpress.XtraEditors.TextEdit();
            this.labelControlPhoneOut = new DevExpress.XtraEditors.LabelControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBoxIn = new System.Windows.Forms.GroupBox();
            this.gridControlIn = new DevExpress.XtraGrid.GridControl();
            this.gridViewIn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnNameIn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPhoneIn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.textEditPhoneIn = new DevExpress.XtraEditors.TextEdit();
            this.pictureEditDeleteIn = new DevExpress.XtraEditors.PictureEdit();
            this.labelControlNameIn = new DevExpress.XtraEditors.LabelControl();
            this.pictureEditAddIn = new DevExpress.XtraEditors.PictureEdit();
            this.textEditNameIn = new DevExpress.XtraEditors.TextEdit();
            this.labelControlPhoneIn = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControlPhoneSettings = new DevExpress.XtraEditors.LabelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBoxOut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDeleteOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAddOut.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNameOut.Properties)).BeginInit();
            this.panel5.SuspendLayout();
            this.groupBoxIn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDeleteIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAddIn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNameIn.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.54945F));
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 46.81818F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 53.18182F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(720, 385);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.groupBoxOut);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(3, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(714, 174);
            this.panel4.TabIndex = 0;
            // 
            // groupBoxOut
            // 
            this.groupBoxOut.Controls.Add(this.gridControlOut);
            this.groupBoxOut.Controls.Add(this.textEditPhoneOut);
            this.groupBoxOut.Controls.Add(this.pictureEditDeleteOut);
            this.groupBoxOut.Controls.Add(this.labelControlNameOut);
            this.groupBoxOut.Controls.Add(this.pictureEditAddOut);
            this.groupBoxOut.Controls.Add(this.textEditNameOut);
            this.groupBoxOut.Controls.Add(this.labelControlPhoneOut);
            this.groupBoxOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxOut.Location = new System.Drawing.Point(0, 0);
            this.groupBoxOut.Name = "groupBoxOut";
            this.groupBoxOut.Size = new System.Drawing.Size(714, 174);
            this.groupBoxOut.TabIndex = 6;
            this.groupBoxOut.TabStop = false;
            this.groupBoxOut.Text = "Out Calls";
            // 
            // gridControlOut
            // 
            gridLevelNode1.RelationName = "Level1";
            this.gridControlOut.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControlOut.Location = new System.Drawing.Point(8, 64);
            this.gridControlOut.MainView = this.gridViewOut;
            this.gridControlOut.Name = "gridControlOut";
            this.gridControlOut.Size = new System.Drawing.Size(700, 104);
            this.gridControlOut.TabIndex = 6;
            this.gridControlOut.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewOut});
            // 
            // gridViewOut
            // 
            this.gridViewOut.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNameOut,
            this.gridColumnPhoneOut});
            this.gridViewOut.GridControl = this.gridControlOut;
            this.gridViewOut.Name = "gridViewOut";
            this.gridViewOut.OptionsFilter.AllowFilterEditor = false;
            this.gridViewOut.OptionsMenu.EnableColumnMenu = false;
            this.gridViewOut.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewOut.OptionsView.ShowDetailButtons = false;
            this.gridViewOut.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewOut.OptionsView.ShowGroupPanel = false;
            this.gridViewOut.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewOut.OptionsView.ShowIndicator = false;
            // 
            // gridColumnNameOut
            // 
            this.gridColumnNameOut.Caption = "Name";
            this.gridColumnNameOut.FieldName = "Name";
            this.gridColumnNameOut.Name = "gridColumnNameOut";
            this.gridColumnNameOut.OptionsColumn.AllowEdit = false;
            this.gridColumnNameOut.OptionsColumn.AllowFocus = false;
            this.gridColumnNameOut.Visible = true;
            this.gridColumnNameOut.VisibleIndex = 0;
            // 
            // gridColumnPhoneOut
            // 
            this.gridColumnPhoneOut.Caption = "Phone";
            this.gridColumnPhoneOut.FieldName = "Phone";
            this.gridColumnPhoneOut.Name = "gridColumnPhoneOut";
            this.gridColumnPhoneOut.OptionsColumn.AllowEdit = false;
            this.gridColumnPhoneOut.OptionsColumn.AllowFocus = false;
            this.gridColumnPhoneOut.Visible = true;
            this.gridColumnPhoneOut.VisibleIndex = 1;
            // 
            // textEditPhoneOut
            // 
            this.textEditPhoneOut.Location = new System.Drawing.Point(231, 25);
            this.textEditPhoneOut.Name = "textEditPhoneOut";
            this.textEditPhoneOut.Properties.MaxLength = 11;
            this.textEditPhoneOut.Size = new System.Drawing.Size(100, 20);
            this.textEditPhoneOut.TabIndex = 3;
            this.textEditPhoneOut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditPhoneOut_KeyPress);
            // 
            // pictureEditDeleteOut
            // 
            this.pictureEditDeleteOut.EditValue = SyriTor.Properties.Resources.delete;
            this.pictureEditDeleteOut.Location = new System.Drawing.Point(639, 22);
            this.pictureEditDeleteOut.Name = "pictureEditDeleteOut";
            this.pictureEditDeleteOut.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditDeleteOut.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditDeleteOut.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditDeleteOut.Size = new System.Drawing.Size(22, 24);
            this.pictureEditDeleteOut.TabIndex = 5;
            this.pictureEditDeleteOut.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditDeleteOut_MouseClick);
            // 
            // labelControlNameOut
            // 
            this.labelControlNameOut.Location = new System.Drawing.Point(8, 28);
            this.labelControlNameOut.Name = "labelControlNameOut";
            this.labelControlNameOut.Size = new System.Drawing.Size(35, 14);
            this.labelControlNameOut.TabIndex = 0;
            this.labelControlNameOut.Text = "Name:";
            // 
            // pictureEditAddOut
            // 
            this.pictureEditAddOut.EditValue = SyriTor.Properties.Resources.add;
            this.pictureEditAddOut.Location = new System.Drawing.Point(594, 23);
            this.pictureEditAddOut.Name = "pictureEditAddOut";
            this.pictureEditAddOut.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditAddOut.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditAddOut.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditAddOut.Size = new System.Drawing.Size(22, 24);
            this.pictureEditAddOut.TabIndex = 4;
            this.pictureEditAddOut.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEdit3_MouseClick);
            // 
            // textEditNameOut
            // 
            this.textEditNameOut.Location = new System.Drawing.Point(50, 25);
            this.textEditNameOut.Name = "textEditNameOut";
            this.textEditNameOut.Size = new System.Drawing.Size(100, 20);
            this.textEditNameOut.TabIndex = 1;
            // 
            // labelControlPhoneOut
            // 
            this.labelControlPhoneOut.Location = new System.Drawing.Point(172, 28);
            this.labelControlPhoneOut.Name = "labelControlPhoneOut";
            this.labelControlPhoneOut.Size = new System.Drawing.Size(39, 14);
            this.labelControlPhoneOut.TabIndex = 2;
            this.labelControlPhoneOut.Text = "Phone:";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.groupBoxIn);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 183);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(714, 199);
            this.panel5.TabIndex = 1;
            // 
            // groupBoxIn
            // 
            this.groupBoxIn.Controls.Add(this.gridControlIn);
            this.groupBoxIn.Controls.Add(this.textEditPhoneIn);
            this.groupBoxIn.Controls.Add(this.pictureEditDeleteIn);
            this.groupBoxIn.Controls.Add(this.labelControlNameIn);
            this.groupBoxIn.Controls.Add(this.pictureEditAddIn);
            this.groupBoxIn.Controls.Add(this.textEditNameIn);
            this.groupBoxIn.Controls.Add(this.labelControlPhoneIn);
            this.groupBoxIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxIn.Location = new System.Drawing.Point(0, 0);
            this.groupBoxIn.Name = "groupBoxIn";
            this.groupBoxIn.Size = new System.Drawing.Size(714, 199);
            this.groupBoxIn.TabIndex = 0;
            this.groupBoxIn.TabStop = false;
            this.groupBoxIn.Text = "In Calls";
            // 
            // gridControlIn
            // 
            this.gridControlIn.Location = new System.Drawing.Point(8, 76);
            this.gridControlIn.MainView = this.gridViewIn;
            this.gridControlIn.Name = "gridControlIn";
            this.gridControlIn.Size = new System.Drawing.Size(700, 115);
            this.gridControlIn.TabIndex = 12;
            this.gridControlIn.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewIn});
            // 
            // gridViewIn
            // 
            this.gridViewIn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnNameIn,
            this.gridColumnPhoneIn});
            this.gridViewIn.GridControl = this.gridControlIn;
            this.gridViewIn.Name = "gridViewIn";
            this.gridViewIn.OptionsCustomization.AllowFilter = false;
            this.gridViewIn.OptionsMenu.EnableColumnMenu = false;
            this.gridViewIn.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewIn.OptionsView.ShowDetailButtons = false;
            this.gridViewIn.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewIn.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.gridViewIn.OptionsView.ShowGroupPanel = false;
            this.gridViewIn.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewIn.OptionsView.ShowIndicator = false;
            // 
            // gridColumnNameIn
            // 
            this.gridColumnNameIn.Caption = "Name";
            this.gridColumnNameIn.FieldName = "Name";
            this.gridColumnNameIn.Name = "gridColumnNameIn";
            this.gridColumnNameIn.OptionsColumn.AllowEdit = false;
            this.gridColumnNameIn.OptionsColumn.AllowFocus = false;
            this.gridColumnNameIn.Visible = true;
            this.gridColumnNameIn.VisibleIndex = 0;
            // 
            // gridColumnPhoneIn
            // 
            this.gridColumnPhoneIn.Caption = "Phone";
            this.gridColumnPhoneIn.FieldName = "Phone";
            this.gridColumnPhoneIn.Name = "gridColumnPhoneIn";
            this.gridColumnPhoneIn.OptionsColumn.AllowEdit = false;
            this.gridColumnPhoneIn.OptionsColumn.AllowFocus = false;
            this.gridColumnPhoneIn.Visible = true;
            this.gridColumnPhoneIn.VisibleIndex = 1;
            // 
            // textEditPhoneIn
            // 
            this.textEditPhoneIn.Location = new System.Drawing.Point(231, 30);
            this.textEditPhoneIn.Name = "textEditPhoneIn";
            this.textEditPhoneIn.Properties.MaxLength = 11;
            this.textEditPhoneIn.Size = new System.Drawing.Size(100, 20);
            this.textEditPhoneIn.TabIndex = 9;
            this.textEditPhoneIn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditPhoneIn_KeyPress);
            // 
            // pictureEditDeleteIn
            // 
            this.pictureEditDeleteIn.EditValue = SyriTor.Properties.Resources.delete;
            this.pictureEditDeleteIn.Location = new System.Drawing.Point(639, 27);
            this.pictureEditDeleteIn.Name = "pictureEditDeleteIn";
            this.pictureEditDeleteIn.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditDeleteIn.Properties.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.pictureEditDeleteIn.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditDeleteIn.Properties.Appearance.Options.UseForeColor = true;
            this.pictureEditDeleteIn.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditDeleteIn.Size = new System.Drawing.Size(22, 24);
            this.pictureEditDeleteIn.TabIndex = 11;
            this.pictureEditDeleteIn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditDeleteIn_MouseClick);
            // 
            // labelControlNameIn
            // 
            this.labelControlNameIn.Location = new System.Drawing.Point(8, 33);
            this.labelControlNameIn.Name = "labelControlNameIn";
            this.labelControlNameIn.Size = new System.Drawing.Size(35, 14);
            this.labelControlNameIn.TabIndex = 6;
            this.labelControlNameIn.Text = "Name:";
            // 
            // pictureEditAddIn
            // 
            this.pictureEditAddIn.EditValue = SyriTor.Properties.Resources.add;
            this.pictureEditAddIn.Location = new System.Drawing.Point(594, 28);
            this.pictureEditAddIn.Name = "pictureEditAddIn";
            this.pictureEditAddIn.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEditAddIn.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditAddIn.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditAddIn.Size = new System.Drawing.Size(22, 24);
            this.pictureEditAddIn.TabIndex = 10;
            this.pictureEditAddIn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditAddIn_MouseClick);
            // 
            // textEditNameIn
            // 
            this.textEditNameIn.Location = new System.Drawing.Point(50, 30);
            this.textEditNameIn.Name = "textEditNameIn";
            this.textEditNameIn.Size = new System.Drawing.Size(100, 20);
            this.textEditNameIn.TabIndex = 7;
            // 
            // labelControlPhoneIn
            // 
            this.labelControlPhoneIn.Location = new System.Drawing.Point(172, 33);
            this.labelControlPhoneIn.Name = "labelControlPhoneIn";
            this.labelControlPhoneIn.Size = new System.Drawing.Size(39, 14);
            this.labelControlPhoneIn.TabIndex = 8;
            this.labelControlPhoneIn.Text = "Phone:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.panel1.Controls.Add(this.labelControlPhoneSettings);
            this.panel1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(720, 40);
            this.panel1.TabIndex = 1;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // labelControlPhoneSettings
            // 
            this.labelControlPhoneSettings.Appearance.Font = new System.Drawing.Font("YouYuan", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelControlPhoneSettings.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlPhoneSettings.Location = new System.Drawing.Point(18, 9);
            this.labelControlPhoneSettings.Name = "labelControlPhoneSettings";
            this.labelControlPhoneSettings.Size = new System.Drawing.Size(168, 21);
            this.labelControlPhoneSettings.TabIndex = 1;
            this.labelControlPhoneSettings.Text = "Phone Settings";
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(637, 0);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            this.panel2.Location = new System.Drawing.Point(0, 46);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(720, 385);
            this.panel2.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = SyriTor.Properties.Resources.Bottom;
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel3.Controls.Add(this.pictureEdit2);
            this.panel3.Controls.Add(this.pictureEdit1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 430);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(720, 50);
            this.panel3.TabIndex = 3;
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.EditValue = SyriTor.Properties.Resources.cancel_cn;
            this.pictureEdit2.Location = new System.Drawing.Point(603, 11);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit2.Size = new System.Drawing.Size(80, 30);
            this.pictureEdit2.TabIndex = 1;
            this.pictureEdit2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEdit2_MouseClick);
            this.pictureEdit2.MouseEnter += new System.EventHandler(this.pictureEdit2_MouseEnter);
            this.pictureEdit2.MouseLeave += new System.EventHandler(this.pictureEdit2_MouseLeave);
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = SyriTor.Properties.Resources.ok_cn;
            this.pictureEdit1.Location = new System.Drawing.Point(498, 11);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Size = new System.Drawing.Size(80, 30);
            this.pictureEdit1.TabIndex = 0;
            this.pictureEdit1.EditValueChanged += new System.EventHandler(this.pictureEdit1_EditValueChanged);
            this.pictureEdit1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEdit1_MouseClick);
            this.pictureEdit1.MouseEnter += new System.EventHandler(this.pictureEdit1_MouseEnter);
            this.pictureEdit1.MouseLeave += new System.EventHandler(this.pictureEdit1_MouseLeave);
            // 
            // PhoneSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(720, 480);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PhoneSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PhoneSettings";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBoxOut.ResumeLayout(false);
            this.groupBoxOut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDeleteOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAddOut.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNameOut.Properties)).EndInit();
            this.panel5.ResumeLayout(false);
            this.groupBoxIn.ResumeLayout(false);
            this.groupBoxIn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditDeleteIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditAddIn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNameIn.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneSettings;
        private System.Windows.Forms.Panel panel4;
        private DevExpress.XtraEditors.PictureEdit pictureEditDeleteOut;
        private DevExpress.XtraEditors.PictureEdit pictureEditAddOut;
        private DevExpress.XtraEditors.TextEdit textEditPhoneOut;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneOut;
        private DevExpress.XtraEditors.TextEdit textEditNameOut;
        private DevExpress.XtraEditors.LabelControl labelControlNameOut;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.GroupBox groupBoxOut;
        private DevExpress.XtraGrid.GridControl gridControlOut;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewOut;
        private System.Windows.Forms.GroupBox groupBoxIn;
        private DevExpress.XtraGrid.GridControl gridControlIn;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewIn;
        private DevExpress.XtraEditors.TextEdit textEditPhoneIn;
        private DevExpress.XtraEditors.PictureEdit pictureEditDeleteIn;
        private DevExpress.XtraEditors.LabelControl labelControlNameIn;
        private DevExpress.XtraEditors.PictureEdit pictureEditAddIn;
        private DevExpress.XtraEditors.TextEdit textEditNameIn;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneIn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNameOut;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPhoneOut;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNameIn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPhoneIn;
    }
}
