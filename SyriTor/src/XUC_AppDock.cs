/*
 * Shows a row or column of icon picture boxes on a centered backing panel and magnifies the icons
 * around the pointer. Init lays the icons out once, with an empty slot and padding at each end,
 * and each list entry keeps its control and its original position along the dock's axis. Entering
 * an icon steps a shared scale index from 0 up to its limit with one synchronous repaint per step,
 * and leaving all icons steps it back to 0. Moving over an icon also repaints. The panel's Paint
 * handler draws nothing; it resizes and moves every icon from the pointer position and the current
 * scale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;

namespace SyriTor {
    /// <summary>
    /// The public setters address icons by the order Init created them, and an index outside the
    /// list makes any of them do nothing.
    /// </summary>
    public class XUC_AppDock : DevExpress.XtraEditors.XtraUserControl {
        private delegate void ClickEvent(object sender, EventArgs e);

        /// <summary>
        /// Returns screen coordinates, so each handler converts them with PointToClient and lays
        /// out from the pointer itself rather than from the event arguments.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(out Point pt);

        /// <summary>
        /// Entries are in creation order, so the public index is also the position along the dock;
        /// Paint relies on this order to place each icon after the one before it.
        /// </summary>
        private List<CIconControl> IconControlList = new List<CIconControl>();
        /// <summary>
        /// Holds all icons; its Paint handler, not the control's, does the magnification layout.
        /// </summary>
        private PictureBox botPanel;
        /// <summary>
        /// Gap between the panel edge and the empty slot at each end of the dock; it is also where
        /// the first icon starts when magnified.
        /// </summary>
        private int paddingWidth = 30; // if horizon
        /// <summary>
        /// Side of an icon at rest. The panel's cross size is twice this, so the largest magnified
        /// icon (2 * side) fits inside it.
        /// </summary>
        private int oriSideLength = 48;
        /// <summary>
        /// True while the dock is at rest. Paint only moves icons while this is false, and
        /// MouseEnter only starts growing when it is true and the scale is 0.
        /// </summary>
        private bool isOutOfRange = true;
        private int oriNumber = 7;//icon origin numbers
        /// <summary>
        /// Picks which coordinate oriLeft, pSpecial and the Paint layout use: X for a row, Y for a
        /// column.
        /// </summary>
        private bool isHorizon = true;
        /// <summary>
        /// Animation step from 0 (original size and place) to scaleLimit (full magnification);
        /// every size and offset term in Paint is multiplied by scaleIndex / scaleLimit.
        /// </summary>
        private volatile int scaleIndex = 0;
        /// <summary>
        /// Each animation runs steps 0 through 20 inclusive, which is 21 repaints.
        /// </summary>
        private int scaleLimit = 20;
        /// <summary>
        /// Pointer override used while shrinking. A value of 0 on an axis means no override, so
        /// Paint reads the real pointer.
        /// </summary>
        private Point pSpecial = new Point(0, 0);

        public XUC_AppDock(bool isHorizon, int initIconNumber, int initIconSide) {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            
            // Runs after InitializeComponent, so the panel is first centered in the default 800x55
            // size; UpdatePanelLocation recenters it once the host has sized the dock.
            Init(isHorizon,initIconNumber, initIconSide);
        }

        /// <summary>
        /// Called once from the constructor. It adds a panel and appends icons without clearing
        /// anything that already exists.
        /// </summary>
        private void Init(bool isHorizon, int initIconNumber, int initIconSide) {
            /* Dock init */
            this.isHorizon = isHorizon;
            oriNumber = initIconNumber;
            oriSideLength = initIconSide;

            botPanel = new PictureBox();
            botPanel.BackColor = Color.Transparent;
            botPanel.Paint += new PaintEventHandler(this.botPanel_Paint);

            this.Controls.Add(botPanel);
            if (this.isHorizon) {
                // With 7 icons of 48 and padding 30, the width is 9 * 48 + 60 = 492 and the height
                // 96. The two extra sides are the empty slots into which the end icons grow.
                botPanel.Width = (oriNumber + 2) * oriSideLength + paddingWidth * 2;//前后各补一个宽度
                botPanel.Height = oriSideLength * 2;
            }
            else {
                botPanel.Width = oriSideLength * 2;
                botPanel.Height = (oriNumber + 2) * oriSideLength + paddingWidth * 2;
            }
            // Integer division can give a negative offset: a 492x96 panel in the default 800x55
            // control lands at (154, -20).
            botPanel.Location = new Point((this.Width - botPanel.Width) / 2, (this.Height - botPanel.Height) / 2);

            /* icon init */
            for (int i = 0; i < initIconNumber; i++) {
                PictureBox pb = new PictureBox();
                pb.Size = new Size(oriSideLength, oriSideLength);
                pb.BorderStyle = BorderStyle.None;
                // Tag starts as the index. SetIconImage and SetIconToolTip later overwrite it with
                // strings.
                pb.Tag = i;
                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                // Only the icons get mouse handlers, so a pointer over the panel's padding or
                // empty slots alone raises none of them.
                pb.MouseEnter += new System.EventHandler(pb_MouseEnter);
                pb.MouseLeave += new System.EventHandler(pb_MouseLeave);
                pb.MouseMove += new MouseEventHandler(pb_MouseMove);
                if (this.isHorizon)
                    pb.Location = new Point(paddingWidth + (i + 1) * oriSideLength, oriSideLength / 2);
                else
                    pb.Location = new Point(oriSideLength / 2, paddingWidth + (i + 1) * oriSideLength);
                botPanel.Controls.Add(pb);

                // oriLeft holds the original Left in a row or the original Top in a column; the
                // rest of the code treats it as the position along the axis either way.
                CIconControl temp = new CIconControl();
                temp.con = pb;
                if (this.isHorizon)
                    temp.oriLeft = pb.Left;
                else
                    temp.oriLeft = pb.Top;

                IconControlList.Add(temp);
            }

        }

        /// <summary>
        /// Uses the same formula as Init; nothing in this class calls it on resize, so the host
        /// must call it after changing the dock's size.
        /// </summary>
        public void UpdatePanelLocation() {
            botPanel.Location = new Point((this.Width - botPanel.Width) / 2, (this.Height - botPanel.Height) / 2);
        }

        /// <summary>
        /// Also sets the Tag that the enable overload compares against.
        /// </summary>
        public void SetIconImage(int index, Image img, String tag) {
            if (index >= 0 && index < IconControlList.Count) {
                // Every con is a PictureBox created in Init.
                PictureBox pb = IconControlList[index].con as PictureBox;
                pb.Image = img;
                pb.Tag = tag;
            }
        }

        /// <summary>
        /// Changes Enabled only when the icon's Tag equals tag under object.Equals; any other Tag,
        /// such as tooltip text written later, leaves the icon unchanged.
        /// </summary>
        public void SetIconImage(int index, String tag, bool enable) {
            if (index >= 0 && index < IconControlList.Count) {
                PictureBox pb = IconControlList[index].con as PictureBox;
                if (object.Equals(pb.Tag, tag))
                    pb.Enabled = enable;
            }
        }

        /// <summary>
        /// Writes the same Tag that SetIconImage sets. Whichever runs last decides both the tooltip
        /// text and the key for the enable overload.
        /// </summary>
        public void SetIconToolTip(int index, string toolTip) {
            if (index >= 0 && index < IconControlList.Count) {
                IconControlList[index].con.Tag = toolTip;
            }
        }

        /// <summary>
        /// Each call adds another handler, so calling it twice for one index runs the handler twice
        /// per click.
        /// </summary>
        public void SetIconClickEvent(int index, MouseEventHandler eh) {
            if (index >= 0 && index < IconControlList.Count) {
                PictureBox pb = IconControlList[index].con as PictureBox;
                pb.MouseClick += new MouseEventHandler(eh);
            }

        }

        public void SetIconMouseEnterEvent(int index, EventHandler eh) {
            if (index >= 0 && index < IconControlList.Count) {
                PictureBox pb = IconControlList[index].con as PictureBox;
                pb.MouseEnter += new System.EventHandler(eh);
            }
        }

        /// <summary>
        /// Before any setter runs, this returns the creation index as text, such as "0"; an index
        /// out of range returns an empty string.
        /// </summary>
        public String GetIconToolTip(int index) {
            if (index >= 0 && index < IconControlList.Count) {
                return IconControlList[index].con.Tag.ToString();
            }
            return "";
        }


        /* Dock icon Inside Mouse Event*/
        /* 鼠标进入icon事件 */
        void pb_MouseEnter(object sender, EventArgs e) {
            PictureBox tempPB = sender as PictureBox;

            Point p;
            GetCursorPos(out p);
            Point popo = tempPB.PointToClient(p);

            // Growing starts only from rest. Once isOutOfRange is false, moving onto a
            // neighbouring icon raises MouseEnter again but does nothing.
            if (isOutOfRange && (scaleIndex == 0)) {
                isOutOfRange = false;
                // Refresh repaints the panel at once, so Paint lays out the icons at 0/20, 1/20
                // and so on up to 20/20. Sleep(0) only yields the time slice, so the whole
                // animation runs on the UI thread before the handler returns.
                for (int i = 0; i <= scaleLimit; i++) {
                    this.scaleIndex = i;
                    botPanel.Refresh();//重画底板
                    Thread.Sleep(0);
                }
                scaleIndex = scaleLimit;
                botPanel.Refresh();
            }
        }

        /* 鼠标离开icon事件*/
        void pb_MouseLeave(object sender, EventArgs e) {
            Point p;
            GetCursorPos(out p);
            // Uses panel coordinates, so GetChildAtPoint can tell whether the pointer moved
            // straight onto another icon.
            Point popo0 = botPanel.PointToClient(p);

            // Shrinks only from full scale and only when no icon is under the pointer, including
            // when it is outside the panel. Moving directly onto a neighbour finds that neighbour
            // and keeps the dock expanded.
            if ((botPanel.GetChildAtPoint(popo0) == null) && scaleIndex == scaleLimit) {
                if (isHorizon) {
                    // Past an end of the row, the pointer is treated as one pixel inside the first
                    // or last icon's original span (x = 79 or 413 for the example layout), so
                    // Paint still finds an icon on every shrink step. Otherwise pSpecial stays 0.
                    if (popo0.X < IconControlList[0].oriLeft) {
                        pSpecial.X = IconControlList[0].oriLeft + 1;
                    }
                    else if (popo0.X > IconControlList[IconControlList.Count - 1].oriLeft + oriSideLength) {
                        pSpecial.X = IconControlList[IconControlList.Count - 1].oriLeft + oriSideLength - 1;
                    }
                }
                else {
                    if (popo0.Y < IconControlList[0].oriLeft) {
                        pSpecial.Y = IconControlList[0].oriLeft + 1;
                    }
                    else if (popo0.Y > IconControlList[IconControlList.Count - 1].oriLeft + oriSideLength) {
                        pSpecial.Y = IconControlList[IconControlList.Count - 1].oriLeft + oriSideLength - 1;
                    }
                }

                // The pass at step 0 multiplies every term by zero, which puts each icon back at
                // its oriLeft and original size. isOutOfRange is set only after that pass, so
                // Paint still runs for it.
                for (int i = scaleLimit; i >= 0; i--) {
                    scaleIndex = i;
                    botPanel.Refresh();
                    Thread.Sleep(0);
                }
                isOutOfRange = true;

                // Clears the overrides so the next expansion follows the real pointer.
                pSpecial.X = pSpecial.Y = 0;
            }
        }

        /*鼠标移动内部icon事件 */
        void pb_MouseMove(object sender, MouseEventArgs e) {
            // Paint re-lays the icons for the new pointer position at the current scale.
            botPanel.Refresh();
        }

        /* 伸缩底盘子图标后的效果绘制事件*/
        private void botPanel_Paint(object sender, PaintEventArgs e) {
            // At rest Paint touches nothing, so the layout from Init (or from the last step-0
            // pass) stays.
            if (!isOutOfRange) {
                Point p;
                GetCursorPos(out p);
                Point popo2 = botPanel.PointToClient(p);

                // Finds the icon i whose original span holds the pointer, places every icon
                // relative to it, then breaks. If no span holds the pointer, nothing moves on this
                // pass.
                for (int i = 0; i < IconControlList.Count; i++) {
                    if (isHorizon) {
                        //鼠标未移到底板某子图标上时，强制设置x=xlimit,保持最大状态显示
                        if (pSpecial.X != 0)
                            popo2.X = pSpecial.X;
                        //寻找需要放大的图标
                        if (IconControlList[i].oriLeft <= popo2.X && IconControlList[i].oriLeft + oriSideLength > popo2.X) {
                            // d = pointer - oriLeft[i] - side / 2 is the offset from i's original
                            // center, -24 to 23 for side 48. At full scale the extra size is
                            // (2*side - |d|)/2 for i, (side - d)/2 for i-1, (side + d)/2 for i+1,
                            // -d/2 for i-2 only when d < 0, d/2 for i+2 only when d > 0, and none
                            // otherwise. At d = 0 this gives 96, 72, 72, 48, 48.
                            for (int j = 0; j < IconControlList.Count; j++) {
                                if (j == i - 2) {
                                    // preRight is the right edge of icon j-1 as already placed in
                                    // this pass, so icons chain from left to right; the first icon
                                    // has no predecessor and uses paddingWidth.
                                    int preRight = 0;
                                    if ((j - 1) >= 0)
                                        preRight = IconControlList[j - 1].con.Left + IconControlList[j - 1].con.Width;
                                    if (preRight == 0)
                                        preRight = paddingWidth;
                                    // Grows only while the pointer is on the left half of icon i,
                                    // by at most 12 pixels (d = -24, full scale).
                                    if (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2 < 0)
                                        IconControlList[j].con.Size = new Size(oriSideLength + (-(popo2.X - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2), oriSideLength + (-(popo2.X - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2));
                                    else
                                        IconControlList[j].con.Size = new Size(oriSideLength, oriSideLength);

                                    // Left moves from oriLeft at step 0 to preRight at full scale.
                                    // At step 10, an icon at 126 after an edge at 110 goes to 126
                                    // - 16 * 10 / 20 = 118.
                                    IconControlList[j].con.Left = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preRight) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Top = oriSideLength / 2 - (IconControlList[j].con.Height - oriSideLength) / 2;
                                }
                                else if (j == i - 1) {
                                    int preright = 0;
                                    if ((j - 1) >= 0)
                                        preright = IconControlList[j - 1].con.Left + IconControlList[j - 1].con.Width;
                                    // When i-1 is the first icon, a pointer on the left half of i
                                    // pushes its start right by -d/2: at d = -24 it starts at 30 +
                                    // 12 = 42.
                                    if (preright == 0) {
                                        if (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2 < 0)
                                            preright = paddingWidth - ((popo2.X - IconControlList[i].oriLeft - oriSideLength / 2) / 2);
                                        else
                                            preright = paddingWidth;
                                    }
                                    // The integer operations run left to right: at d = 0 and step
                                    // 10, 48 * 10 / 20 / 2 = 12, so the size is 60.
                                    IconControlList[j].con.Size = new Size(oriSideLength + ((oriSideLength - (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2), oriSideLength + ((oriSideLength - (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2));
                                    IconControlList[j].con.Left = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preright) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Top = oriSideLength / 2 - (IconControlList[j].con.Height - oriSideLength) / 2;
                                }
                                else if (j == i) {
                                    int preright = 0;
                                    if ((j - 1) >= 0)
                                        preright = IconControlList[j - 1].con.Left + IconControlList[j - 1].con.Width;
                                    // When i is the first icon, at d = 0 it starts at 30 + 24 =
                                    // 54, so at full scale it spans 54 to 150 and extends into the
                                    // empty slot.
                                    if (preright == 0)
                                        preright = paddingWidth + (oriSideLength - (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) / 2;
                                    // Math.Abs shrinks i evenly on both sides of its center: 96 at
                                    // d = 0 and 84 at d = ±24 at full scale.
                                    IconControlList[j].con.Size = new Size(oriSideLength + ((2 * oriSideLength - Math.Abs(popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2), oriSideLength + ((2 * oriSideLength - Math.Abs(popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2));
                                    IconControlList[j].con.Left = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preright) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Top = oriSideLength / 2 - (IconControlList[j].con.Height - oriSideLength) / 2;
                                }
                                else if (j == i + 1) {
                                    // i+1 and i+2 always have a predecessor, so no paddingWidth
                                    // fallback is needed here.
                                    int preRight = IconControlList[j - 1].con.Left + IconControlList[j - 1].con.Width;

                                    // Mirrors i-1: at d = 23 and full scale, 71 / 2 = 35, so the
                                    // size is 83.
                                    IconControlList[j].con.Size = new Size(oriSideLength + ((oriSideLength + (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2), oriSideLength + ((oriSideLength + (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2));
                                    IconControlList[j].con.Left = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preRight) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Top = oriSideLength / 2 - (IconControlList[j].con.Height - oriSideLength) / 2;
                                }
                                else if (j == i + 2) {
                                    int preRight = IconControlList[j - 1].con.Left + IconControlList[j - 1].con.Width;
                                    // Mirrors i-2, growing only while the pointer is on the right
                                    // half of i.
                                    if (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2 > 0)
                                        IconControlList[j].con.Size = new Size(oriSideLength + (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2, oriSideLength + (popo2.X - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2);
                                    else
                                        IconControlList[j].con.Size = new Size(oriSideLength, oriSideLength);

                                    IconControlList[j].con.Left = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preRight) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Top = oriSideLength / 2 - (IconControlList[j].con.Height - oriSideLength) / 2;
                                }
                                else {
                                    // These icons keep size 48 but still chain after their
                                    // predecessor. At full scale with i = 6 and d = 0, icon 0
                                    // moves from 78 to 30, icons up to 4 follow edge to edge, and
                                    // icons 5 and 6 end at 438.
                                    int preRight = 0;
                                    if ((j - 1) >= 0)
                                        preRight = IconControlList[j - 1].con.Left + IconControlList[j - 1].con.Width;
                                    if (preRight == 0)
                                        preRight = paddingWidth;
                                    IconControlList[j].con.Size = new Size(oriSideLength, oriSideLength);
                                    IconControlList[j].con.Left = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preRight) * scaleIndex / scaleLimit);

                                    IconControlList[j].con.Top = oriSideLength / 2 - (IconControlList[j].con.Height - oriSideLength) / 2;
                                }
                            }
                            break;
                        }
                    }
                    else {
                        // This branch repeats the row layout with Y, Top and preBottom; the
                        // MouseLeave clamp on this axis is also one pixel inside the end icons.
                        if (pSpecial.Y != 0)
                            popo2.Y = pSpecial.Y;

                        // The lower bound here is strict, so a pointer exactly on an icon's
                        // original Top matches no icon.
                        if (IconControlList[i].oriLeft < popo2.Y && IconControlList[i].oriLeft + oriSideLength > popo2.Y) {
                            for (int j = 0; j < IconControlList.Count; j++) {
                                if (j == i - 2) {
                                    int preBottom = 0;
                                    if ((j - 1) >= 0)
                                        preBottom = IconControlList[j - 1].con.Top + IconControlList[j - 1].con.Height;
                                    if (preBottom == 0)
                                        preBottom = paddingWidth;
                                    // Top moves from oriLeft toward the bottom of the previous
                                    // icon, as Left does in a row.
                                    IconControlList[j].con.Top = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preBottom) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Left = oriSideLength / 2 - (IconControlList[j].con.Width - oriSideLength) / 2;
                                    if (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2 < 0)
                                        IconControlList[j].con.Size = new Size(oriSideLength + (-(popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2), oriSideLength + (-(popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2));
                                    else
                                        IconControlList[j].con.Size = new Size(oriSideLength, oriSideLength);
                                }
                                else if (j == i - 1) {
                                    int preBottom = 0;
                                    if ((j - 1) >= 0)
                                        preBottom = IconControlList[j - 1].con.Top + IconControlList[j - 1].con.Height;
                                    if (preBottom == 0) {
                                        if (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2 < 0)
                                            preBottom = paddingWidth - ((popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2) / 2);
                                        else
                                            preBottom = paddingWidth;
                                    }
                                    IconControlList[j].con.Top = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preBottom) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Left = oriSideLength / 2 - (IconControlList[j].con.Width - oriSideLength) / 2;
                                    IconControlList[j].con.Size = new Size(oriSideLength + ((oriSideLength - (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2), oriSideLength + ((oriSideLength - (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2));
                                }
                                else if (j == i) {
                                    int preBottom = 0;
                                    if ((j - 1) >= 0)
                                        preBottom = IconControlList[j - 1].con.Top + IconControlList[j - 1].con.Height;
                                    if (preBottom == 0)
                                        preBottom = paddingWidth + (oriSideLength - (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) / 2;
                                    IconControlList[j].con.Top = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preBottom) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Left = oriSideLength / 2 - (IconControlList[j].con.Width - oriSideLength) / 2;
                                    IconControlList[j].con.Size = new Size(oriSideLength + ((2 * oriSideLength - Math.Abs(popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2), oriSideLength + ((2 * oriSideLength - Math.Abs(popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2));
                                }
                                else if (j == i + 1) {
                                    int preBottom = IconControlList[j - 1].con.Top + IconControlList[j - 1].con.Height;

                                    IconControlList[j].con.Top = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preBottom) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Left = oriSideLength / 2 - (IconControlList[j].con.Width - oriSideLength) / 2;
                                    IconControlList[j].con.Size = new Size(oriSideLength + ((oriSideLength + (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2), oriSideLength + ((oriSideLength + (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2)) * scaleIndex / scaleLimit / 2));
                                }
                                else if (j == i + 2) {
                                    int preBottom = IconControlList[j - 1].con.Top + IconControlList[j - 1].con.Height;
                                    IconControlList[j].con.Top = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preBottom) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Left = oriSideLength / 2 - (IconControlList[j].con.Width - oriSideLength) / 2;
                                    if (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2 > 0)
                                        IconControlList[j].con.Size = new Size(oriSideLength + (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2, oriSideLength + (popo2.Y - IconControlList[i].oriLeft - oriSideLength / 2) * scaleIndex / scaleLimit / 2);
                                    else
                                        IconControlList[j].con.Size = new Size(oriSideLength, oriSideLength);
                                }
                                else {
                                    int preBottom = 0;
                                    if ((j - 1) >= 0)
                                        preBottom = IconControlList[j - 1].con.Top + IconControlList[j - 1].con.Height;
                                    if (preBottom == 0)
                                        preBottom = paddingWidth;
                                    IconControlList[j].con.Top = IconControlList[j].oriLeft - ((IconControlList[j].oriLeft - preBottom) * scaleIndex / scaleLimit);
                                    IconControlList[j].con.Left = oriSideLength / 2 - (IconControlList[j].con.Width - oriSideLength) / 2;
                                    IconControlList[j].con.Size = new Size(oriSideLength, oriSideLength);
                                }
                            }
                            // Only the first matching icon drives the layout.
                            break;
                        }
                    }
                }
            }
        }



        #region Component Designer generated code
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            // base.Dispose runs in both cases and, as a Control, also disposes the child controls,
            // which include the panel and its icons.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // XUC_AppDock
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "XUC_AppDock";
            this.Size = new System.Drawing.Size(800, 55);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion


    }
}
