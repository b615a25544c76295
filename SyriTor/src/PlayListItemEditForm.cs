using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// Edits one media row of step 2 in place: its file, its play time and its transition. A
    /// video keeps the length ffmpeg reads and the inactive transition, as when it was added; an
    /// image takes the time and transition chosen here. mediaType "vid" (the video area) offers
    /// videos and images, "pic" images only.
    /// </summary>
    public class PlayListItemEditForm : DevExpress.XtraEditors.XtraForm
    {
        private DataRow m_Row;
        private string m_MediaType;
        private MainForm m_MainForm;
        private string m_File;
        private string m_VideoTime;

        private Label lblFile;
        private TextBox textBoxFile;
        private Button buttonBrowse;
        private Label lblTime;
        private NumericUpDown numericTime;
        private Label lblTransfer;
        private ComboBox comboBoxTransfer;
        private PictureBox pictureBoxTransfer;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// view is not used (the callers pass null).
        /// </summary>
        public PlayListItemEditForm(DataTable table, DataRow row, object view, string mediaType, MainForm mainForm)
        {
            InitializeComponent();
            m_Row = row;
            m_MediaType = mediaType;
            m_MainForm = mainForm;
            m_File = row["imageFileFull"].ToString();
            m_VideoTime = row["intervalTime"].ToString();

            this.Text = MainForm.GetString("PlayListItemEditForm.Name") + " " + (table.Rows.IndexOf(row) + 1);
            this.lblFile.Text = MainForm.GetString("PlayListItemEditForm.lblFile");
            this.lblTime.Text = MainForm.GetString("PlayListItemEditForm.lblTime");
            this.lblTransfer.Text = MainForm.GetString("PlayListItemEditForm.lblTransfer");
            this.buttonOK.Text = MainForm.GetString("Template_Select.Confirm");
            this.buttonCancel.Text = MainForm.GetString("Template_Select.Cancel");

            TimeSpan time;
            TimeSpan.TryParse(m_VideoTime, out time);
            this.numericTime.Value = Math.Max(this.numericTime.Minimum, Math.Min(this.numericTime.Maximum, (decimal)time.TotalSeconds));
            this.comboBoxTransfer.SelectedItem = row["transferMode"].ToString();
            ShowFile();
        }

        private static bool IsImage(string file)
        {
            string ext = Path.GetExtension(file).ToLower();
            return ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".png" || ext == ".gif";
        }

        /// <summary>
        /// Time and transition are chosen only for an image.
        /// </summary>
        private void ShowFile()
        {
            this.textBoxFile.Text = m_File;
            this.numericTime.Enabled = this.comboBoxTransfer.Enabled = IsImage(m_File);
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = m_MediaType == "vid"
                ? "All Medias|*.avi;*.wmv;*.mp4;*.mpg;*.mpeg;*.ts;*.tp;*.mov;*.rmvb;*.rm;*.jpg;*.jpeg;*.bmp;*.png"
                : "Image File|*.bmp;*.png;*.jpg;*.jpeg";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_File = openFileDialog.FileName;
                if (!IsImage(m_File))
                {
                    m_VideoTime = m_MainForm.GetVideoLength(m_File);
                    TimeSpan time;
                    TimeSpan.TryParse(m_VideoTime, out time);
                    this.numericTime.Value = Math.Max(this.numericTime.Minimum, Math.Min(this.numericTime.Maximum, (decimal)time.TotalSeconds));
                }
                ShowFile();
            }
        }

        private void comboBoxTransfer_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.pictureBoxTransfer.Image = Properties.Resources.ResourceManager.GetObject("Transfer_Mode_" + this.comboBoxTransfer.Text.PadLeft(2, '0')) as Image;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_Row["imageFileFull"] = m_File;
            m_Row["imageFile"] = Utilities.RemovePath(m_File);
            m_Row["previewImage"] = Utilities.GetPreviewImage(m_File, 48, 48, RotateFlipType.RotateNoneFlipNone);
            if (IsImage(m_File))
            {
                int seconds = (int)this.numericTime.Value;
                m_Row["intervalTime"] = String.Format("{0:d2}:{1:d2}:{2:d2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
                m_Row["transferMode"] = Convert.ToInt32(this.comboBoxTransfer.Text);
                m_Row["transferIcon"] = this.pictureBoxTransfer.Image;
            }
            else
            {
                m_Row["intervalTime"] = m_VideoTime;
                m_Row["transferIcon"] = Properties.Resources.ResourceManager.GetObject("Transfer_Mode_26_Inactive");
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblFile = new Label();
            this.textBoxFile = new TextBox();
            this.buttonBrowse = new Button();
            this.lblTime = new Label();
            this.numericTime = new NumericUpDown();
            this.lblTransfer = new Label();
            this.comboBoxTransfer = new ComboBox();
            this.pictureBoxTransfer = new PictureBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericTime)).BeginInit();
            this.SuspendLayout();

            this.lblFile.Location = new Point(12, 15);
            this.lblFile.Size = new Size(90, 20);
            this.textBoxFile.Location = new Point(105, 12);
            this.textBoxFile.Size = new Size(280, 20);
            this.textBoxFile.ReadOnly = true;
            this.buttonBrowse.Location = new Point(390, 10);
            this.buttonBrowse.Size = new Size(32, 24);
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);

            this.lblTime.Location = new Point(12, 50);
            this.lblTime.Size = new Size(90, 20);
            this.numericTime.Location = new Point(105, 48);
            this.numericTime.Size = new Size(80, 20);
            this.numericTime.Minimum = 1;
            this.numericTime.Maximum = 86399;

            this.lblTransfer.Location = new Point(12, 90);
            this.lblTransfer.Size = new Size(90, 20);
            this.comboBoxTransfer.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTransfer.Location = new Point(105, 87);
            this.comboBoxTransfer.Size = new Size(60, 21);
            for (int i = 1; i <= 27; i++)
            {
                this.comboBoxTransfer.Items.Add(i.ToString());
            }
            this.comboBoxTransfer.SelectedIndexChanged += new EventHandler(this.comboBoxTransfer_SelectedIndexChanged);
            this.pictureBoxTransfer.Location = new Point(175, 75);
            this.pictureBoxTransfer.Size = new Size(67, 45);
            this.pictureBoxTransfer.SizeMode = PictureBoxSizeMode.StretchImage;

            this.buttonOK.Location = new Point(240, 135);
            this.buttonOK.Size = new Size(85, 26);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(335, 135);
            this.buttonCancel.Size = new Size(85, 26);
            this.buttonCancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(434, 175);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.textBoxFile);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.numericTime);
            this.Controls.Add(this.lblTransfer);
            this.Controls.Add(this.comboBoxTransfer);
            this.Controls.Add(this.pictureBoxTransfer);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.numericTime)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
