/*
 * Keeps two editable lists of name and phone pairs, one for outgoing and one for incoming calls,
 * each held in its own DataTable inside a DataSet and bound to a grid. The add pictures copy the
 * two text boxes into a new row, up to ten rows per list. The delete pictures remove the selected
 * grid rows, and the phone boxes accept only digits and backspace. A left click on the OK picture
 * writes both lists into an XML configuration file under the startup folder, sets the static
 * Utilities.bePhone flag and closes the form with OK. The constructor must create and bind the
 * tables before any add handler runs, because those handlers write straight into dt_out and dt_in.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SyriTor.PackageCore;

namespace SyriTor
{
    public partial class PhoneSettings : DevExpress.XtraEditors.XtraForm
    {
        #region Private Members

        /// <summary>
        /// The add handler writes rows straight into this table, but saving reads them back through
        /// gridViewOut by row handle, so the file follows the grid's display order.
        /// </summary>
        private DataTable dt_out = null;
        private DataSet m_DataSet_out = null;

        private DataTable dt_in = null;
        private DataSet m_DataSet_in = null;

        /// <summary>
        /// Each control's Name is appended to this prefix to form its lookup key for
        /// MainForm.GetString, for example "PhoneSettings.groupBoxOut".
        /// </summary>
        private string m_LanguagePrefix = "PhoneSettings.";

        #endregion

        public PhoneSettings()
        {
            InitializeComponent();

            ////行
            m_DataSet_out = new DataSet();
            // The table name is also the grid's DataMember, so the two strings must stay
            // identical. The grid columns find Name and Phone through their FieldName values.
            dt_out = new DataTable("PhoneOutInfo");
            dt_out.Columns.Clear();
            // Column order matters: saving reads ItemArray[0] as the name and ItemArray[1] as the
            // phone number.
            dt_out.Columns.Add("Name", System.Type.GetType("System.String"));
            dt_out.Columns.Add("Phone", System.Type.GetType("System.String"));
            if (!m_DataSet_out.Tables.Contains(dt_out.TableName))
            {
                m_DataSet_out.Tables.Add(dt_out);
                gridControlOut.DataSource = m_DataSet_out;
                gridControlOut.DataMember = "PhoneOutInfo";
            }

            m_DataSet_in = new DataSet();
            dt_in = new DataTable("PhoneInInfo");
            dt_in.Columns.Clear();
            dt_in.Columns.Add("Name", System.Type.GetType("System.String"));
            dt_in.Columns.Add("Phone", System.Type.GetType("System.String"));
            if (!m_DataSet_in.Tables.Contains(dt_in.TableName))
            {
                m_DataSet_in.Tables.Add(dt_in);
                gridControlIn.DataSource = m_DataSet_in;
                gridControlIn.DataMember = "PhoneInInfo";
            }

            // Runs after InitializeComponent, so the localized text replaces the captions the
            // designer set.
            ApplyLaguage();
        }

        /// <summary>
        /// Renaming a control changes its lookup key, because each key is built from the control's
        /// Name. Only "zh-CN" gets the Chinese button images; "en" and every other culture get the
        /// English ones.
        /// </summary>
        private void ApplyLaguage()
        {
            this.labelControlPhoneSettings.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlPhoneSettings.Name);
           
            this.labelControlNameOut.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlNameOut.Name);
            this.labelControlPhoneOut.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlPhoneOut.Name);
            this.labelControlNameIn.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlNameIn.Name);
            this.labelControlPhoneIn.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlPhoneIn.Name);

            this.groupBoxOut.Text = MainForm.GetString(m_LanguagePrefix + this.groupBoxOut.Name);
            this.groupBoxIn.Text = MainForm.GetString(m_LanguagePrefix + this.groupBoxIn.Name);
            this.gridColumnNameIn.Caption = MainForm.GetString(m_LanguagePrefix + this.gridColumnNameIn.Name);
            this.gridColumnPhoneIn.Caption = MainForm.GetString(m_LanguagePrefix + this.gridColumnPhoneIn.Name);
            this.gridColumnNameOut.Caption = MainForm.GetString(m_LanguagePrefix + this.gridColumnNameOut.Name);
            this.gridColumnPhoneOut.Caption = MainForm.GetString(m_LanguagePrefix + this.gridColumnPhoneOut.Name);

            switch (MainForm.DEFAULT_CULTURE.ToString())
            {
                case "zh-CN":
                    this.pictureEdit1.Image = SyriTor.Properties.Resources.ok_cn;
                    this.pictureEdit2.Image = SyriTor.Properties.Resources.cancel_cn;
                    break;
                case "en":
                    this.pictureEdit1.Image = SyriTor.Properties.Resources.ok_en;
                    this.pictureEdit2.Image = SyriTor.Properties.Resources.cancel_en;
                    break;
                default:
                    this.pictureEdit1.Image = SyriTor.Properties.Resources.ok_en;
                    this.pictureEdit2.Image = SyriTor.Properties.Resources.cancel_en;
                    break;
            }
        }

        /// <summary>
        /// Releasing the capture and sending WM_SYSCOMMAND with SC_MOVE | HTCAPTION lets the user
        /// drag this borderless form by its header panel.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            win32.ReleaseCapture();
            win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        /// <summary>
        /// On hover the picture switches to the highlighted image, and the leave handler restores
        /// the normal one. Both pick the language with the same zh-CN test used in ApplyLaguage.
        /// </summary>
        private void pictureEdit1_MouseEnter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pb = sender as DevExpress.XtraEditors.PictureEdit;

            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                pb.Image = SyriTor.Properties.Resources.okHightLight_cn;
            else
                pb.Image = SyriTor.Properties.Resources.okHightLight_en;
        }

        private void pictureEdit1_MouseLeave(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pb = sender as DevExpress.XtraEditors.PictureEdit;

            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                pb.Image = SyriTor.Properties.Resources.ok_cn;
            else
                pb.Image = SyriTor.Properties.Resources.ok_en;
        }

        private void pictureEdit2_MouseEnter(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pb = sender as DevExpress.XtraEditors.PictureEdit;

            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                pb.Image = SyriTor.Properties.Resources.cancelHightLight_cn;
            else
                pb.Image = SyriTor.Properties.Resources.cancelHightLight_en;
        }

        private void pictureEdit2_MouseLeave(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.PictureEdit pb = sender as DevExpress.XtraEditors.PictureEdit;

            if (MainForm.DEFAULT_CULTURE.ToString().Equals("zh-CN"))
                pb.Image = SyriTor.Properties.Resources.cancel_cn;
            else
                pb.Image = SyriTor.Properties.Resources.cancel_en;
        }

        private void pictureEdit1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The path is fixed under the startup folder, and the buffer directory must
                // already exist for StreamWriter to open the file. The false argument overwrites
                // any earlier file instead of appending to it.
                string path = Application.StartupPath + @"\buffer\clientParameter.cfg";
                // UTF8Encoding(false) writes no byte order mark, and the declaration on the next
                // line names the encoding through Encoding.UTF8.BodyName.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(path, false, new UTF8Encoding(false)))
                {
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"" + Encoding.UTF8.BodyName + "\"?>");
                    sw.WriteLine("<ClientParameterConfig>");
                    sw.WriteLine("<CallIn type=\"{0}\">", "1");
                    // Each incoming entry becomes one config element under CallIn.
                    // SecurityElement.Escape turns quotes, ampersands and angle brackets into
                    // entities so the values cannot break the attribute syntax.
                    for (int i = 0; i < gridViewIn.RowCount; i++)
                    {
                        System.Data.DataRow dr = gridViewIn.GetDataRow(i);
                        sw.WriteLine("<config name=\"{0}\" phoneNumber=\"{1}\" />", System.Security.SecurityElement.Escape(dr.ItemArray[0].ToString()), System.Security.SecurityElement.Escape(dr.ItemArray[1].ToString()));
                    }
                    sw.WriteLine("</CallIn>");

                    sw.WriteLine("<CallOut>");
                    // All outgoing numbers go into a single group with mustCall set to 0, and each
                    // config element is followed by an empty message element.
                    sw.WriteLine("<group mustCall=\"0\">");
                    for (int i = 0; i < gridViewOut.RowCount; i++)
                    {
                        System.Data.DataRow dr = gridViewOut.GetDataRow(i);
                        sw.WriteLine("<config name=\"{0}\" phoneNumber=\"{1}\" />", System.Security.SecurityElement.Escape(dr.ItemArray[0].ToString()), System.Security.SecurityElement.Escape(dr.ItemArray[1].ToString()));
                        sw.WriteLine("<message/>");
                    }
                    sw.WriteLine("</group>");
                    sw.WriteLine("</CallOut>");
                    // The remaining sections are written empty or with fixed values, whatever was
                    // entered on the form.
                    sw.WriteLine("<Stolen>");
                    sw.WriteLine("</Stolen>");
                    sw.WriteLine("<CallForHelp>");
                    sw.WriteLine("</CallForHelp>");
                    sw.WriteLine("<ElevatorFault>");
                    sw.WriteLine("</ElevatorFault>");
                    sw.WriteLine("<DownloadSpeed />");
                    sw.WriteLine("<CycleCount>");
                    sw.WriteLine("</CycleCount>");
                    sw.WriteLine("<UploadTime>00:00</UploadTime>");
                    sw.WriteLine("<ClientPeakLimit>100</ClientPeakLimit>");
                    sw.WriteLine("<BurglarLog>0</BurglarLog>");
                    sw.WriteLine("</ClientParameterConfig>");
                }
                SyriTor.PackageCore.Utilities.bePhone = true;
                // Setting DialogResult closes the form when it is shown modally, so the file and
                // the flag are already in place when the caller resumes.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void pictureEdit2_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// This handler is wired to pictureEditAddOut. The ten-row cap is checked against the
        /// view's RowCount, so an add at ten rows does nothing. An empty name or phone box adds no
        /// row, and the boxes are not cleared after a row is added.
        /// </summary>
        private void pictureEdit3_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.gridViewOut.RowCount == 10)
                {
                    return;
                }
                if (textEditNameOut.Text != "" && textEditPhoneOut.Text != "")
                {
                    DataRow dr = dt_out.NewRow();
                    dr["Name"] = textEditNameOut.Text;
                    dr["Phone"] = textEditPhoneOut.Text;
                    dt_out.Rows.Add(dr);
                    // Refresh repaints the form; the bound grid shows the new row through data
                    // binding.
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Unlike the add handlers, this runs for any mouse button. Deleting through the view acts
        /// on the rows bound from dt_out.
        /// </summary>
        private void pictureEditDeleteOut_MouseClick(object sender, MouseEventArgs e)
        {
            this.gridViewOut.DeleteSelectedRows();
        }

        private void pictureEditAddIn_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (this.gridViewIn.RowCount == 10)
                {
                    return;
                }
                if (textEditNameIn.Text != "" && textEditPhoneIn.Text != "")
                {
                    DataRow dr = dt_in.NewRow();
                    dr["Name"] = textEditNameIn.Text;
                    dr["Phone"] = textEditPhoneIn.Text;
                    dt_in.Rows.Add(dr);
                    Refresh();
                }
            }
        }

        private void pictureEditDeleteIn_MouseClick(object sender, MouseEventArgs e)
        {
            this.gridViewIn.DeleteSelectedRows();
        }

        /// <summary>
        /// Character code 8 is backspace, so digits and backspace get through. Setting Handled to
        /// true swallows every other key, including a minus sign or a space. MaxLength 11 from the
        /// designer caps the length.
        /// </summary>
        private void textEditPhoneOut_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void textEditPhoneIn_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        private void pictureEdit1_EditValueChanged(object sender, EventArgs e)
        {

        }

    }
}
