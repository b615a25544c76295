namespace SyriTor
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;

	public class XUC_Terminal : DevExpress.XtraEditors.XtraUserControl
	{
        #region 一个复选样式+一个IP地址lable+一个屏幕名称Label+一个屏幕分辨率的 自定义UserControl，用于在页面中wei显示当前终端屏幕参数信息，Tag:屏幕序号（从1开始）
        #region 组件设计器生成的代码

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckEdit Check;
        private DevExpress.XtraEditors.LabelControl lblIP;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit textEditName;
        private DevExpress.XtraEditors.LabelControl lblSN;
        private DevExpress.XtraEditors.LabelControl lblResolution;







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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Check = new DevExpress.XtraEditors.CheckEdit();
            this.lblIP = new DevExpress.XtraEditors.LabelControl();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.textEditName = new DevExpress.XtraEditors.TextEdit();
            this.lblSN = new DevExpress.XtraEditors.LabelControl();
            this.lblResolution = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.Check.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Check
            // 
            this.Check.Location = new System.Drawing.Point(9, 12);
            this.Check.Name = "Check";
            this.Check.Properties.AllowFocused = false;
            this.Check.Properties.Caption = "";
            this.Check.Size = new System.Drawing.Size(20, 19);
            this.Check.TabIndex = 1;
            this.Check.CheckedChanged += new System.EventHandler(this.Check_CheckedChanged);
            // 
            // lblIP
            // 
            this.lblIP.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblIP.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblIP.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblIP.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblIP.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblIP.Location = new System.Drawing.Point(142, 12);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(106, 19);
            this.lblIP.TabIndex = 3;
            this.lblIP.Text = "IP";
            // 
            // lblName
            // 
            this.lblName.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblName.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblName.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblName.Location = new System.Drawing.Point(54, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(75, 19);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name";
            this.lblName.DoubleClick += new System.EventHandler(this.lblName_DoubleClick); //为了可以编辑屏幕名称
            // 
            // textEditName
            // 
            this.textEditName.Location = new System.Drawing.Point(109, 15);
            this.textEditName.Name = "textEditName";
            this.textEditName.Size = new System.Drawing.Size(78, 20);
            this.textEditName.TabIndex = 5;
            this.textEditName.Leave += new System.EventHandler(this.textEditName_Leave);
            // 
            // lblSN
            // 
            this.lblSN.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblSN.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblSN.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.lblSN.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblSN.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblSN.Location = new System.Drawing.Point(149, 14);
            this.lblSN.Name = "lblSN";
            this.lblSN.Size = new System.Drawing.Size(19, 19);
            this.lblSN.TabIndex = 6;
            this.lblSN.Visible = false;
            // 
            // lblResolution
            // 
            this.lblResolution.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblResolution.Appearance.ForeColor = System.Drawing.Color.Black;
            this.lblResolution.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblResolution.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblResolution.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblResolution.Location = new System.Drawing.Point(254, 12);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(89, 19);
            this.lblResolution.TabIndex = 7;
            this.lblResolution.Text = "Resolution";
            // 
            // XUC_Terminal
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(232)))), ((int)(((byte)(232)))), ((int)(((byte)(232)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblResolution);
            this.Controls.Add(this.lblSN);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.Check);
            this.Controls.Add(this.textEditName);
            this.Controls.Add(this.lblName);
            this.Name = "XUC_Terminal";
            this.Size = new System.Drawing.Size(346, 42);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.XUC_Terminal_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.Check.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditName.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region 第一行 控件属性及事件
        private bool _IsCheck;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }
     
        private string _TerminalName;
        /// <summary>
        /// 终端名称
        /// </summary>
        public string TerminalName
        {
            get { return _TerminalName; }
            set { _TerminalName = value; }
        }
        private string _TerminalIP;
        /// <summary>
        /// 终端IP
        /// </summary>        
        public string TerminalIP
        {
            get { return _TerminalIP; }
            set { _TerminalIP = value; }
        }        
        private string _TerminalSN;
        /// <summary>
        /// 终端序列号
        /// </summary>
        public string TerminalSN
        {
            get
            {
                return _TerminalSN;
            }

            set
            {
                _TerminalSN = value;
            }
        }

        private string _TerminalScreen;
        /// <summary>
        /// 终端分辨率
        /// </summary>
        public string TerminalScreen
        {
            get
            {
                return _TerminalScreen;
            }

            set
            {
                _TerminalScreen = value;
            }
        }

        #region 声明一个事件给引用了这个usercontrol的Form使用
        public delegate void CheckChangeHandle(object sender, EventArgs e);

        public event CheckChangeHandle UserControlCheckChanged //声明事件名 UserControlCheckChanged
        {
            add
            {
                this.checkChangedHandler += value;

            }
            remove
            {
                this.checkChangedHandler -= value;
            }
        }
        #endregion


        //提供一个方法给外部调用，用于更新屏幕是否选中
        public void UpdateCheck(bool isCheck, string terminalTag)
        {
            if (this.Tag.ToString() == terminalTag)
                this.Check.Checked = isCheck;
        }
        //提供一个方法给外部调用，用于更新屏幕参数
        public void UpdateTerminalInfo(string tIP, string tSN, string tName, string tScreen)
        {
            if (!this.Tag.ToString().Equals("ColumnHead")) //如果不是第一行标题栏才修改样式
            {
                //设置label字体样式
                 this.lblIP.Font = new System.Drawing.Font(lblIP.Font.FontFamily, 9);
                this.lblIP.ForeColor = Color.Black;
                this.lblName.Font = new System.Drawing.Font(lblName.Font.FontFamily, 9);
                this.lblName.ForeColor = Color.Black;
                this.lblResolution.Font = new System.Drawing.Font(lblName.Font.FontFamily, 9);
                this.lblResolution.ForeColor = Color.Black;
            }
            //更新IP
            if (tIP != null)
            {
                this._TerminalIP = tIP;
                this.lblIP.Text = this._TerminalIP;
            }
            //更新屏幕分辨率参数
            if (tSN != null)
            {
                this._TerminalSN = tSN;
                this._TerminalName = tName;
                this._TerminalScreen = tScreen;
 
                    this.lblName.Text = this._TerminalName;
                    this.lblSN.Text = this._TerminalSN;
                    this.textEditName.Text = this._TerminalName;
                    this.lblResolution.Text = this._TerminalScreen;
            }
        }
        #region CheckBox发生改变
        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            //改变checkbox状态保存，并通知引用此控件的窗体
            _IsCheck = Check.Checked;
            this.checkChangedHandler(this, new EventArgs());
        }
        #endregion

        #region 设置lable参数 和画表格样式
        private void XUC_Terminal_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            
            Graphics g = e.Graphics;
            int width = Properties.Resources.splitVpublish.Width;
            int height = this.Height;
            //画横线
            g.DrawImage(Properties.Resources.USBSplit, 0, 36, this.Width, Properties.Resources.USBSplit.Height);
            //画竖线
            g.DrawImage(Properties.Resources.splitVpublish, this.lblName.Location.X-6, 0, width, height);
            g.DrawImage(Properties.Resources.splitVpublish, this.lblIP.Location.X, 0, width, height);
            g.DrawImage(Properties.Resources.splitVpublish, this.lblResolution.Location.X, 0, width, height);
        }
        #endregion

        #region  双击修改屏幕名称
        private string m_LanguagePrefix = "XUC_Terminal.";

        private void lblName_DoubleClick(object sender, EventArgs e)
        {
            if (!this.Tag.ToString().Equals("ColumnHead")) //如果不是第一行标题栏才修改样式
            {
                this.textEditName.Visible = true;
                this.textEditName.BringToFront();
                this.lblName.Visible = false;
                this.lblName.SendToBack();
            }

        }

        private void textEditName_Leave(object sender, EventArgs e)
        {
            this.lblName.Visible = true;
            this.lblName.BringToFront();
            this.textEditName.Visible = false;
            this.textEditName.SendToBack();
            //数据库更新对应屏幕名称
            try
            {
                using (System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + PackageCore.Utilities.dataBasePath))
                {
                    connection.Open();
                    System.Data.SQLite.SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = "update Terminal set Name=@Name where SN_Machine=@SN";
                    command.Parameters.AddWithValue("@Name", this.textEditName.Text.Trim());
                    command.Parameters.AddWithValue("@SN", this._TerminalSN);
                    command.ExecuteNonQuery();
                }
                this.lblName.Text = this.textEditName.Text.Trim();

            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("column Name is not unique") || ex.Message.Contains("UNIQUE constraint failed: Terminal.Name"))
                {
                       String msg = "Name already exists!";
                        msg = MainForm.GetString(m_LanguagePrefix + "NameExistMsg");                    
                    MessageBoxB messageBoxload = new MessageBoxB(msg, MainForm.GetString("Tips"),MessageBoxType.warning);
                    messageBoxload.ShowDialog();
                }
            }
        

        }
        #endregion
        #endregion

        /// <summary>
        /// 当前用户自定义控件是否被选中的事件
        /// </summary>
        private CheckChangeHandle checkChangedHandler;

        public XUC_Terminal()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.textEditName.Visible = false;
            this.textEditName.SendToBack();
            ApplyLanguage();
        }

public void ApplyLanguage()
{           

        }							

        #endregion
    }
}
