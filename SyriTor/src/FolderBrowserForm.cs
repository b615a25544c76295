/*
 * Shows a borderless dialog for browsing folders and choosing a program name and folder, in either
 * a save mode (form type 0) or an open mode (form type 1). Folder listings live in one DataTable
 * bound to the grid. The constructor, the dropdown handler, the grid double-click handler and
 * InitData each clear and refill that table, while the dropdown holds "MyComputer" followed by the
 * current folder's ancestor chain. Navigation goes through the dropdown, grid double-clicks and
 * the back picture, which moves up one level or, at a root, shows the drive list. OK joins the
 * path box and name box into ProgramPath, stores the folder as the last directory, and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using SyriTor;

namespace SyriTor
{
    public partial class FolderBrowserForm : Form
    {

        #region Step 1.1. Variables

        /// fields
        private DataSet folderDS = null;
        /// <summary>
        /// The single "Folder" table in folderDS that the grid shows. Its columns are Name,
        /// FullName, Type and ModifiedTime, all added without a type. Every listing clears and
        /// reuses this table rather than replacing it.
        /// </summary>
        private DataTable folderTable = null;

        /// <summary>
        /// 0 gives the save title, and any other value gives the open title. Only the value 1 lets
        /// grid clicks and double-clicks copy a row's name into the program name box.
        /// </summary>
        private int m_FormType = 0;
        private int m_FileType = 0;

        private string m_ProgramPath = "";

        /// <summary>
        /// The picture currently under the mouse. pictureEditBack_Paint draws its gray highlight
        /// only for this editor, and the hover and leave handlers set and clear it.
        /// </summary>
        public PictureEdit peHover = null;
        #endregion

        #region parameter

        /// <summary>
        /// Full path of the chosen program, built in peOK_MouseClick as path box + "\" + name box.
        /// </summary>
        public string ProgramPath
        {
            get { return m_ProgramPath; }
            set { m_ProgramPath = value; }
        }
        #endregion

        /// <summary>
        /// Prefix for every lookup key in MainForm.GetString, e.g. "FolderBrowserForm.FolderName".
        /// </summary>
        private string m_LanguagePrefix = "FolderBrowserForm.";

        #region Constructor/Destructor
        public FolderBrowserForm(int formType, int fileType)
        {
            // InitializeComponent must run first, because InitGridViewData and ApplyLanguage use
            // the designer's controls and grid columns.
            InitializeComponent();

            InitGridViewData();

            // These are set only after InitGridViewData, which does not read them. ApplyLanguage
            // comes afterwards because it picks the title from m_FormType.
            m_FormType = formType;
            m_FileType = fileType;

            ApplyLanguage();
            SetStyle();
        }

        /// <summary>
        /// Clips the window to a rectangle with rounded bottom corners of radius 3, using the size
        /// the form has at construction.
        /// </summary>
        private void SetStyle()
        {
            Region r = new Region();
            r.MakeEmpty();
            GraphicsPath gp = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, this.Width, this.Height), 3);
            r.Union(gp);
            this.Region = r;
        }



        /// <summary>
        /// Builds and binds the table, then shows the subfolders of the last saved folder. If that
        /// folder no longer exists, it shows the user's Personal folder instead.
        /// </summary>
        private void InitGridViewData()
        {
            folderDS = new DataSet();
            folderTable = new DataTable("Folder");
            folderTable.Columns.Add("Name");
            folderTable.Columns.Add("FullName");
            folderTable.Columns.Add("Type");
            folderTable.Columns.Add("ModifiedTime");

            folderDS.Tables.Add(folderTable);

            this.gridControlFolder.DataSource = folderDS;
            this.gridControlFolder.DataMember = "Folder";

            // The same key is written back by peOK_MouseClick, so the dialog reopens where the
            // last OK left it.
            string dirPath = MainForm.GetLastDirectory("SyriTor.LastSaveProFolder");
            if (!Directory.Exists(dirPath))
            {
                dirPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);                
            }

            DirectoryInfo pdi = new DirectoryInfo(dirPath);
            this.textEditProgramPath.Text = dirPath;
            this.comboBoxEditSearch.Text = dirPath;

            DirectoryInfo[] pdis = null;
            // Any failure to list, such as a denied folder, is swallowed and leaves pdis null. The
            // grid then simply stays empty.
            try
            {
                pdis = pdi.GetDirectories();
            }
            catch (Exception e)
            {
            }
            if (pdis != null && pdis.Length > 0)
            {
                folderTable.Rows.Clear();
                this.gridViewFolder.BeginUpdate();
                foreach (DirectoryInfo dir in pdis)
                {
                    DataRow dr = folderTable.NewRow();
                    dr["Name"] = dir.Name;
                    dr["FullName"] = dir.FullName;

                    dr["Type"] = MainForm.GetString(m_LanguagePrefix + "FolderName");

                    // The listing time, not the folder's own modification time.
                    dr["ModifiedTime"] = DateTime.Now.ToString();

                    folderTable.Rows.Add(dr);
                }
                this.gridViewFolder.EndUpdate();
            }

            // Collects the folder and every ancestor up to the root. For C:\Work\Proj this gives
            // C:\Work\Proj, C:\Work, C:\. Sorting puts a prefix before its longer paths, so the
            // dropdown reads MyComputer, C:\, C:\Work, C:\Work\Proj.
            List<string> folderPath = new List<string>();
            folderPath.Add(pdi.FullName);
            while (pdi.Parent != null)
            {
                folderPath.Add(pdi.Parent.FullName);
                pdi = pdi.Parent;
            }
            this.comboBoxEditSearch.Properties.Items.Clear();
            // The enum name, "MyComputer", is the exact text the handlers compare against to
            // detect the drive view.
            string str = Environment.SpecialFolder.MyComputer.ToString();
            this.comboBoxEditSearch.Properties.Items.Add(str);
            folderPath.Sort();
            foreach (string path in folderPath)
            {
                this.comboBoxEditSearch.Properties.Items.Add(path);
            }
            this.textEditProgramPath.Text = this.comboBoxEditSearch.Text;
        }

        #endregion

        /// <summary>
        /// Captions come from string keys. For the three labels, the key suffix is the control's
        /// Name, e.g. "FolderBrowserForm.labelControlSearch".
        /// </summary>
        private void ApplyLanguage()
        {
            this.gridViewFolder.Columns["Name"].Caption = MainForm.GetString(m_LanguagePrefix + "PathName");
            this.gridViewFolder.Columns["Type"].Caption = MainForm.GetString(m_LanguagePrefix + "PathType");
            this.gridViewFolder.Columns["ModifiedTime"].Caption = MainForm.GetString(m_LanguagePrefix + "ModifiedTime");
            if (m_FormType == 0)
            {
                this.labelControlTitle.Text = MainForm.GetString(m_LanguagePrefix + "TitleSave");
            }
            else
            {
                this.labelControlTitle.Text = MainForm.GetString(m_LanguagePrefix + "TitleOpen");
            }
            
            this.labelControlSearch.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlSearch.Name);
            this.labelControlProgramName.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlProgramName.Name);
            this.labelControlProgramPath.Text = MainForm.GetString(m_LanguagePrefix + this.labelControlProgramPath.Name);

            // Only zh-CN and en-US replace the button images. Any other culture keeps the
            // designer's images.
            switch (MainForm.DEFAULT_CULTURE.ToString())
            {
                case "zh-CN":
                    this.peOK.Image = SyriTor.Properties.Resources.ok_cn;
                    this.peCancel.Image = SyriTor.Properties.Resources.cancel_cn;
                    break;
                case "en-US":
                    this.peOK.Image = SyriTor.Properties.Resources.ok_en;
                    this.peCancel.Image = SyriTor.Properties.Resources.cancel_en;
                    break;
            }
        }

        /// <summary>
        /// The "computer" view lists only fixed drives, with each drive name used as both Name and
        /// FullName. The dropdown is then reduced to the single "MyComputer" entry, which is
        /// selected.
        /// </summary>
        private void InitData()
        {
            this.folderTable.Rows.Clear();

            this.gridViewFolder.BeginUpdate();
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    DataRow dr = folderTable.NewRow();
                    dr["Name"] = drive.Name;
                    dr["FullName"] = drive.Name;
                    dr["Type"] = MainForm.GetString(m_LanguagePrefix + "FolderName");
                    dr["ModifiedTime"] = DateTime.Now.ToString();
                    folderTable.Rows.Add(dr);
                }
            }
            this.gridViewFolder.EndUpdate();

            this.comboBoxEditSearch.Properties.Items.Clear();
            string str = Environment.SpecialFolder.MyComputer.ToString();
            this.comboBoxEditSearch.Properties.Items.Add(str);

            this.comboBoxEditSearch.SelectedIndex = 0;
        }

        /// <summary>
        /// Releases mouse capture and sends the form a system move command, so dragging the title
        /// panel moves the borderless window.
        /// </summary>
        private void panelControlTitle_MouseDown(object sender, MouseEventArgs e)
        {
            win32.ReleaseCapture();
            win32.SendMessage(this.Handle, win32.WM_SYSCOMMAND, win32.SC_MOVE | win32.HTCAPTION, 0);
        }

        /// <summary>
        /// Choosing "MyComputer" shows the drives and empties the path box. Because the path box is
        /// empty, OK then saves no last directory. Choosing any other entry lists that folder.
        /// </summary>
        private void comboBoxEditSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxEditSearch.Text.Equals("MyComputer"))
            {
                InitData();
                this.textEditProgramPath.Text = "";
                return;
            }

            DirectoryInfo pdi = new DirectoryInfo(this.comboBoxEditSearch.Text);
            DirectoryInfo[] pdis = null;
            try
            {
                pdis = pdi.GetDirectories();
            }
            catch (Exception exp)
            {
            }
            if (null != pdis)
            {
                folderTable.Rows.Clear();
                this.gridViewFolder.BeginUpdate();
                foreach (DirectoryInfo dir in pdis)
                {
                    DataRow dr = folderTable.NewRow();
                    dr["Name"] = dir.Name;
                    dr["FullName"] = dir.FullName;
                    dr["Type"] = MainForm.GetString(m_LanguagePrefix + "FolderName");
                    dr["ModifiedTime"] = DateTime.Now.ToString();
                    folderTable.Rows.Add(dr);
                }
                this.gridViewFolder.EndUpdate();
            }
            else
            {
                // A folder that cannot be listed leaves the grid, the dropdown items and the path
                // box as they were.
                return;
            }

            // Rebuilds the dropdown as the chosen folder's ancestor chain. Entries deeper than the
            // chosen folder are dropped from the list.
            List<string> folderPath = new List<string>();
            folderPath.Add(pdi.FullName);
            while (pdi.Parent != null)
            {
                folderPath.Add(pdi.Parent.FullName);
                pdi = pdi.Parent;
            }
            this.comboBoxEditSearch.Properties.Items.Clear();
            string str = Environment.SpecialFolder.MyComputer.ToString();
            this.comboBoxEditSearch.Properties.Items.Add(str);
            folderPath.Sort();
            foreach (string path in folderPath)
            {
                this.comboBoxEditSearch.Properties.Items.Add(path);
            }
            this.textEditProgramPath.Text = this.comboBoxEditSearch.Text;
        }

        /// <summary>
        /// Same navigation as pictureEditBack_MouseClick, without the mouse-button check.
        /// </summary>
        private void simpleButtonBack_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(this.comboBoxEditSearch.Text))
            {
                return;
            }

            DirectoryInfo pdi = new DirectoryInfo(this.comboBoxEditSearch.Text);

            if (null != pdi.Parent)
            {
                this.comboBoxEditSearch.Text = pdi.Parent.FullName;
            }
            else
            {
                InitData();
            }
        }

        /// <summary>
        /// Opens the selected folder in the grid. In open mode it also copies the row's name into
        /// the program name box, even when the folder cannot be listed.
        /// </summary>
        private void gridControlFolder_DoubleClick(object sender, EventArgs e)
        {
            if (this.gridViewFolder.GetSelectedRows().Length <= 0)
            {
                return;
            }

            DataRow dr = gridViewFolder.GetDataRow(gridViewFolder.GetSelectedRows()[0]);
            string name = dr["Name"].ToString();
            if (m_FormType == 1)
            {
                this.textEditProgramName.Text = name;
            }
            string fullname = dr["FullName"].ToString();


            DirectoryInfo pdi = new DirectoryInfo(fullname);
            DirectoryInfo[] pdis = null;
            try
            {
                pdis = pdi.GetDirectories();
            }
            catch (Exception exp)
            {

            }
            // Here an empty folder still clears the grid, as in the dropdown handler. Only a
            // listing failure leaves it unchanged.
            if (null != pdis)
            {

                // When no dropdown item equals the row's Name, the row's full path is appended and
                // shown as the dropdown text.
                if (!this.comboBoxEditSearch.Properties.Items.Contains(name))
                {
                    this.comboBoxEditSearch.Properties.Items.Add(fullname);
                    this.comboBoxEditSearch.Text = fullname;
                }


                folderTable.Rows.Clear();
                this.gridViewFolder.BeginUpdate();
                foreach (DirectoryInfo dir in pdis)
                {
                    DataRow dri = folderTable.NewRow();
                    dri["Name"] = dir.Name;
                    dri["FullName"] = dir.FullName;
                    dri["Type"] = MainForm.GetString(m_LanguagePrefix + "FolderName");
                    dri["ModifiedTime"] = DateTime.Now.ToString();
                    folderTable.Rows.Add(dri);
                }
                this.gridViewFolder.EndUpdate();

            }
        }

        /// <summary>
        /// In open mode, a left click copies the selected folder's name into the name box. Clicks
        /// in the drive view are ignored.
        /// </summary>
        private void gridControlFolder_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (this.comboBoxEditSearch.Text.Equals("MyComputer"))
            {
                return;
            }

            if (m_FormType != 1)//Open
            {
                return;
            }

            if (this.gridViewFolder.GetSelectedRows().Length <= 0)
            {
                return;
            }

            DataRow dr = gridViewFolder.GetDataRow(gridViewFolder.GetSelectedRows()[0]);
            string name = dr["Name"].ToString();
            this.textEditProgramName.Text = name;
        }

        /// <summary>
        /// A blank or whitespace-only name shows a tip and keeps the dialog open.
        /// </summary>
        private void peOK_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (string.IsNullOrEmpty(this.textEditProgramName.Text.Trim()))
            {
                MessageBoxB msgBox = new MessageBoxB(MainForm.GetString("FolderBrowserForm.ProgramNameNotNull"), MainForm.GetString("Tips"), 1);
                msgBox.ShowDialog();
                return;
            }

            // Example: path "D:\Proj" and name "demo" give ProgramPath "D:\Proj\demo", and
            // "D:\Proj" is saved. With path "D:\", the appended separator doubles the slash,
            // giving "D:\\demo", and cutting at the last slash saves "D:\".
            string path = this.textEditProgramPath.Text.Trim() + "\\";
            m_ProgramPath = path + this.textEditProgramName.Text.Trim();
            int index = path.LastIndexOf('\\');
            // The index is 0 only when the path box is empty, leaving just the added slash. That
            // happens after choosing MyComputer, and in that case no last directory is stored.
            if (index > 0)
            {
                path = path.Substring(0, path.LastIndexOf("\\"));
                MainForm.SetLastDirectory("SyriTor.LastSaveProFolder", path);
            }

            // Setting DialogResult before Close lets ShowDialog return OK, after which ProgramPath
            // holds the chosen path.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void peCancel_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Any culture other than zh-CN gets the English highlight image. The same rule applies in
        /// the three other hover handlers.
        /// </summary>
        private void peOK_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string curCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (curCulture.Equals("zh-CN"))
            {
                pe.Image = SyriTor.Properties.Resources.okHightLight_cn;
            }
            else
            {
                pe.Image = SyriTor.Properties.Resources.okHightLight_en;
            }
        }

        private void peOK_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string curCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (curCulture.Equals("zh-CN"))
            {
                pe.Image = SyriTor.Properties.Resources.ok_cn;
            }
            else
            {
                pe.Image = SyriTor.Properties.Resources.ok_en;
            }
        }

        private void peCancel_MouseEnter(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string curCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (curCulture.Equals("zh-CN"))
            {
                pe.Image = SyriTor.Properties.Resources.cancelHightLight_cn;
            }
            else
            {
                pe.Image = SyriTor.Properties.Resources.cancelHightLight_en;
            }
        }

        private void peCancel_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit pe = sender as PictureEdit;
            string curCulture = MainForm.DEFAULT_CULTURE.ToString();
            if (curCulture.Equals("zh-CN"))
            {
                pe.Image = SyriTor.Properties.Resources.cancel_cn;
            }
            else
            {
                pe.Image = SyriTor.Properties.Resources.cancel_en;
            }
        }

        /// <summary>
        /// Draws a light line along the top, then dark and light outlines that follow the rounded
        /// region set by SetStyle.
        /// </summary>
        private void FolderBrowserForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Pen p = new Pen(Color.LightGray);
            g.DrawLine(p, 0, 1, this.Width, 1);
            g.DrawPath(new Pen(Color.DarkGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, this.Width - 1, this.Height - 2), 3));
            g.DrawPath(new Pen(Color.LightGray), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(-1, -1, this.Width + 3, this.Height), 4));
        }

        /// <summary>
        /// Fills a rounded, semi-transparent gray rectangle (alpha 200) under the back picture only
        /// while it is the hovered editor.
        /// </summary>
        private void pictureEditBack_Paint(object sender, PaintEventArgs e)
        {
            PictureEdit editor = sender as PictureEdit;
            if (editor == peHover)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                GraphicsPath p = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, editor.Width - 1, editor.Height - 2), 5);
                g.FillPath(new SolidBrush(Color.FromArgb(200, Color.Gray.R, Color.Gray.G, Color.Gray.B)), p);
            }
        }

        /// <summary>
        /// Refreshes the previously hovered editor so its highlight is erased, then refreshes the
        /// new one so its highlight is drawn.
        /// </summary>
        private void pictureEditBack_MouseHover(object sender, EventArgs e)
        {
            PictureEdit editor = sender as PictureEdit;
            PictureEdit hEditor = this.peHover;
            this.peHover = editor;
            if (hEditor != null)
            {
                hEditor.Refresh();
            }
            editor.Refresh();
        }

        private void pictureEditBack_MouseLeave(object sender, EventArgs e)
        {
            PictureEdit hEditor = this.peHover;
            this.peHover = null;
            if (hEditor != null)
            {
                hEditor.Refresh();
            }
        }

        private void pictureEditBack_MouseClick(object sender, MouseEventArgs e)
        {


            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Text that is not an existing folder, such as "MyComputer" in the drive view, makes
            // the back picture do nothing.
            if (!Directory.Exists(this.comboBoxEditSearch.Text))
            {
                return;
            }

            DirectoryInfo pdi = new DirectoryInfo(this.comboBoxEditSearch.Text);

            // Sets the dropdown text to the parent folder. A root folder such as C:\ has no
            // parent, so InitData shows the drive list instead.
            if (null != pdi.Parent)
            {
                this.comboBoxEditSearch.Text = pdi.Parent.FullName;
            }
            else
            {
                InitData();
            }

        }
    }
}
