/*
 * Holds a public Windows Forms control reference and an integer oriLeft, null and zero by default.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;
namespace SyriTor
{
    public class CIconControl
    {
        public Control con = null;
        public int oriLeft = 0;

        public CIconControl()
        {

        }

    }
}
