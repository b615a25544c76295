/*
 * Snapshots the child buttons of a given control into a list of object arrays, one per child,
 * filled once by the constructor. Each array holds size, position, tag, tab order, text,
 * background image, Xheight, Xwidth and the back colour as an HTML colour string, in a fixed order
 * that consumers index into.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;

namespace SyriTor.Template {
    internal class AnalysisControls {
        private Control _currentControl;
        private List<Object[]> listControl;
        /// <summary>
        /// 构件列表
        /// </summary>
        internal List<Object[]> ListControl {
            get { return listControl; }
            private set { listControl = value; } 
        }

        internal AnalysisControls(Control control) {
            _currentControl = control;
            listControl = new List<Object[]>();
            analysis();
        }
        /// <summary>
        /// 分析控件并封装好属性发送到数组
        /// </summary>
        private void analysis() {
            Object[] Info;
            // foreach casts every child to Xbutton, so a child of any other control type throws
            // InvalidCastException; a null Tag also throws at Tag.ToString().
            foreach (Xbutton v in _currentControl.Controls) {
                // Index order: 0 height, 1 width, 2 X, 3 Y, 4 tag, 5 tab index, 6 text, 7 image, 8
                // Xheight, 9 Xwidth, 10 colour; every entry except the image at index 7 is a
                // string.
                Info = new Object[] { v.Height.ToString()
                                              , v.Width.ToString()
                                              , v.Location.X.ToString()
                                              , v.Location.Y.ToString()
                                              , v.Tag.ToString()
                                              , v.TabIndex.ToString()
                                              , v.Text
                                              , v.BackgroundImage
                                              , v.Xheight.ToString()
                                              , v.Xwidth.ToString()
                                              , System.Drawing.ColorTranslator.ToHtml(v.BackColor)
                };
                listControl.Add(Info);
            }
            //运行完毕发送数组ListControl
            ListControl = listControl;
        }
    }
}
