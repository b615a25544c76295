using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Data.SQLite;

namespace SyriTor
{
	public partial class XUC_UserTemplate_Test : DevExpress.XtraEditors.XtraUserControl
	{
		public static bool bSaved = true;
		public static string[][] STRVALUE = null;

        private enum EnumMousePointPosition
		{
			MouseSizeNone,
			MouseSizeRight,
			MouseSizeLeft,
			MouseSizeBottom,
			MouseSizeTop,
			MouseSizeTopLeft,
			MouseSizeTopRight,
			MouseSizeBottomLeft,
			MouseSizeBottomRight,
			MouseDrag
		}

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Utilities.MessageBoxBShow(MainForm.GetString("XUC_UserTemplate_Test.DeleteBg"), MainForm.GetString("Tips"), System.Windows.Forms.MessageBoxButtons.OK) == Utilities.DialogResultB.OK)
            {
                this.pc_design.BackgroundImage = null;
                pc_design.BackColor = Color.Black;
                this.pc_design.ContextMenuStrip = null;
                this.template_btn.SetIconImage(SyriTor.Properties.Resources.icon_bgd, "Bgd");
                BgSettingsEnabled(false);
                TemplateProperty.BeBackGround = false;
            }
        }
	}
}
