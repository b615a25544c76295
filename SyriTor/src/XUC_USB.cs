/*
 * Draws one removable-disk row with a checkbox, a USB icon, a separator line and the drive name,
 * and passes checkbox changes on to subscribers. The owner tells rows apart by Tag and updates
 * them through UpdateUSB. Any change of the checkbox, whether by the user or by UpdateUSB, is
 * copied into IsCheck and raises UserControlCheckChanged.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Res = SyriTor.Properties.Resources;
using System.Drawing.Drawing2D;

namespace SyriTor
{
    /// <summary>
    /// 可移动磁盘选择项
    /// </summary>
    /// 
    public partial class XUC_USB : DevExpress.XtraEditors.XtraUserControl
    {
        #region Delegate
        public delegate void CheckChangeHandle(object sender, EventArgs e);
        #endregion
        #region Fields
        private Boolean _IsCheck = false;
        public String driverName = "";
        /// <summary>
        /// Invoked without a null check, so a subscriber must be attached before the checkbox can
        /// change.
        /// </summary>
        private CheckChangeHandle checkChangeHandler;
        #endregion

        #region Properties
        public Boolean IsCheck
        {

            get
            {
                return _IsCheck; ;
            }
            set { _IsCheck = value; }
        }
        #endregion

        #region CustomMethods
        /// <summary>
        /// 当复选框选中的状态发生改变时出发的事件
        /// </summary>
        public event CheckChangeHandle UserControlCheckChanged
        {
            add
            {
                this.checkChangeHandler += value;
            }

            remove
            {
                this.checkChangeHandler -= value;
            }
        }
        #endregion
        public XUC_USB()
        {
            InitializeComponent();
            // User painting with double buffering lets XUC_USB_Paint draw the whole row without
            // flicker, and ResizeRedraw repaints it on every size change.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
        }

        /// <summary>
        /// A null dName keeps the current drive name, and the new name appears only at the next
        /// repaint. The check state is applied only when indexTag matches this row's Tag, which
        /// must be set, or ToString throws.
        /// </summary>
        public void UpdateUSB(string dName, bool isCheck, string indexTag)
        {
            if (dName != null)
            { driverName = dName; }
            if (this.Tag.ToString() == indexTag)
            {
                Check.Checked = isCheck;
            }
        }

        private void XUC_USB_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawImage(Res.USBIcon, new Point(70, 15));
            graphics.DrawImage(Res.USBSplit, 0, 36, this.Width, Res.USBSplit.Height);
            // The caption is drawn twice, black and then white one pixel up and to the left,
            // giving white text with a dark shadow.
            graphics.DrawString(String.Format(MainForm.GetString("XUC_USB.RemoveableDisks"), String.Format("{0}",driverName)), new Font(MainForm.GetString("Template_Select.Youyuan"), 12F), new SolidBrush(Color.Black), new Point(101, 13));
            graphics.DrawString(String.Format(MainForm.GetString("XUC_USB.RemoveableDisks"), String.Format("{0}",driverName)), new Font(MainForm.GetString("Template_Select.Youyuan"), 12F), new SolidBrush(Color.White), new Point(100, 12));
        }

        /// <summary>
        /// 当选中状态改变时激活
        /// </summary>
        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            // Setting IsCheck directly does not move the checkbox; only this handler keeps the two
            // in step.
            _IsCheck = Check.Checked;
            checkChangeHandler(this, new EventArgs());
        }
    }
}
