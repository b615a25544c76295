namespace SyriTor
{
    #region Using
    using DevExpress.XtraEditors;
    using System;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// The terminal filter of the output page: "All", or one of the screens ("W*H") the terminals
    /// in the Terminal table reported. Resolution is the choice; the caller reads it after OK.
    /// </summary>
    public class PublishResolutionSelectForm : XtraForm
    {
        private Panel panel1;
        private LabelControl labelControlResolution;
        private XUC_UserTemplate_CloseBtn xuC_UserTemplate_CloseBtn1;
        private ComboBoxEdit comboBoxEditResolution;
        private Panel panel3;
        private SimpleButton simpleButtonConfirm;
        private SimpleButton simpleButtonCancel;

        public PublishResolutionSelectForm()
        {
            InitializeComponent();
            comboBoxEditResolution.Properties.Items.Add("All");
            using (SQLiteConnection cnn = new SQLiteConnection("Data Source=" + SyriTor.PackageCore.Utilities.dataBasePath))
            {
                cnn.Open();
                SQLiteCommand cmd = cnn.CreateCommand();
                cmd.CommandText = "select distinct Screen from Terminal where Screen is not null and Screen<>'' order by Screen";
                SQLiteDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    comboBoxEditResolution.Properties.Items.Add(reader.GetValue(0).ToString());
                }
                reader.Close();
            }
            Resolution = Utilities.SelectResolution;
            comboBoxEditResolution.SelectedIndex = Math.Max(0, comboBoxEditResolution.Properties.Items.IndexOf(Resolution));
            comboBoxEditResolution.SelectedIndexChanged += (s, e) => { Resolution = comboBoxEditResolution.Text; };

            labelControlResolution.Text = MainForm.GetString("ResolutionSelect.labelControlResolution");
            if (MainForm.DEFAULT_CULTURE.ToString() == "zh-CN")
            {
                simpleButtonConfirm.Image = Properties.Resources.ok_cn;
                simpleButtonCancel.Image = Properties.Resources.cancel_cn;
            }
            else
            {
                simpleButtonConfirm.Image = Properties.Resources.ok_en;
                simpleButtonCancel.Image = Properties.Resources.cancel_en;
            }
        }

        /// <summary>
        /// "All" or "W*H".
        /// </summary>
        public string Resolution;

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelControlResolution = new LabelControl();
            this.xuC_UserTemplate_CloseBtn1 = new XUC_UserTemplate_CloseBtn();
            this.comboBoxEditResolution = new ComboBoxEdit();
            this.panel3 = new Panel();
            this.simpleButtonConfirm = new SimpleButton();
            this.simpleButtonCancel = new SimpleButton();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(40, 40, 40);
            this.panel1.Controls.Add(this.labelControlResolution);
            this.panel1.Controls.Add(this.xuC_UserTemplate_CloseBtn1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Size = new Size(300, 40);
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.labelControlResolution.Appearance.Font = new Font("YouYuan", 14.25F, FontStyle.Bold);
            this.labelControlResolution.Appearance.ForeColor = Color.White;
            this.labelControlResolution.Location = new Point(27, 12);
            this.labelControlResolution.Size = new Size(150, 19);
            this.xuC_UserTemplate_CloseBtn1.Location = new Point(250, 0);
            // 
            // comboBoxEditResolution
            // 
            this.comboBoxEditResolution.Location = new Point(60, 62);
            this.comboBoxEditResolution.Size = new Size(180, 20);
            this.comboBoxEditResolution.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // panel3
            // 
            this.panel3.BackColor = Color.FromArgb(185, 185, 185);
            this.panel3.Controls.Add(this.simpleButtonConfirm);
            this.panel3.Controls.Add(this.simpleButtonCancel);
            this.panel3.Dock = DockStyle.Bottom;
            this.panel3.Size = new Size(300, 41);
            this.simpleButtonConfirm.AllowFocus = false;
            this.simpleButtonConfirm.DialogResult = DialogResult.OK;
            this.simpleButtonConfirm.Location = new Point(96, 6);
            this.simpleButtonConfirm.Size = new Size(80, 30);
            this.simpleButtonCancel.AllowFocus = false;
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Location = new Point(190, 6);
            this.simpleButtonCancel.Size = new Size(80, 30);
            // 
            // PublishResolutionSelectForm
            // 
            this.BackColor = Color.FromArgb(235, 235, 235);
            this.ClientSize = new Size(300, 140);
            this.Controls.Add(this.comboBoxEditResolution);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Drags the borderless window by its top panel, as ResolutionSelect does.
            win32.ReleaseCapture();
            win32.SendMessage(base.Handle, 274, 61458, 0);
        }
    }
}
