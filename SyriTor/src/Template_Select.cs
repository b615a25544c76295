using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SyriTor
{
    /// <summary>
    /// The dialog step 1 opens before the designer for a new template: its name, landscape or
    /// portrait, and its resolution. Confirm sets TemplateProperty.TemplateName, Horizon,
    /// Resolution and BeExist; a name that is empty or already taken is refused with a tip and the
    /// dialog stays open.
    /// </summary>
    public class Template_Select : XtraForm
    {
        private string m_LanguagePrefix = "Template_Select.";

        /// <summary>
        /// The landscape resolutions, as ResolutionSelect lists them; portrait swaps each pair.
        /// </summary>
        private static readonly string[] Resolutions = { "1920*1080", "1366*768", "1280*720", "2048*1536", "1024*768" };

        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private LabelControl labelTitle;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private LabelControl labelName;
        private TextEdit textEditName;
        private LabelControl labelScreen;
        private RadioButton radioH;
        private RadioButton radioV;
        private LabelControl labelResolution;
        private ComboBoxEdit comboBoxEditResolution;
        private SimpleButton simpleButtonConfirm;
        private SimpleButton simpleButtonCancel;

        public Template_Select()
        {
            InitializeComponent();
            ApplyLanguage();
            radioH.Checked = TemplateProperty.Horizon;
            radioV.Checked = !TemplateProperty.Horizon;
            FillResolutions();
        }

        private void ApplyLanguage()
        {
            foreach (Control c in new Control[] { labelTitle, labelName, labelScreen, radioH, radioV, labelResolution })
            {
                c.Text = MainForm.GetString(m_LanguagePrefix + c.Name);
            }
            simpleButtonConfirm.Text = MainForm.GetString(m_LanguagePrefix + "Confirm");
            simpleButtonCancel.Text = MainForm.GetString(m_LanguagePrefix + "Cancel");
        }

        private void FillResolutions()
        {
            comboBoxEditResolution.Properties.Items.Clear();
            foreach (string r in Resolutions)
            {
                comboBoxEditResolution.Properties.Items.Add(radioH.Checked ? r : r.Substring(r.IndexOf('*') + 1) + "*" + r.Substring(0, r.IndexOf('*')));
            }
            comboBoxEditResolution.SelectedIndex = 0;
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                FillResolutions();
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            win32.ReleaseCapture();
            win32.SendMessage(base.Handle, 274, 61458, 0);
        }

        private void simpleButtonConfirm_Click(object sender, EventArgs e)
        {
            string name = textEditName.Text.Trim();
            if (name == "" || name.StartsWith(".") || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Contains("\\"))
            {
                Utilities.MessageBoxBShow(MainForm.GetString(m_LanguagePrefix + "NameEmpty"), MainForm.GetString("Tips"), 1);
                return;
            }
            // A deleted template keeps its folder until the next start (MainForm.ResetTemplate),
            // so the folder counts as taken too.
            string templatePath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + (radioH.Checked ? "\\Horizontal\\" : "\\Vertical\\") + name;
            TemplateProperty.BeExist = File.Exists(templatePath + ".Xml") || Directory.Exists(templatePath);
            if (TemplateProperty.BeExist)
            {
                Utilities.MessageBoxBShow(MainForm.GetString(m_LanguagePrefix + "NameExist"), MainForm.GetString("Tips"), 1);
                return;
            }
            TemplateProperty.TemplateName = name;
            TemplateProperty.Horizon = radioH.Checked;
            TemplateProperty.Resolution = comboBoxEditResolution.Text;
            // A new template starts empty, not with the areas of the template edited last.
            XUC_UserTemplate_Test.STRVALUE = null;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelTitle = new LabelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.panel2 = new Panel();
            this.labelName = new LabelControl();
            this.textEditName = new TextEdit();
            this.labelScreen = new LabelControl();
            this.radioH = new RadioButton();
            this.radioV = new RadioButton();
            this.labelResolution = new LabelControl();
            this.comboBoxEditResolution = new ComboBoxEdit();
            this.panel3 = new Panel();
            this.simpleButtonConfirm = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(40, 40, 40);
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(369, 40);
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.labelTitle.Appearance.Font = new Font(MainForm.GetString("Template_Select.Youyuan"), 14.25F, FontStyle.Bold);
            this.labelTitle.Appearance.ForeColor = Color.White;
            this.labelTitle.Location = new Point(27, 12);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.AutoSize = true;
            this.xuC_UserTemplate_CloseBtn1.Location = new Point(301, 2);
            this.xuC_UserTemplate_CloseBtn1.Name = "xuC_UserTemplate_CloseBtn1";
            // 
            // panel2
            // 
            this.panel2.BackColor = Color.FromArgb(235, 235, 235);
            this.panel2.Controls.Add(this.labelName);
            this.panel2.Controls.Add(this.textEditName);
            this.panel2.Controls.Add(this.labelScreen);
            this.panel2.Controls.Add(this.radioH);
            this.panel2.Controls.Add(this.radioV);
            this.panel2.Controls.Add(this.labelResolution);
            this.panel2.Controls.Add(this.comboBoxEditResolution);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Name = "panel2";
            this.labelName.Location = new Point(27, 23);
            this.labelName.Name = "labelName";
            this.labelName.AutoSize = true;
            this.textEditName.Location = new Point(140, 20);
            this.textEditName.Name = "textEditName";
            this.textEditName.Properties.MaxLength = 50;
            this.textEditName.Size = new Size(200, 22);
            this.textEditName.TabIndex = 0;
            this.labelScreen.Location = new Point(27, 63);
            this.labelScreen.Name = "labelScreen";
            this.labelScreen.AutoSize = true;
            this.radioH.Location = new Point(140, 59);
            this.radioH.Name = "radioH";
            this.radioH.Size = new Size(100, 24);
            this.radioH.TabIndex = 1;
            this.radioH.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.radioV.Location = new Point(240, 59);
            this.radioV.Name = "radioV";
            this.radioV.Size = new Size(100, 24);
            this.radioV.TabIndex = 2;
            this.radioV.CheckedChanged += new EventHandler(this.radio_CheckedChanged);
            this.labelResolution.Location = new Point(27, 103);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.AutoSize = true;
            this.comboBoxEditResolution.Location = new Point(140, 100);
            this.comboBoxEditResolution.Name = "comboBoxEditResolution";
            this.comboBoxEditResolution.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditResolution.Size = new Size(200, 22);
            this.comboBoxEditResolution.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(185, 185, 185);
            this.panel3.Controls.Add(this.simpleButtonConfirm);
            this.panel3.Controls.Add(this.simpleButtonCancel);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(369, 41);
            this.simpleButtonConfirm.Location = new Point(165, 6);
            this.simpleButtonConfirm.Name = "simpleButtonConfirm";
            this.simpleButtonConfirm.Size = new Size(80, 30);
            this.simpleButtonConfirm.TabIndex = 4;
            this.simpleButtonConfirm.Click += new EventHandler(this.simpleButtonConfirm_Click);
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new Point(259, 6);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new Size(80, 30);
            this.simpleButtonCancel.TabIndex = 5;
            // 
            // Template_Select
            // 
            this.AcceptButton = this.simpleButtonConfirm;
            this.CancelButton = this.simpleButtonCancel;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(369, 230);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = SyriTor.Properties.Resources.Androidlogo;
            this.Name = "Template_Select";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Template_Select";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
