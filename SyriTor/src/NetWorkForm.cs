/*
 * Shows a borderless dialog for editing a NetID: the constructor loads the current value from
 * MainForm, and the OK handler checks that the trimmed text is four characters long and writes it
 * encrypted to Config\Server.txt under MainForm.m_AppPath. After the dialog closes, callers read
 * DialogResult and IsChangeNetID to learn whether the value was saved and whether it differs from
 * MainForm.ADEPNetID. The title panel stands in for the missing frame when dragging, and SetStyle
 * and the Paint handler shape and outline the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using System.Drawing.Text;

namespace SyriTor
{
    public class NetWorkForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblNetID;
        private System.Windows.Forms.TextBox txtNetID;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.PanelControl panelControlTitle;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private DevExpress.XtraEditors.LabelControl labelControlTitle;
        private DevExpress.XtraEditors.PictureEdit peCancel;
        private DevExpress.XtraEditors.PictureEdit peOK;
        private DevExpress.XtraEditors.PictureEdit peTitle;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetWorkForm));
            this.lblNetID = new System.Windows.Forms.Label();
            this.txtNetID = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.peCancel = new DevExpress.XtraEditors.PictureEdit();
            this.peOK = new DevExpress.XtraEditors.PictureEdit();
            this.panelControlTitle = new DevExpress.XtraEditors.PanelControl();
            this.peTitle = new DevExpress.XtraEditors.PictureEdit();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.labelControlTitle = new DevExpress.XtraEditors.LabelControl();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peCancel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTitle)).BeginInit();
            this.panelControlTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peTitle.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNetID
            // 
            this.lblNetID.AutoSize = true;
            this.lblNetID.Location = new System.Drawing.Point(45, 81);
            this.lblNetID.Name = "lblNetID";
            this.lblNetID.Size = new System.Drawing.Size(41, 12);
            this.lblNetID.TabIndex = 0;
            this.lblNetID.Text = "NetID:";
            // 
            // txtNetID
            // 
            this.txtNetID.Location = new System.Drawing.Point(125, 78);
            this.txtNetID.MaxLength = 4;
            this.txtNetID.Name = "txtNetID";
            this.txtNetID.Size = new System.Drawing.Size(137, 21);
            this.txtNetID.TabIndex = 1;
            this.txtNetID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtNetID_KeyPress);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(185, 185, 185);
            this.panel1.Controls.Add(this.peCancel);
            this.panel1.Controls.Add(this.peOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 149);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(313, 42);
            this.panel1.TabIndex = 2;
            // 
            // peCancel
            // 
            this.peCancel.EditValue = global::SyriTor.Properties.Resources.cancel_cn;
            this.peCancel.Location = new System.Drawing.Point(221, 6);
            this.peCancel.Name = "peCancel";
            this.peCancel.Properties.AllowFocused = false;
            this.peCancel.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peCancel.Properties.Appearance.Options.UseBackColor = true;
            this.peCancel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peCancel.Properties.ShowMenu = false;
            this.peCancel.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peCancel.Size = new System.Drawing.Size(80, 30);
            this.peCancel.TabIndex = 29;
            this.peCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.peCancel_MouseClick);
            this.peCancel.MouseEnter += new System.EventHandler(this.peCancel_MouseEnter);
            this.peCancel.MouseLeave += new System.EventHandler(this.peCancel_MouseLeave);
            // 
            // peOK
            // 
            this.peOK.EditValue = global::SyriTor.Properties.Resources.ok_cn;
            this.peOK.Location = new System.Drawing.Point(135, 6);
            this.peOK.Name = "peOK";
            this.peOK.Properties.AllowFocused = false;
            this.peOK.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peOK.Properties.Appearance.Options.UseBackColor = true;
            this.peOK.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peOK.Properties.ShowMenu = false;
            this.peOK.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peOK.Size = new System.Drawing.Size(80, 30);
            this.peOK.TabIndex = 28;
            this.peOK.MouseClick += new System.Windows.Forms.MouseEventHandler(this.peOK_MouseClick);
            this.peOK.MouseEnter += new System.EventHandler(this.peOK_MouseEnter);
            this.peOK.MouseLeave += new System.EventHandler(this.peOK_MouseLeave);
            // 
            // panelControlTitle
            // 
            this.panelControlTitle.Appearance.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.panelControlTitle.Appearance.Options.UseBackColor = true;
            this.panelControlTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlTitle.Controls.Add(this.peTitle);
            this.panelControlTitle.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panelControlTitle.Controls.Add(this.labelControlTitle);
            this.panelControlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControlTitle.Location = new System.Drawing.Point(0, 0);
            this.panelControlTitle.Name = "panelControlTitle";
            this.panelControlTitle.Size = new System.Drawing.Size(313, 36);
            this.panelControlTitle.TabIndex = 12;
            this.panelControlTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelControlTitle_MouseDown);
            // 
            // peTitle
            // 
            this.peTitle.EditValue = global::SyriTor.Properties.Resources.netSetIco;
            this.peTitle.Location = new System.Drawing.Point(3, 3);
            this.peTitle.Name = "peTitle";
            this.peTitle.Properties.AllowFocused = false;
            this.peTitle.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.peTitle.Properties.Appearance.Options.UseBackColor = true;
            this.peTitle.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.peTitle.Properties.ShowMenu = false;
            this.peTitle.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.peTitle.Size = new System.Drawing.Size(32, 30);
            this.peTitle.TabIndex = 3;
            // 
            // xuC_UserTemplate_CloseBtn1
            // 
            this.xuC_UserTemplate_CloseBtn1.Appearance.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.xuC_UserTemplate_CloseBtn1.Appearance.Options.UseBackColor = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new System.Drawing.Point(260, 3);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            this.xuC_UserTemplate_CloseBtn1.Size = new System.Drawing.Size(50, 30);
            this.xuC_UserTemplate_CloseBtn1.TabIndex = 2;
            // 
            // labelControlTitle
            // 
            this.labelControlTitle.Appearance.Font = new System.Drawing.Font("YouYuan", 14F);
            this.labelControlTitle.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControlTitle.Location = new System.Drawing.Point(41, 9);
            this.labelControlTitle.Name = "labelControlTitle";
            this.labelControlTitle.Size = new System.Drawing.Size(160, 19);
            this.labelControlTitle.TabIndex = 1;
            this.labelControlTitle.Text = "NetWork Settings";
            // 
            // NetWorkForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.ClientSize = new System.Drawing.Size(313, 191);
            this.Controls.Add(this.panelControlTitle);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtNetID);
            this.Controls.Add(this.lblNetID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetWorkForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NetWork Settings";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.NetWorkForm_Paint);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.peCancel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTitle)).EndInit();
            this.panelControlTitle.ResumeLayout(false);
            this.panelControlTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.peTitle.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        string m_LanguagePrefix = "NetWorkForm.";

        private string cueMsg = "Length of NetID must be four !";

        /// <summary>
        /// Set only by the OK handler: true when the saved trimmed text differs from
        /// MainForm.ADEPNetID, false when it is equal; it stays false after Cancel.
        /// </summary>
        public bool IsChangeNetID;

        public NetWorkForm()
        {
            InitializeComponent();
            ApplyLanguage();
            // MainForm.GetNetID runs before MainForm.ADEPNetID is copied into the text box; the OK
            // handler later compares against that same field.
            MainForm.GetNetID();
            txtNetID.Text = MainForm.ADEPNetID;

            SetStyle();
        }

        private void SetStyle()
        {
            // The region starts empty and gains only the path's area, so anything outside the path
            // is clipped; the size is read once here, from the designer's 313 by 191.
            Region region = new Region();
            region.MakeEmpty();

            GraphicsPath path1 = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, this.Width, this.Height), 3);
            region.Union(path1);

            this.Region = region;
        }

        private void ApplyLanguage()
        {
            this.Text = MainForm.GetString("NetWorkForm");
            labelControlTitle.Text = MainForm.GetString("NetWorkForm");

            lblNetID.Text = MainForm.GetString(m_LanguagePrefix + lblNetID.Name);
            
            // Only zh-CN and en-US set images here; any other culture keeps the ok_cn and
            // cancel_cn images assigned in InitializeComponent.
            string culture = MainForm.DEFAULT_CULTURE.ToString();
            switch (culture)
            {
                case "zh-CN":
                    peOK.Image = Properties.Resources.ok_cn;
                    peCancel.Image = Properties.Resources.cancel_cn;
                    break;
                case "en-US":
                    peOK.Image = Properties.Resources.ok_en;
                    peCancel.Image = Properties.Resources.cancel_en;
                    break;
            }

        }

        /// <summary>
        /// Marks as handled every typed key except codes 48 to 57 and 8; with MaxLength 4, keyboard
        /// input stops at four characters.
        /// </summary>
        private void txtNetID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 数字和回格键
            if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8)
                e.Handled = true;
        }

        private void panelControlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing capture and then sending WM_SYSCOMMAND with SC_MOVE | HTCAPTION hands the
            // drag to Windows' own move loop, so the frameless form moves with the title panel.
            win32.ReleaseCapture();
            win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        private void peOK_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any other length after trimming, e.g. "123" or an empty box, shows the localized
                // prompt and returns with the dialog open and nothing written.
                if (txtNetID.Text.Trim().Length != 4)
                {
                    MessageBoxB msg = new MessageBoxB(MainForm.GetString(m_LanguagePrefix + "cueMsg"), MainForm.GetString("Tips"), MessageBoxButtons.OKCancel);
                    msg.ShowDialog();
                    return;
                }
                // Creates the Config folder on first use, so WriteAllText below does not fail on a
                // missing directory.
                if (!System.IO.Directory.Exists(MainForm.m_AppPath + "\\Config"))
                {
                    System.IO.Directory.CreateDirectory(MainForm.m_AppPath + "\\Config");
                }
                string fileName = MainForm.m_AppPath + "\\Config\\Server.txt";
                // The file is rewritten on every valid OK, even when the value is unchanged; it
                // holds the string returned by MainForm.bl.EncryptString for the trimmed text.
                string content = MainForm.bl.EncryptString(txtNetID.Text.Trim());
                System.IO.File.WriteAllText(fileName, content, Encoding.UTF8);

                if (MainForm.ADEPNetID == txtNetID.Text.Trim())
                {
                    this.IsChangeNetID = false;
                }
                else
                {
                    this.IsChangeNetID = true;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void peCancel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        #region Mouse Leave/Enter Event
        /// <summary>
        /// Each of the four hover handlers uses the _cn image for zh-CN and the _en image for any
        /// other culture.
        /// </summary>
        private void peOK_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string culture = MainForm.DEFAULT_CULTURE.ToString();
            if (culture.Equals("zh-CN"))
            {
                pe.Image = Properties.Resources.okHightLight_cn;
            }
            else
            {
                pe.Image = Properties.Resources.okHightLight_en;
            }
        }

        private void peOK_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string culture = MainForm.DEFAULT_CULTURE.ToString();
            if (culture.Equals("zh-CN"))
            {
                pe.Image = Properties.Resources.ok_cn;
            }
            else
            {
                pe.Image = Properties.Resources.ok_en;
            }
        }

        private void peCancel_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string culture = MainForm.DEFAULT_CULTURE.ToString();
            if (culture.Equals("zh-CN"))
            {
                pe.Image = Properties.Resources.cancelHightLight_cn;
            }
            else
            {
                pe.Image = Properties.Resources.cancelHightLight_en;
            }
        }

        private void peCancel_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string culture = MainForm.DEFAULT_CULTURE.ToString();
            if (culture.Equals("zh-CN"))
            {
                pe.Image = Properties.Resources.cancel_cn;
            }
            else
            {
                pe.Image = Properties.Resources.cancel_en;
            }
        }
        #endregion

        private void NetWorkForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Draws a line one pixel below the top, then two outlines from the same path helper:
            // one inset to Width-1 by Height-2 with radius 3, and one shifted to -1,-1, enlarged,
            // with radius 4.
            g.DrawLine(new Pen(Color.LightGray), 0, 1, this.Width, 1);
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, this.Width - 1, this.Height - 2), 3));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(-1, -1, this.Width + 3, this.Height), 4));
        }

    }
}
