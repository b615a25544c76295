using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SyriTor {
    public class TransParentRichText : System.Windows.Forms.RichTextBox {
        private System.ComponentModel.IContainer components = null;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        public TransParentRichText() {
            InitializeComponent();
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                // msftedit.dll must be loaded so the RICHEDIT50W window class exists. If loading
                // fails, or on Unix where there is none, the base class is kept and the control is not
                // made transparent.
                if (Environment.OSVersion.Platform != PlatformID.Unix && LoadLibrary("msftedit.dll") != IntPtr.Zero) {
                    // 0x20 is WS_EX_TRANSPARENT.
                    cp.ExStyle |= 0x20;
                    cp.ClassName = "RICHEDIT50W";
                }
                return cp;
            }
        }

    }
}
