/*
 * Shows a line of text scrolling inside a borderless form whose background color is also its
 * transparency key, so only the drawn glyphs are visible. The two labels are hidden and serve only
 * as holders for position, font and color. Instantce1 builds or reuses one form kept in a static
 * field, splits the text into 200-character chunks and loads the first two chunks into the labels.
 * The timer then moves the labels, and OnPaint draws their text where they sit. In the leftward
 * mode, a label that has slid past the left edge is moved behind the other one and given the next
 * chunk, wrapping to the start after the last chunk. The chunk index, the full text, the end flag
 * and the measuring Graphics are static fields shared by the factory and the tick handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// 滚动字幕
    /// </summary>
    public class ScrollTitle : Form
    {
        #region 组件
        /// <summary>
        /// Owns timer1, because the timer is created with this container, so disposing it also
        /// stops the scrolling timer.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region 重载
        /// <summary>
        /// Standard designer disposal: components is only disposed on an explicit Dispose, not from
        /// the finalizer path.
        /// </summary>
        protected override void Dispose(System.Boolean isDisposing)
        {
            if (isDisposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(isDisposing);
        }
        #endregion

        #region 窗体 初始化

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScrollTitle));
            label1 = new System.Windows.Forms.Label();
            timer1 = new System.Windows.Forms.Timer(components);
            label2 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // label1
            // 
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(208, 17);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 12);
            label1.TabIndex = 0;
            label1.Text = "label1";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label1.Visible = false;
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Tick += new System.EventHandler(timer1_Tick);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(69, 13);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(41, 12);
            label2.TabIndex = 1;
            label2.Text = "label2";
            label2.Visible = false;
            // 
            // ScrollTitle
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(292, 38);
            Controls.Add(label2);
            Controls.Add(label1);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "ScrollTitle";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "ScrollTitle";
            TransparencyKey = System.Drawing.SystemColors.Control;
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        #endregion

        /// <summary>
        /// 显示内容的Label
        /// </summary>
        Label label1;
        /// <summary>
        /// 一个计时器 用来滚动字幕
        /// </summary>
        System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Holds the chunk that follows label1's chunk; the two labels swap roles each time one of
        /// them is recycled.
        /// </summary>
        Label label2;

        /// <summary>
        /// 实际内容标示
        /// </summary>
        static int lableIndex = 0;

        /// <summary>
        /// 保存所有实际内容
        /// </summary>
        static string allText = "";
        /// <summary>
        /// True when the chunk just assigned to a label is the last one. The next label placed
        /// behind it then gets an extra gap one form width wide, and the flag is cleared as soon as
        /// that gap is applied.
        /// </summary>
        static bool hasTillEnd = false;

        /// <summary>
        /// 默认字幕动画方式为左移
        /// </summary>
        string m_Direction = "1";

        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public ScrollTitle(int speed, string direction)
        {
            InitializeComponent();
            // Double buffering cuts flicker, because the whole form is repainted on every timer
            // tick.
            base.SetStyle(ControlStyles.AllPaintingInWmPaint |
              ControlStyles.DoubleBuffer |
              ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();

            m_Direction = direction;
            // Maps the speed level to the tick interval, with each tick moving the text 3 pixels.
            // For example, level 3 gives 3 px every 80 ms, about 37 px/s. Any unlisted value falls
            // back to 40 ms, which sits between levels 3 and 4.
            switch (speed)
            {
                case 1:
                    timer1.Interval = 200;
                    break;
                case 2:
                    timer1.Interval = 150;
                    break;
                case 3:
                    timer1.Interval = 80;
                    break;
                case 4:
                    timer1.Interval = 20;
                    break;
                default:
                    timer1.Interval = 40;
                    break;
            }

        }
        #endregion

        #region 初始化

        /// <summary>
        /// Factory state shared with timer1_Tick: startPosition sets the recycle threshold, and
        /// g1/g2 with s1/s2 are reused to measure new chunks.
        /// </summary>
        private static ScrollTitle instance1 = null;
        private static int startPosition;
        private static Graphics g1;
        private static SizeF s1;
        private static Graphics g2;
        private static SizeF s2;

        /// <summary>
        /// Places the form at point + thisPoint with the given size and restarts the text from its
        /// first chunk. It creates the form if there is none, reuses it if it is still alive, and
        /// recreates it if it was disposed. scrollStr must not be null, because its Length is read.
        /// </summary>
        public static ScrollTitle Instantce1(Point point, Font font, Color forecolor, string scrollStr, int speed, string direction, Point thisPoint, int width, int height)
        {
            if (instance1 == null)
            {
                #region
                lableIndex = 0;
                instance1 = new ScrollTitle(speed, direction);
                instance1.Location = new System.Drawing.Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
                instance1.Width = width;
                instance1.Height = height;
                #endregion
                #region
                instance1.label1.Top = instance1.label2.Top = 0;
                // Right minus the form's own X offset equals the form width, so label1 starts just
                // beyond the right edge. For width 292, label1.Left is 292.
                instance1.label1.Left = instance1.Right - thisPoint.X - point.X;
                instance1.label1.Font = instance1.label2.Font = font;
                instance1.label1.ForeColor = instance1.label2.ForeColor = forecolor;
                allText = scrollStr;
                if (scrollStr.Length >= 200)
                {
                    instance1.label1.Text = allText.Substring(0, 200);
                }
                else
                {
                    instance1.label1.Text = allText;
                    // Setting -1 makes the increment below land on 0, so label2 receives the whole
                    // text again instead of a second chunk.
                    lableIndex = -1;

                    hasTillEnd = true;
                }

                g1 = instance1.label1.CreateGraphics();
                s1 = new SizeF();
                s1 = g1.MeasureString(instance1.label1.Text, instance1.label1.Font);
                instance1.label1.Width = (int)s1.Width + 20; //增加20的宽度 方便label1移出窗体 再出现
                instance1.label1.Height = (int)s1.Height;

                if (hasTillEnd)
                {
                    // With a single short text, both labels hold the same text. This gap keeps the
                    // repeat one form width behind the first copy.
                    instance1.label2.Left = instance1.label1.Right + instance1.Width; //label2移到窗体以外
                    hasTillEnd = false;
                }
                else
                {
                    instance1.label2.Left = instance1.label1.Right;
                }

                lableIndex++;
                // For 450 characters, Substring(200) has 250 characters, so label2 gets characters
                // 200–399 and lableIndex stays 1. For exactly 200 characters, label2 gets an empty
                // string and the end is flagged.
                if (scrollStr.Substring(200 * lableIndex).Length < 200)
                {
                    instance1.label2.Text = allText.Substring(200 * lableIndex);
                    lableIndex = -1;

                    hasTillEnd = true;
                }
                else
                {
                    instance1.label2.Text = allText.Substring(200 * lableIndex, 200);
                }

                // label2 is measured through label1's Graphics, and this Graphics is kept in g2
                // for later measurements in the tick handler.
                g2 = instance1.label1.CreateGraphics();
                s2 = new SizeF();
                s2 = g2.MeasureString(instance1.label2.Text, instance1.label2.Font);
                instance1.label2.Width = (int)s2.Width + 20;
                instance1.label2.Height = (int)s2.Height;
                #endregion


            }
            else if (!instance1.IsDisposed)
            {
                #region
                // Reuses the live form: only layout, text and font are reset, while the speed and
                // direction from its first creation remain.
                lableIndex = 0;
                instance1.Location = new System.Drawing.Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
                instance1.Width = width;
                instance1.Height = height;
                #endregion
                #region
                instance1.label1.Top = instance1.label2.Top = 0;
                instance1.label1.Left = instance1.Right - thisPoint.X - point.X;
                instance1.label1.Font = instance1.label2.Font = font;
                instance1.label1.ForeColor = instance1.label2.ForeColor = forecolor;
                allText = scrollStr;
                if (scrollStr.Length >= 200)
                {
                    instance1.label1.Text = allText.Substring(0, 200);
                }
                else
                {
                    instance1.label1.Text = allText;
                    lableIndex = -1;
                }

                g1 = instance1.label1.CreateGraphics();
                s1 = new SizeF();
                s1 = g1.MeasureString(instance1.label1.Text, instance1.label1.Font);
                instance1.label1.Width = (int)s1.Width + 20; //增加20的宽度 方便label1移出窗体 再出现
                instance1.label1.Height = (int)s1.Height;

                if (hasTillEnd)
                {
                    instance1.label2.Left = instance1.label1.Right + instance1.Width; //label2移到窗体以外
                    hasTillEnd = false;
                }
                else
                {
                    instance1.label2.Left = instance1.label1.Right;
                }

                lableIndex++;
                if (scrollStr.Substring(200 * lableIndex).Length < 200)
                {
                    instance1.label2.Text = allText.Substring(200 * lableIndex);
                    lableIndex = -1;

                    hasTillEnd = true;
                }
                else
                {
                    instance1.label2.Text = allText.Substring(200 * lableIndex, 200);
                }

                g2 = instance1.label1.CreateGraphics();
                s2 = new SizeF();
                s2 = g2.MeasureString(instance1.label2.Text, instance1.label2.Font);
                instance1.label2.Width = (int)s2.Width + 20;
                instance1.label2.Height = (int)s2.Height;
                #endregion


            }
            else
            {
                #region
                // The old form was disposed, so a new one is created with the given speed and
                // direction.
                lableIndex = 0;
                instance1 = new ScrollTitle(speed, direction);
                instance1.Location = new System.Drawing.Point(point.X + thisPoint.X, point.Y + thisPoint.Y);
                instance1.Width = width;
                instance1.Height = height;
                #endregion
                #region
                instance1.label1.Top = instance1.label2.Top = 0;
                instance1.label1.Left = instance1.Right - thisPoint.X - point.X;
                instance1.label1.Font = instance1.label2.Font = font;
                instance1.label1.ForeColor = instance1.label2.ForeColor = forecolor;
                allText = scrollStr;
                if (scrollStr.Length >= 200)
                {
                    instance1.label1.Text = allText.Substring(0, 200);
                }
                else
                {
                    instance1.label1.Text = allText;
                    lableIndex = -1;
                }

                g1 = instance1.label1.CreateGraphics();
                s1 = new SizeF();
                s1 = g1.MeasureString(instance1.label1.Text, instance1.label1.Font);
                instance1.label1.Width = (int)s1.Width + 20; //增加20的宽度 方便label1移出窗体 再出现
                instance1.label1.Height = (int)s1.Height;

                if (hasTillEnd)
                {
                    instance1.label2.Left = instance1.label1.Right + instance1.Width; //label2移到窗体以外
                    hasTillEnd = false;
                }
                else
                {
                    instance1.label2.Left = instance1.label1.Right;
                }

                lableIndex++;
                if (scrollStr.Substring(200 * lableIndex).Length < 200)
                {
                    instance1.label2.Text = allText.Substring(200 * lableIndex);
                    lableIndex = -1;

                    hasTillEnd = true;
                }
                else
                {
                    instance1.label2.Text = allText.Substring(200 * lableIndex, 200);
                }

                g2 = instance1.label1.CreateGraphics();
                s2 = new SizeF();
                s2 = g2.MeasureString(instance1.label2.Text, instance1.label2.Font);
                instance1.label2.Width = (int)s2.Width + 20;
                instance1.label2.Height = (int)s2.Height;
                #endregion


            }

            // Because label1.Left equals the form width here, the tick handler's threshold
            // startPosition - Width works out to 0, the form's left edge.
            startPosition = instance1.label1.Left;
            return instance1;
        }
        #endregion


        #region timer1_Tick 字幕滚动
        /// <summary>
        /// Direction "3" scrolls label1 upward, "1" scrolls both labels left, and any other value
        /// moves nothing but still repaints.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (m_Direction == "3")
            {
                label1.Left = 0;
                label1.Top -= 1;
                // Moving 1 pixel at a time means Bottom reaches exactly 0, and label1 then
                // restarts from the form's bottom edge.
                if (label1.Bottom == 0)
                {
                    label1.Top = Height;
                }
            }
            else if (m_Direction == "1")
            {
                label1.Left = label1.Left - 3;
                label2.Left = label2.Left - 3;

                // A label is recycled once its right edge has passed the left edge. When both
                // labels qualify on the same tick, only label1 is handled.
                if ((label1.Right < (startPosition - instance1.Width)) || (label2.Right < (startPosition - instance1.Width)))
                {
                    lableIndex++;
                    if (label1.Right < (startPosition - instance1.Width))
                    {
                        // hasTillEnd here describes label2, the label that stays in view, so the
                        // gap goes behind label2 when label2 holds the last chunk.
                        if (hasTillEnd)
                        {
                            instance1.label1.Left = instance1.label2.Right + instance1.Width;
                            hasTillEnd = false;
                        }
                        else
                        {
                            instance1.label1.Left = instance1.label2.Right;
                        }

                        // After a last chunk, lableIndex went from -1 to 0, so Substring(0)
                        // restarts the text. For 450 characters, label1 gets characters 400–449
                        // and ends the cycle. label2 then comes back as characters 0–199, one form
                        // width behind.
                        if (allText.Substring(200 * lableIndex).Length < 200)
                        {
                            instance1.label1.Text = allText.Substring(200 * lableIndex);
                            lableIndex = -1;

                            hasTillEnd = true;
                        }
                        else
                        {
                            instance1.label1.Text = allText.Substring(200 * lableIndex, 200);
                        }
                        s1 = g1.MeasureString(instance1.label1.Text, instance1.label1.Font);
                        instance1.label1.Width = (int)s1.Width + 20; //增加20的宽度 方便label1移出窗体 再出现
                        instance1.label1.Height = (int)s1.Height;

                    }
                    else
                    {

                        if (hasTillEnd)
                        {
                            instance1.label2.Left = instance1.label1.Right + instance1.Width; //label2移到窗体以外
                            hasTillEnd = false;
                        }
                        else
                        {
                            label2.Left = instance1.label1.Right;
                        }


                        if (allText.Substring(200 * lableIndex).Length < 200)
                        {
                            instance1.label2.Text = allText.Substring(200 * lableIndex);
                            lableIndex = -1;

                            hasTillEnd = true;
                        }
                        else
                        {

                            instance1.label2.Text = allText.Substring(200 * lableIndex, 200);
                        }

                        s2 = g2.MeasureString(instance1.label2.Text, instance1.label2.Font);
                        instance1.label2.Width = (int)s2.Width + 20;
                        instance1.label2.Height = (int)s2.Height;
                    }
                }
            }

            // The labels are invisible, so the text appears only through this forced immediate
            // repaint.
            this.Refresh();
        }
        #endregion

        #region OnPaint 画文字

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            System.Drawing.Graphics g = e.Graphics;
            // Drawing without anti-aliasing avoids edge pixels blended toward the transparency-key
            // color, which would otherwise show as a colored fringe.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

            // Each label's Location serves as the text origin, so label positions moved outside
            // the client area simply draw nothing visible.
            g.DrawString(this.label1.Text, label1.Font, new System.Drawing.SolidBrush(label1.ForeColor), this.label1.Location);
            g.DrawString(this.label2.Text, label2.Font, new System.Drawing.SolidBrush(label2.ForeColor), this.label2.Location);
        }
        #endregion

    }
}
