using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyritorUpdate
{
    /// <summary>
    /// The updater's message box: the text with OK, plus Cancel unless msgType is 1.
    /// OK closes it with DialogResult.OK; Cancel, Esc or the close box with DialogResult.Cancel.
    /// </summary>
    public class MessageBoxB : Form
    {
        private Label labelMsg = new Label();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        public MessageBoxB(string msg, string title, int msgType)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(295, 140);

            this.labelMsg.Text = msg;
            this.labelMsg.Location = new Point(12, 12);
            this.labelMsg.Size = new Size(271, 80);
            this.buttonOK.Text = "OK";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Size = new Size(80, 28);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Size = new Size(80, 28);
            this.buttonCancel.Location = new Point(203, 100);
            if (msgType == 1)
            {
                this.buttonCancel.Visible = false;
                this.buttonOK.Location = new Point((this.ClientSize.Width - this.buttonOK.Width) / 2, 100);
            }
            else
            {
                this.buttonOK.Location = new Point(113, 100);
            }
            this.Controls.Add(this.labelMsg);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
        }

        public MessageBoxB(string msg, string title, MessageBoxButtons buttons)
            : this(msg, title, buttons == MessageBoxButtons.OK ? 1 : 0)
        {
        }
    }
}
