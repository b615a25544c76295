using System;
using System.Windows.Forms;

namespace SyriTor
{
    /// <summary>
    /// The (hidden) menu's Queue Image window: a row of XUC_QueueImage slots, each picture
    /// numbered in the order it was added. It opens with one empty slot; a slot that takes its
    /// first picture calls Add, which counts the picture in Utilities.QueueImageCount and puts a
    /// new empty slot after it. A filled slot's delete icon empties it and its play icon shows the
    /// picture.
    /// </summary>
    public class QueueImage : Form
    {
        private System.Windows.Forms.FlowLayoutPanel panelSlots;

        /// <summary>
        /// The open window, which Add extends.
        /// </summary>
        private static QueueImage current;

        public QueueImage()
        {
            InitializeComponent();
            this.Text = MainForm.GetString("XUC_FormTopBorder_ControlPanel.barButtonItemQueueImage");
            current = this;
            Utilities.QueueImageCount = 0;
            AddSlot();
        }

        /// <summary>
        /// Called by a slot when it takes its first picture.
        /// </summary>
        public static void Add()
        {
            Utilities.QueueImageCount++;
            current.AddSlot();
        }

        private void AddSlot()
        {
            XUC_QueueImage slot = new XUC_QueueImage();
            slot.UserControlPeMouseClick += new XUC_QueueImage.peMouseClickHandel(slot_UserControlPeMouseClick);
            panelSlots.Controls.Add(slot);
        }

        private void slot_UserControlPeMouseClick(object sender, EventArgs e)
        {
            XUC_QueueImage slot = sender as XUC_QueueImage;
            if (slot.DelOrPlay == 0)
            {
                slot.DeleteImage();
            }
            else if (slot.DelOrPlay == 1)
            {
                // (1, 0): a picture, on a landscape preview.
                MediaPreview preview = new MediaPreview(slot.ImagePath, 1, 0);
                preview.ShowDialog();
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelSlots = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // panelSlots
            // 
            this.panelSlots.AutoScroll = true;
            this.panelSlots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSlots.Name = "panelSlots";
            this.panelSlots.Padding = new System.Windows.Forms.Padding(10);
            // 
            // QueueImage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(244, 244, 244);
            this.ClientSize = new System.Drawing.Size(640, 380);
            this.Controls.Add(this.panelSlots);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueueImage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
