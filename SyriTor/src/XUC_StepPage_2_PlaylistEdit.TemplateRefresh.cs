/*
 * Resizes and repositions the editing canvas controls to match the scene template XML that the
 * current default item was built from. It loads the template, sizes the Background-tagged control,
 * and then places each named element: video, four image slots, text, static texts, date, time and
 * logo. Each element's percentage coordinates are turned into pixels against either
 * bgWidth/bgHeight or the current size of the panel's first child. The isAuto flag picks between a
 * full-size layout with the scroll position reset and a layout fitted into the page's working
 * area, where font sizes shrink by the same fit ratio. Entries in MainForm.StaticTextDI are
 * applied after the template's StaticText areas, so their position and font win for matching tags.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using SyriTor.Properties;
using SyriTor.PackageCore;

namespace SyriTor
{
    public partial class XUC_StepPage_2_PlaylistEdit : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Lays out the canvas for the current template in one of two modes. With isAuto true,
        /// every size is taken against the full background size bgWidth by bgHeight and the scroll
        /// position is reset. With isAuto false, everything is fitted into the working area and
        /// fonts are scaled down to match. bgWidth and bgHeight are read as already set, so they
        /// must be positive before the call. Controls are matched by Tag text, so each control
        /// visited needs a non-null Tag, or Tag.ToString() throws.
        /// </summary>
        public void TemplateRefresh(bool isAuto)
        {
            // The file the canvas was built from, its extension as saved (".Xml" for a scene
            // template), so the check also holds where file names are case-sensitive.
            string templateFullPath = MainForm.DefaultItem.XmlFilePath;
            // A missing file ends the method without touching any control, leaving the previous
            // layout in place.
            if (System.IO.File.Exists(templateFullPath))
            {
                System.Xml.XmlDocument templateXmlDoc = new System.Xml.XmlDocument();
                // Tracks whether Load succeeded. Any exception from reading or parsing is
                // swallowed and only clears this flag, so a template that cannot be parsed also
                // leaves the layout unchanged.
                bool LegitimateXml = true;
                try
                {
                    templateXmlDoc.Load(templateFullPath);
                }
                catch
                {
                    LegitimateXml = false;
                }
                if (LegitimateXml)
                {
                    // In full-size mode the canvas can be larger than the panel, so both scroll
                    // positions go back to the origin before controls move; the background, placed
                    // at 0,0 below, then starts in view.
                    if (isAuto)
                    {
                        ((DevExpress.XtraEditors.XtraScrollProperties)this.panelControlMainCenter.HorizontalScroll).Value = 0;
                        ((DevExpress.XtraEditors.XtraScrollProperties)this.panelControlMainCenter.VerticalScroll).Value = 0;
                    }

                    XmlNode screenXN = templateXmlDoc.SelectNodes("/TorranoPoster/Programme/ScreenType")[0];
                    // Width of the working area: the page width minus 360 pixels (320 plus 40) of
                    // reserved space. The same expression recurs in each fit branch below, and all
                    // copies must change together.
                    int Assert_Panel_width = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                    // a1 and a2 are the factors that would make the background fill the working
                    // area's width and height. For example, an 840 by 560 area with a 1920 by 1080
                    // background gives a1 = 840/1920 = 0.4375 and a2 = 560/1080 ≈ 0.5185.
                    float a1 = (float)Assert_Panel_width / (float)bgWidth;
                    float a2 = (float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40) / (float)bgHeight;
                    // Takes the smaller factor so the scaled background fits both ways; in the
                    // example above reduceScale is 0.4375. The fit branch below sizes the
                    // background by this same ratio, so fonts scaled by it shrink in step with the
                    // canvas.
                    float reduceScale = a2 > a1 ? a1 : a2;
                    // Set when any Area name starts with "Bg". The background is sized either way;
                    // this flag only chooses which of two identical sizing passes runs.
                    bool existBg = false;
                    // Each matching "Bg" area repeats the same sizing of the Background control.
                    // Nothing from the area node besides its name is read, so several such areas
                    // give the same result as one.
                    foreach (XmlNode screenArea in templateXmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // This is a prefix match, so any area named "Bg" followed by anything
                        // counts. Every Area must carry a name attribute, or reading .Value
                        // throws.
                        if (screenArea.Attributes["name"].Value.StartsWith("Bg"))
                        {
                            existBg = true;
                            // Searches the panel's direct children, not the nested controls the
                            // later element passes use.
                            foreach (Control tb in this.panelControlMainCenter.Controls)
                            {
                                // Only controls tagged exactly "Background" are resized here;
                                // other direct children keep their size and position.
                                if (tb.Tag.ToString() == "Background")
                                {
                                    // Full-size mode places the background at the origin at
                                    // bgWidth by bgHeight.
                                    if (isAuto)
                                    {
                                        tb.Height = bgHeight;
                                        tb.Width = bgWidth;
                                        tb.Left = 0;
                                        tb.Top = 0;
                                    }
                                    else
                                    {
                                        // Compares how far the background overflows the working
                                        // area in each direction to choose the binding side. For
                                        // example, 1920/840 ≈ 2.29 exceeds 1080/560 ≈ 1.93, so
                                        // width binds.
                                        if ((float)bgWidth / (float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) > (float)bgHeight / (float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40))
                                        {
                                            tb.Width = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                                            // In the width-bound case the width is clamped to the
                                            // working area and the height follows the aspect
                                            // ratio, truncated. With the example, (int)(840 * 1080
                                            // / 1920) = 472, anchored at the top-left corner.
                                            tb.Height = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) * (float)bgHeight / (float)bgWidth);
                                            tb.Top = 0;
                                            tb.Left = 0;
                                        }
                                        else
                                        {
                                            // In the height-bound case the height is clamped. For
                                            // a 1080 by 1920 portrait background, 1080/840 ≈ 1.29
                                            // is less than 1920/560 ≈ 3.43, so the height becomes
                                            // 560 and the width (int)(560 * 1080 / 1920) = 315.
                                            tb.Height = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40;
                                            tb.Width = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40) * (float)bgWidth / (float)bgHeight);
                                            // Centres the narrower background horizontally in the
                                            // working area; in the example (840 - 315) / 2 = 262
                                            // with integer division, while the top stays at 0.
                                            tb.Left = (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40 - tb.Width) / 2;
                                            tb.Top = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Without a "Bg" area the same sizing rules apply, so the background is fitted
                    // whether or not the template declares one.
                    if (!existBg)
                    {
                        foreach (Control tb in this.panelControlMainCenter.Controls)
                        {
                            if (tb.Tag.ToString() == "Background")
                            {
                                // Same full-size and fitted rules as in the "Bg" pass above.
                                if (isAuto)
                                {
                                    tb.Height = bgHeight;
                                    tb.Width = bgWidth;
                                    tb.Left = 0;
                                    tb.Top = 0;
                                }
                                else
                                {
                                    if ((float)bgWidth / (float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) > (float)bgHeight / (float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40))
                                    {
                                        tb.Width = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40;
                                        tb.Height = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40) *(float)bgHeight / (float)bgWidth);
                                        tb.Top = 0;
                                        tb.Left = 0;
                                    }
                                    else
                                    {
                                        tb.Height = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40;
                                        tb.Width = (int)((float)(XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 40) * (float)bgWidth / (float)bgHeight);
                                        tb.Left = (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320 - 40 - tb.Width) / 2;
                                        tb.Top = 0;
                                    }
                                }
                            }
                        }
                    }

                    // From here on, element controls are looked up among the children of the
                    // panel's first control. Their percentages are scaled against bgWidth/bgHeight
                    // in full-size mode, or against that first control's current size otherwise.
                    // The background pass must run first so that size is already set when the
                    // first control is the Background-tagged one.
                    foreach (XmlNode screenArea in templateXmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // The Controls.Count check guards the Controls[0] lookup when the panel is
                        // empty.
                        if (screenArea.Attributes["name"].Value == "Video" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            // Searches only one level down, inside the panel's first control;
                            // element controls placed anywhere else are not found.
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Video")
                                {
                                    // Full-size mode uses bgWidth and bgHeight as the base, so
                                    // positions follow the template's layout at the background's
                                    // full size.
                                    if (isAuto)
                                    {
                                        // Template coordinates are strings with one trailing unit
                                        // character, which is dropped before parsing. For example,
                                        // top "25%" becomes 25, then 25 / 100 * 1080 = 270 pixels.
                                        // An empty value makes Substring throw, and top, left,
                                        // width and height must all exist on a matched area.
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        // Fitted mode scales the same percentages by the first
                                        // child's current size; with a height of 472, top "25%"
                                        // gives (int)(0.25 * 472) = 118. Top and height use the
                                        // height; left and width use the width.
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                        // Same placement rules as the Video area, for the control tagged Image1;
                        // each image slot is matched by its exact name.
                        if (screenArea.Attributes["name"].Value == "Image1" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Image1")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                        // Image2 slot, placed like Video and Image1.
                        if (screenArea.Attributes["name"].Value == "Image2" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Image2")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                        // Image3 slot, placed like the other image slots.
                        if (screenArea.Attributes["name"].Value == "Image3" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Image3")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                        // Image4 slot. An area named with any other Image suffix is not placed by
                        // this method.
                        if (screenArea.Attributes["name"].Value == "Image4" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Image4")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                    }
                    //文本
                    foreach (XmlNode screenArea in templateXmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Only the area named exactly "Text" is handled here. The tag comparison
                        // reuses the area name, so it matches a control tagged "Text".
                        if (screenArea.Attributes["name"].Value == "Text" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == screenArea.Attributes["name"].Value)
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                    }
                    //静态文本
                    foreach (XmlNode screenArea in templateXmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Names are matched by prefix, so every area whose name starts with
                        // "StaticText" is placed on the control whose Tag equals its full name,
                        // such as "StaticText1".
                        if (screenArea.Attributes["name"].Value.StartsWith("StaticText") && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == screenArea.Attributes["name"].Value)
                                {
                                    // Unlike the other elements, this pass ignores isAuto and
                                    // always scales against the first child's current size. The
                                    // StaticTextDI pass below sets the position again for any
                                    // control whose tag matches a dictionary entry.
                                    string xmlTop = screenArea.Attributes["top"].Value;
                                    tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    string xmlLeft = screenArea.Attributes["left"].Value;
                                    tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                    string xmlWidth = screenArea.Attributes["width"].Value;
                                    tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                    string xmlHeight = screenArea.Attributes["height"].Value;
                                    tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                }
                            }
                        }
                    }

                    //静态文本
                    foreach (StaticTextEdit textInfo in MainForm.StaticTextDI.Values)
                    {
                        // Positions and fonts here come from the static text settings held in
                        // MainForm rather than from the template. Because this runs after the
                        // template pass, it replaces that layout for matching tags. There is no
                        // Controls.Count guard, so Controls[0] requires the panel to have a child
                        // whenever the dictionary holds entries.
                        foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                        {
                            // TextID links an entry to the canvas control whose Tag holds the same
                            // text.
                            if (tb.Tag.ToString() == textInfo.TextID)
                            {
                                if (isAuto)
                                {
                                    // TextX, TextY, TextWidth and TextHeight use the template's
                                    // format: a number followed by one character that is dropped,
                                    // then taken as a percentage of the base size.
                                    string xmlTop = textInfo.TextY;
                                    tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                    string xmlLeft = textInfo.TextX;
                                    tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                    string xmlWidth = textInfo.TextWidth;
                                    tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                    string xmlHeight = textInfo.TextHeight;
                                    tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                }
                                else
                                {
                                    string xmlTop = textInfo.TextY;
                                    tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    string xmlLeft = textInfo.TextX;
                                    tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                    string xmlWidth = textInfo.TextWidth;
                                    tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                    string xmlHeight = textInfo.TextHeight;
                                    tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                }

                                // Builds the style from the entry's flags. Bold is assigned first,
                                // and italic and underline are OR-ed on, so bold plus underline
                                // yields Bold | Underline.
                                FontStyle initfontStyle = FontStyle.Regular;
                                if (textInfo.TextBold) initfontStyle = FontStyle.Bold;
                                if (textInfo.TextTilt) initfontStyle |= FontStyle.Italic;
                                if (textInfo.TextUnderline) initfontStyle |= FontStyle.Underline;
                                // TextSize must be integer text, since Convert.ToInt32 and
                                // int.Parse reject anything else with an exception. A size of zero
                                // or less, or a non-positive working width, leaves the control's
                                // font as it was.
                                if (Assert_Panel_width > 0 && Convert.ToInt32(textInfo.TextSize) > 0)
                                {
                                    if (isAuto)
                                    {
                                        // Full-size mode uses the stored size unchanged, with the
                                        // entry's font family and the style built above.
                                        tb.Font = new Font(textInfo.TextFontFamily, int.Parse(textInfo.TextSize), initfontStyle);
                                    }
                                    else
                                    {
                                        // Fitted mode scales the size by reduceScale and
                                        // truncates; for example 48 * 0.4375 = 21.
                                        tb.Font = new Font(textInfo.TextFontFamily, (int)(int.Parse(textInfo.TextSize) * reduceScale), initfontStyle);
                                    }
                                }
                            }
                        }
                    }
                    //日期
                    foreach (XmlNode screenArea in templateXmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // Date and Time areas are placed by the same percentage rules, then also
                        // get a font size from the area's size attribute.
                        if (screenArea.Attributes["name"].Value == "Date" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Date")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                    // The size attribute is pixel text such as "24px". Removing
                                    // "px" leaves "24", which must be an integer for
                                    // Convert.ToInt32 and int.Parse below.
                                    string xmlSize = screenArea.Attributes["size"].Value;
                                    xmlSize = xmlSize.Replace("px", "");
                                    double newSize = Utilities.ConvertStringToDouble(xmlSize);
                                    if (Assert_Panel_width > 0 && Convert.ToInt32(xmlSize) > 0)
                                    {
                                        if (isAuto)
                                        {
                                            // The new font keeps the control's current family but
                                            // resets the style to Regular.
                                            tb.Font = new Font(tb.Font.FontFamily, int.Parse(xmlSize), FontStyle.Regular);
                                        }
                                        else
                                        {
                                            // Fitted mode shrinks the size by the same ratio as
                                            // the background: 24 * 0.4375 = 10.5, truncated to 10.
                                            tb.Font = new Font(tb.Font.FontFamily, (int)(int.Parse(xmlSize) * reduceScale), FontStyle.Regular);
                                        }
                                    }
                                }
                            }
                        }
                        // Time is handled exactly like Date, including the font size taken from
                        // its own size attribute.
                        if (screenArea.Attributes["name"].Value == "Time" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Time")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                    // Same size handling as for Date: "px" is stripped and the
                                    // rest must parse as an integer.
                                    string xmlSize = screenArea.Attributes["size"].Value;
                                    xmlSize = xmlSize.Replace("px", "");
                                    double newSize = Utilities.ConvertStringToDouble(xmlSize);
                                    if (Assert_Panel_width > 0 && Convert.ToInt32(xmlSize) > 0)
                                    {
                                        if (isAuto)
                                        {
                                            tb.Font = new Font(tb.Font.FontFamily, int.Parse(xmlSize), FontStyle.Regular);
                                        }
                                        else
                                        {
                                            tb.Font = new Font(tb.Font.FontFamily, (int)(int.Parse(xmlSize) * reduceScale), FontStyle.Regular);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //logo
                    foreach (XmlNode screenArea in templateXmlDoc.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
                    {
                        // The logo gets position and size only; its font is not changed.
                        if (screenArea.Attributes["name"].Value == "Logo" && this.panelControlMainCenter.Controls.Count > 0)
                        {
                            foreach (Control tb in this.panelControlMainCenter.Controls[0].Controls)
                            {
                                if (tb.Tag.ToString() == "Logo")
                                {
                                    if (isAuto)
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * bgHeight);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * bgWidth);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * bgWidth);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * bgHeight);
                                    }
                                    else
                                    {
                                        string xmlTop = screenArea.Attributes["top"].Value;
                                        tb.Top = (int)(Utilities.ConvertStringToDouble(xmlTop.Substring(0, xmlTop.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                        string xmlLeft = screenArea.Attributes["left"].Value;
                                        tb.Left = (int)(Utilities.ConvertStringToDouble(xmlLeft.Substring(0, xmlLeft.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlWidth = screenArea.Attributes["width"].Value;
                                        tb.Width = (int)(Utilities.ConvertStringToDouble(xmlWidth.Substring(0, xmlWidth.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Width);
                                        string xmlHeight = screenArea.Attributes["height"].Value;
                                        tb.Height = (int)(Utilities.ConvertStringToDouble(xmlHeight.Substring(0, xmlHeight.Length - 1)) / 100 * this.panelControlMainCenter.Controls[0].Height);
                                    }
                                }
                            }
                        }
                    }

                    // Drops the reference to the parsed template; nothing is written back to the
                    // file.
                    templateXmlDoc = null;
                }
            }
        }
    }
}
