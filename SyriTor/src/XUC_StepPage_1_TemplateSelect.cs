/*
 * Lets the user pick, preview, add, edit and delete display templates in two tabbed tile grids,
 * one for landscape and one for portrait. InitTemplates scans the template folders and builds one
 * tile per valid template; TemplatesRefresh then sorts, filters and repositions those tiles. The
 * tile's control Name, Tag and the inner image's NullText carry its resolution, timestamp,
 * template name and folder path, and later handlers parse them back out. The peSelected, peHover
 * and isHPanelTopLevel fields tie painting, clicks and path building together. Choosing a tile
 * writes static state that other wizard pages read, and it enables the container's Next button.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using SyriTor.PackageCore;
using SyriTor.Properties;
using SyriTor.Template;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SyriTor
{
	public class XUC_StepPage_1_TemplateSelect : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Schedule item this page was built for; either the caller's item or a fresh one-hour slot
		/// made in the constructor.
		/// </summary>
		private ScheduleItem m_ScheduleItem;
		/// <summary>
		/// Landscape tile grid; it is in front when isHPanelTopLevel is true.
		/// </summary>
		public XtraScrollableControl xsc_H;
		/// <summary>
		/// Portrait tile grid; it shares panelControlMain with xsc_H, and BringToFront decides
		/// which one is visible.
		/// </summary>
		public XtraScrollableControl xsc_V;
		/// <summary>
		/// Evaluated once per instance, so a later change to MainForm.m_Trade is not reflected
		/// here; the trailing separator lets Preview append the relative path held in
		/// templateNameFromScene.
		/// </summary>
		private string strScenePath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\";
		public XtraScrollableControl xsc_Online;
		/// <summary>
		/// Inner image control of the chosen tile; pe_Paint draws the blue frame on it and pe_Click
		/// replaces it.
		/// </summary>
		public PictureEdit peSelected;
		/// <summary>
		/// Single hover slot shared by the tiles and the toolbar buttons, so only one control shows
		/// a hover effect at a time.
		/// </summary>
		public PictureEdit peHover;
		/// <summary>
		/// Margin unit for the grids; six of them are taken off the page width before it is split
		/// into columns.
		/// </summary>
		private int padSize = 20;
		/// <summary>
		/// True while the landscape grid is in front; the click, edit, delete and preview paths use
		/// it to pick Horizontal or Vertical folders.
		/// </summary>
		private bool isHPanelTopLevel = true;
		/// <summary>
		/// Full folder paths of built-in templates, matched against each image's NullText to hide
		/// and block the edit and delete icons.
		/// </summary>
		private List<string> defaultTemplateList = new List<string>();
		private IContainer components;
		private PanelControl panelControlMain;
		private PanelControl panelControlTop;
		private PictureEdit peDelTemplate;
		private PictureEdit peOutTemplate;
		private PictureEdit peImportTemplate;
		private PictureEdit peAddTemplate;
		private PictureEdit pictureEditTabV;
		private PictureEdit pictureEditTabH;
		private ToolTip toolTip1;
		private PictureEdit pictureEditTabOnline;
		private PictureEdit pictureEditSelect;

		/// <summary>
		/// The SetStyle calls make the control paint itself fully in WM_PAINT into a back buffer,
		/// which reduces flicker when tiles are refreshed on hover.
		/// </summary>
		public XUC_StepPage_1_TemplateSelect(ScheduleItem item)
		{
			this.InitializeComponent();
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, true);
			// With no item given, a one-hour slot on whole hours is created and also published as
			// MainForm.DefaultItem, which pe_Click later writes to. At 14:37 the slot is 14:00 to
			// 15:00; at 23:37 the end becomes 00:00 the next day, because it is taken from now
			// plus one hour.
			if (item == null)
			{
				DateTime now = DateTime.Now;
				DateTime endtime = now.AddHours(1.0);
				this.m_ScheduleItem = new ScheduleItem(false, false, new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0), new DateTime(endtime.Year, endtime.Month, endtime.Day, endtime.Hour, 0, 0));
				MainForm.DefaultItem = this.m_ScheduleItem;
			}
			else
			{
				this.m_ScheduleItem = item;
			}
			this.Init();
		}

		/// <summary>
		/// TemplatesRefresh comes first so the tiles are sized from the page constants;
		/// SetPanelStyle then clips the main panel to its rounded shape.
		/// </summary>
		public void ReUpdate()
		{
			this.TemplatesRefresh();
			this.SetPanelStyle();
		}

		/// <summary>
		/// Selects the first tile of the front grid by index in its Controls collection, which is
		/// load order and not the date order that TemplatesRefresh shows on screen. An empty grid
		/// clears the selection, and the container's Next button follows whether anything is
		/// selected.
		/// </summary>
		public void InitSelectTemplate()
		{
			if (this.isHPanelTopLevel)
			{
				if (0 < this.xsc_H.Controls.Count)
				{
					this.pe_Click(this.xsc_H.Controls[0], null);
				}
				else
				{
					this.peSelected = null;
				}
			}
			else if (0 < this.xsc_V.Controls.Count)
			{
				this.pe_Click(this.xsc_V.Controls[0], null);
			}
			else
			{
				this.peSelected = null;
			}
			// The cast needs this control to be hosted in a MainForm; the Next button lives on
			// that form's step-page container.
			MainForm mf = (MainForm)base.FindForm();
			if (this.peSelected != null)
			{
				mf.xuc_sp_container.pictureEditNext.Enabled = true;
			}
			else
			{
				mf.xuc_sp_container.pictureEditNext.Enabled = false;
			}
		}

		/// <summary>
		/// Both grids fill the same panel; xsc_H is brought to the front and
		/// TemplateProperty.Horizon is set to match, so the page opens on the landscape tab.
		/// </summary>
		private void Init()
		{
			this.xsc_H = new XtraScrollableControl();
			this.xsc_H.Dock = DockStyle.Fill;
			this.xsc_H.BackColor = Color.FromArgb(227, 227, 227);
			this.panelControlMain.Controls.Add(this.xsc_H);
			this.xsc_V = new XtraScrollableControl();
			this.xsc_V.Dock = DockStyle.Fill;
			this.xsc_V.BackColor = Color.FromArgb(227, 227, 227);
			this.panelControlMain.Controls.Add(this.xsc_V);
			this.xsc_H.BringToFront();
			// Runs while the grids are still at their initial docked width, so tile sizes here
			// come from that width until TemplatesRefresh resizes them from the page constants.
			this.InitTemplates();
			TemplateProperty.Horizon = true;
		}

		/// <summary>
		/// Resource keys are built from the control names, so renaming a toolbar control changes
		/// which localized tooltip it gets.
		/// </summary>
		public void Applylanguage()
		{
			this.peAddTemplate.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect." + this.peAddTemplate.Name + "ToolTip");
			this.peImportTemplate.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect." + this.peImportTemplate.Name + "ToolTip");
			this.peOutTemplate.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect." + this.peOutTemplate.Name + "ToolTip");
			this.peDelTemplate.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect." + this.peDelTemplate.Name + "ToolTip");
			// The grid holds the outer tile controls; their Tag is a copy of the template name, so
			// the tooltip names the template.
			foreach (Control c in this.xsc_H.Controls)
			{
				if (c is PictureEdit)
				{
					(c as PictureEdit).ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect.TemplateName") + c.Tag.ToString();
				}
			}
			foreach (Control c2 in this.xsc_V.Controls)
			{
				if (c2 is PictureEdit)
				{
					(c2 as PictureEdit).ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect.TemplateName") + c2.Tag.ToString();
				}
			}
			// Only zh-CN uses the untranslated tab images; every other culture takes the _en set.
			// The highlighted image goes on whichever tab isHPanelTopLevel says is in front.
			switch (MainForm.DEFAULT_CULTURE.ToString())
			{
			case "zh-CN":
				if (this.isHPanelTopLevel)
				{
					this.pictureEditTabH.Image = Resources.HorizontalTemplateSelect;
					this.pictureEditTabV.Image = Resources.VerticalTemplate;
				}
				else
				{
					this.pictureEditTabH.Image = Resources.HorizontalTemplate;
					this.pictureEditTabV.Image = Resources.VerticalTemplateSelect;
				}
				break;
			default:
				if (this.isHPanelTopLevel)
				{
					this.pictureEditTabH.Image = Resources.HorizontalTemplateSelect_en;
					this.pictureEditTabV.Image = Resources.VerticalTemplate_en;
				}
				else
				{
					this.pictureEditTabH.Image = Resources.HorizontalTemplate_en;
					this.pictureEditTabV.Image = Resources.VerticalTemplateSelect_en;
				}
				break;
			}
		}

		/// <summary>
		/// Builds one tile per template folder in the Horizontal and Vertical folders under the
		/// current trade. Both folders must exist, because Directory.GetDirectories throws
		/// DirectoryNotFoundException for a missing path.
		/// </summary>
		private void InitTemplates()
		{
			string[] templatedirectories = Directory.GetDirectories(MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal");
			for (int i = 0; i < templatedirectories.Length; i++)
			{
				string templatedirectory = templatedirectories[i];
				// A folder counts as a template only when its name does not start with a dot, it
				// holds Preview.png, and a sibling XML with the same name sits next to it.
				if (!Utilities.GetFileName(templatedirectory).StartsWith(".") && File.Exists(templatedirectory + "\\Preview.png") && File.Exists(templatedirectory + ".Xml"))
				{
					XmlDocument xmlDoc = new XmlDocument();
					// With no resolver, XmlDocument does not fetch external DTDs or entities named
					// in the template file.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(templatedirectory + ".Xml");
					// The root element's templateType decides ownership: empty or "0" marks a
					// built-in template, anything else a user template that may be edited or
					// deleted.
					string templatetype = xmlDoc.SelectSingleNode("TorranoPoster").Attributes["templateType"].Value;
					// XPath ignores the whitespace before the '/', so this is the same path as
					// "/TorranoPoster/Programme/ScreenType".
					string width = xmlDoc.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["width"].Value;
					string height = xmlDoc.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["height"].Value;
					PictureEdit pe = new PictureEdit();
					// Image.FromFile keeps Preview.png open for as long as the image lives, which
					// is why the edit path disposes the image before overwriting that file.
					pe.Image = Image.FromFile((templatedirectory + "\\Preview.png").Replace('\\', Path.DirectorySeparatorChar));
					pe.Cursor = Cursors.Hand;
					pe.Properties.SizeMode = PictureSizeMode.Zoom;
					pe.Properties.Padding = new System.Windows.Forms.Padding(3);
					pe.Properties.AllowFocused = false;
					pe.Properties.ShowMenu = false;
					string templateName = Utilities.GetFileName(templatedirectory);
					// Both branches add the same folder path; a non-empty type other than "0"
					// leaves the template out of the list.
					if (string.IsNullOrEmpty(templatetype))
					{
						this.defaultTemplateList.Add(templatedirectory);
					}
					else if (templatetype.Equals("0"))
					{
						this.defaultTemplateList.Add(templatedirectory);
					}
					pe.Tag = templateName;
					// NullText is reused to carry the full folder path, which is the key looked up
					// in defaultTemplateList.
					pe.Properties.NullText = templatedirectory;
					pe.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect.TemplateName") + Utilities.GetFileName(templatedirectory);
					PictureEdit bgPe = new PictureEdit();
					bgPe.Properties.AllowFocused = false;
					// Three columns share the grid width less six margins, and 30 pixels under the
					// 16:9 image hold the resolution label. With a 749-pixel grid: (749 - 120) / 3
					// = 209 wide, 209 * 1080 / 1920 = 117 high, plus 30 gives 147.
					bgPe.Width = (this.xsc_H.Width - this.padSize * 6) / 3;
					bgPe.Height = (int)(bgPe.Width * 1080.0 / 1920.0) + 30;
					bgPe.Cursor = Cursors.Hand;
					bgPe.Properties.AllowFocused = false;
					bgPe.Properties.ShowMenu = false;
					bgPe.BorderStyle = BorderStyles.NoBorder;
					pe.Parent = bgPe;
					bgPe.Tag = pe.Tag;
					FileInfo fi = new FileInfo(templatedirectory + ".Xml");
					DateTime dt = fi.LastWriteTime;
					// The Name packs resolution and file time as "width*height.time".
					// TemplatesRefresh splits it at the first dot to filter and sort, and
					// pe_MouseClick reads the prefix for the screen ratio and the edit resolution.
					bgPe.Name = width + "*" + height + "." + dt.ToString();
					// Slot i comes from the directory index, so skipped folders leave gaps;
					// TemplatesRefresh recomputes every position from a count of the visible
					// tiles.
					bgPe.Location = new System.Drawing.Point(this.padSize + (i + 1 - 1) % 3 * (pe.Width + this.padSize * 2), this.padSize + (i + 1 - 1) / 3 * (pe.Height + this.padSize));
					Label label = new Label();
					label.Text = width + "*" + height;
					label.ForeColor = Color.Black;
					label.Parent = bgPe;
					label.BackColor = Color.Transparent;
					label.Location = new System.Drawing.Point(bgPe.Width / 2 - 40, bgPe.Height - 25);
					bgPe.Controls.Add(label);
					pe.Location = new System.Drawing.Point(0, 0);
					// The image sits at the top of its tile at the same width, without the
					// 30-pixel label strip.
					pe.Width = (this.xsc_H.Width - this.padSize * 6) / 3;
					pe.Height = (int)(pe.Width * 1080.0 / 1920.0);
					// Handlers go on the inner image only, so hover, selection frame and icon hit
					// tests all use the image's own size and coordinates.
					pe.MouseHover += pe_MouseHover;
					pe.MouseLeave += pe_MouseLeave;
					pe.Paint += pe_Paint;
					pe.Click += pe_Click;
					pe.MouseClick += pe_MouseClick;
					xmlDoc = null;
					this.xsc_H.Controls.Add(bgPe);
				}
			}
			// Portrait grid: four columns of 9:16 images, and a column step of one margin instead
			// of two.
			string[] templatedirectories1 = Directory.GetDirectories(MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical");
			for (int j = 0; j < templatedirectories1.Length; j++)
			{
				string templatedirectory = templatedirectories1[j];
				if (!Utilities.GetFileName(templatedirectory).StartsWith(".") && File.Exists(templatedirectory + "\\Preview.png") && File.Exists(templatedirectory + ".Xml"))
				{
					XmlDocument xmlDoc2 = new XmlDocument();
					xmlDoc2.XmlResolver = null;
					xmlDoc2.Load(templatedirectory + ".Xml");
					string templatetype2 = xmlDoc2.SelectSingleNode("TorranoPoster").Attributes["templateType"].Value;
					string width2 = xmlDoc2.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["width"].Value;
					string height2 = xmlDoc2.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["height"].Value;
					PictureEdit pe2 = new PictureEdit();
					pe2.Image = Image.FromFile((templatedirectory + "\\Preview.png").Replace('\\', Path.DirectorySeparatorChar));
					pe2.Cursor = Cursors.Hand;
					pe2.Properties.SizeMode = PictureSizeMode.Zoom;
					pe2.Properties.Padding = new System.Windows.Forms.Padding(3);
					pe2.Properties.AllowFocused = false;
					pe2.Properties.ShowMenu = false;
					string templateName2 = Utilities.GetFileName(templatedirectory);
					if (string.IsNullOrEmpty(templatetype2))
					{
						this.defaultTemplateList.Add(templatedirectory);
					}
					else if (templatetype2.Equals("0"))
					{
						this.defaultTemplateList.Add(templatedirectory);
					}
					pe2.Tag = templateName2;
					pe2.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect.TemplateName") + Utilities.GetFileName(templatedirectory);
					pe2.Properties.NullText = templatedirectory;
					PictureEdit bgPe2 = new PictureEdit();
					bgPe2.Properties.AllowFocused = false;
					bgPe2.Width = (this.xsc_V.Width - this.padSize * 6) / 4;
					// Height is the 9:16 image plus the 30-pixel label strip, taken from pe2
					// before pe2 has been sized; TemplatesRefresh later resets it from the page
					// width.
					bgPe2.Height = (int)(pe2.Width * 1920.0 / 1080.0) + 30;
					bgPe2.Cursor = Cursors.Hand;
					bgPe2.Properties.AllowFocused = false;
					bgPe2.Properties.ShowMenu = false;
					bgPe2.BorderStyle = BorderStyles.NoBorder;
					pe2.Parent = bgPe2;
					bgPe2.Tag = pe2.Tag;
					FileInfo fi2 = new FileInfo(templatedirectory + ".Xml");
					DateTime dt2 = fi2.LastWriteTime;
					bgPe2.Name = width2 + "*" + height2 + "." + dt2.ToString();
					bgPe2.Location = new System.Drawing.Point(this.padSize + (j + 1 - 1) % 4 * (pe2.Width + this.padSize), this.padSize + (j + 1 - 1) / 4 * (pe2.Height + this.padSize));
					Label label2 = new Label();
					label2.Text = width2 + "*" + height2;
					label2.ForeColor = Color.Black;
					label2.Parent = bgPe2;
					label2.BackColor = Color.Transparent;
					label2.Location = new System.Drawing.Point(bgPe2.Width / 2 - 40, bgPe2.Height - 25);
					bgPe2.Controls.Add(label2);
					pe2.Location = new System.Drawing.Point(0, 0);
					pe2.Width = (this.xsc_V.Width - this.padSize * 6) / 4;
					pe2.Height = (int)(pe2.Width * 1920.0 / 1080.0);
					pe2.MouseHover += pe_MouseHover;
					pe2.MouseLeave += pe_MouseLeave;
					pe2.Paint += pe_Paint;
					pe2.Click += pe_Click;
					pe2.MouseClick += pe_MouseClick;
					xmlDoc2 = null;
					this.xsc_V.Controls.Add(bgPe2);
				}
			}
		}

		/// <summary>
		/// Re-sorts each grid newest first by the timestamp stored in the tile Name, hides tiles
		/// whose resolution is not in Utilities.HResolution or VResolution, and resizes and
		/// repositions the rest from SINGLE_PAGE_WIDTH. Both grids scroll back to the top first, so
		/// the new positions are measured from the origin.
		/// </summary>
		private void TemplatesRefresh()
		{
			this.xsc_H.VerticalScroll.Value = 0;
			List<Control> listControls = new List<Control>();
			foreach (Control c in this.xsc_H.Controls)
			{
				listControls.Add(c);
			}
			// Bubble sort that swaps when the earlier tile is older, so the newest ends up first
			// and the pass stops once nothing moves. Names dated 10:00, 12:00 and 11:00 end as
			// 12:00, 11:00, 10:00. Equal times are never swapped, so they keep their load order.
			for (int i = listControls.Count - 1; i > 0; i--)
			{
				bool ismove = false;
				for (int k = 0; k < i; k++)
				{
					// Everything after the first dot is the time written by DateTime.ToString, so
					// DateTime.Parse reads it back under the same culture. A resolution prefix
					// contains no dot, so the cut always falls at the separator.
					int startIndex = listControls[k].Name.IndexOf(".");
					string string1 = listControls[k].Name.Substring(startIndex + 1);
					int nextstartIndex = listControls[k + 1].Name.IndexOf(".");
					string string2 = listControls[k + 1].Name.Substring(nextstartIndex + 1);
					if (DateTime.Parse(string1) < DateTime.Parse(string2))
					{
						Control temp = listControls[k];
						listControls[k] = listControls[k + 1];
						listControls[k + 1] = temp;
						ismove = true;
					}
				}
				if (!ismove)
				{
					break;
				}
			}
			// Only Location changes here; the Controls collection keeps its load order.
			// shownHorizontal counts visible tiles only, so hidden resolutions leave no gap.
			// Example: the 5th visible tile gets column (5 - 1) % 3 = 1 and row (5 - 1) / 3 = 1.
			int shownHorizontal = 0;
			foreach (Control c2 in listControls)
			{
				// Sizes come from the fixed page width rather than the grid's current width, so
				// the layout does not depend on when the grid was last resized.
				int width = (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - this.padSize * 6) / 3;
				int height = (int)(width * 1080.0 / 1920.0);
				if (c2 is PictureEdit)
				{
					int i2 = c2.Name.IndexOf(".");
					string resolution = c2.Name.Substring(0, i2);
					// A resolution such as "1920*1080" must appear in Utilities.HResolution for
					// its tile to be shown; hidden tiles keep their old location but are not
					// counted.
					if (Utilities.HResolution.Contains(resolution))
					{
						shownHorizontal++;
						c2.Visible = true;
						c2.Width = width;
						c2.Height = height + 30;
						c2.Location = new System.Drawing.Point(padSize + (shownHorizontal - 1) % 3 * (c2.Width + padSize * 2), padSize + (shownHorizontal - 1) / 3 * (c2.Height + padSize));
						foreach (Control c3 in c2.Controls)
						{
							if (c3 is PictureEdit)
							{
								c3.Width = width;
								c3.Height = height;
								c3.Location = new System.Drawing.Point(0, 0);
							}
							else if (c3 is Label)
							{
								// The label sits 5 pixels below the image, inside the 30-pixel
								// strip, and its x is 40 pixels left of the tile's center.
								c3.Location = new System.Drawing.Point(width / 2 - 40, height + 5);
							}
						}
					}
					else
					{
						c2.Visible = false;
					}
				}
			}
			this.xsc_V.VerticalScroll.Value = 0;
			List<Control> listControls1 = new List<Control>();
			foreach (Control c4 in this.xsc_V.Controls)
			{
				listControls1.Add(c4);
			}
			for (int j = listControls1.Count - 1; j > 0; j--)
			{
				bool ismove2 = false;
				for (int l = 0; l < j; l++)
				{
					int startIndex2 = listControls1[l].Name.IndexOf(".");
					string string3 = listControls1[l].Name.Substring(startIndex2 + 1);
					int nextstartIndex2 = listControls1[l + 1].Name.IndexOf(".");
					string string4 = listControls1[l + 1].Name.Substring(nextstartIndex2 + 1);
					if (DateTime.Parse(string3) < DateTime.Parse(string4))
					{
						Control temp2 = listControls1[l];
						listControls1[l] = listControls1[l + 1];
						listControls1[l + 1] = temp2;
						ismove2 = true;
					}
				}
				if (!ismove2)
				{
					break;
				}
			}
			// Same layout for portrait tiles with four columns: the 6th visible tile gets column
			// (6 - 1) % 4 = 1 and row (6 - 1) / 4 = 1.
			int shownVertical = 0;
			foreach (Control c5 in listControls1)
			{
				int j2 = c5.Name.IndexOf(".");
				string resolution2 = c5.Name.Substring(0, j2);
				// Unlike the landscape loop, the resolution is read from every control before the
				// type check, so each control in this grid needs a Name with a dot.
				if (Utilities.VResolution.Contains(resolution2))
				{
					shownVertical++;
					c5.Visible = true;
					int width2 = (XUC_StepPage_Container.SINGLE_PAGE_WIDTH - this.padSize * 6) / 4;
					int height2 = (int)(width2 * 1920.0 / 1080.0);
					if (c5 is PictureEdit)
					{
						c5.Width = width2;
						c5.Height = height2 + 30;
						c5.Location = new System.Drawing.Point(padSize + (shownVertical - 1) % 4 * (c5.Width + padSize), padSize + (shownVertical - 1) / 4 * (c5.Height + padSize));
						foreach (Control c6 in c5.Controls)
						{
							if (c6 is PictureEdit)
							{
								c6.Width = width2;
								c6.Height = height2;
								c6.Location = new System.Drawing.Point(0, 0);
							}
							else if (c6 is Label)
							{
								c6.Location = new System.Drawing.Point(width2 / 2 - 40, height2 + 5);
							}
						}
					}
				}
				else
				{
					c5.Visible = false;
				}
			}
		}

		/// <summary>
		/// Clips the main panel to a rectangle with rounded bottom corners of radius 5; its height
		/// is the page height less the 45-pixel top toolbar.
		/// </summary>
		private void SetPanelStyle()
		{
			Region region = new Region();
			region.MakeEmpty();
			GraphicsPath gp1 = Utilities.CreateBottomRoundedRectanglePath(new Rectangle(0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 45), 5);
			region.Union(gp1);
			this.panelControlMain.Region = region;
		}

		/// <summary>
		/// Removes the tile whose Tag equals the template name from the front grid and deletes that
		/// template's XML. Before removal, tile locations are rotated so every later tile moves
		/// into its predecessor's slot. With four tiles and a match at index 1: tile 2 takes slot
		/// 1, tile 3 takes slot 2, and the removed tile ends in slot 3.
		/// </summary>
		private void DelTemplate(string templateName)
		{
			if (this.isHPanelTopLevel)
			{
				Control c = null;
				// Scratch control used only to hold one Point during each swap.
				Control tmpControl1 = new Control();
				int count = this.xsc_H.Controls.Count;
				for (int i = 0; i < count; i++)
				{
					c = this.xsc_H.Controls[i];
					if (templateName.Equals(c.Tag.ToString()))
					{
						for (int j = i; j < count - 1; j++)
						{
							tmpControl1.Location = this.xsc_H.Controls[i].Location;
							this.xsc_H.Controls[i].Location = this.xsc_H.Controls[j + 1].Location;
							this.xsc_H.Controls[j + 1].Location = tmpControl1.Location;
						}
						break;
					}
				}
				if (c != null)
				{
					this.xsc_H.Controls.Remove(c);
					// Only the sibling .Xml file is deleted; the folder and Preview.png stay.
					// Without the XML, the next InitTemplates scan skips the folder.
					string filePath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + templateName;
					string fileName = filePath + ".Xml";
					if (File.Exists(fileName))
					{
						File.Delete(fileName);
					}
				}
			}
			else
			{
				// Same removal for the portrait grid, with the XML path under Vertical.
				Control c2 = null;
				Control tmpControl2 = new Control();
				int count2 = this.xsc_V.Controls.Count;
				for (int k = 0; k < count2; k++)
				{
					c2 = this.xsc_V.Controls[k];
					if (templateName.Equals(c2.Tag.ToString()))
					{
						for (int l = k; l < count2 - 1; l++)
						{
							tmpControl2.Location = this.xsc_V.Controls[k].Location;
							this.xsc_V.Controls[k].Location = this.xsc_V.Controls[l + 1].Location;
							this.xsc_V.Controls[l + 1].Location = tmpControl2.Location;
						}
						break;
					}
				}
				if (c2 != null)
				{
					this.xsc_V.Controls.Remove(c2);
					string filePath2 = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + templateName;
					string fileName2 = filePath2 + ".Xml";
					if (File.Exists(fileName2))
					{
						File.Delete(fileName2);
					}
				}
			}
		}

		/// <summary>
		/// Five one-pixel lines in gray shades form a shadow band under the toolbar, and the
		/// outline repeats the clip shape one pixel out so its top and left edges fall outside the
		/// visible area.
		/// </summary>
		private void panelControlMain_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.DrawLine(new Pen(Color.LightGray), 0, 0, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, 0);
			g.DrawLine(new Pen(Color.Silver), 0, 1, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, 1);
			g.DrawLine(new Pen(Color.DarkGray), 0, 2, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, 2);
			g.DrawLine(new Pen(Color.Gray), 0, 3, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, 3);
			g.DrawLine(new Pen(Color.Gainsboro), 0, 4, XUC_StepPage_Container.SINGLE_PAGE_WIDTH, 4);
			g.DrawPath(new Pen(Color.Gainsboro), Utilities.CreateBottomRoundedRectanglePath(new Rectangle(-1, -1, XUC_StepPage_Container.SINGLE_PAGE_WIDTH + 1, XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 45), 6));
		}

		/// <summary>
		/// Tab images use Tag "H" or "V"; the hidden online tab has Tag "O" and matches neither
		/// branch, so clicking it does nothing. Switching tabs scrolls the grid to the top and
		/// brings it forward, but it does not change the selected tile.
		/// </summary>
		private void pictureEditTab_Click(object sender, EventArgs e)
		{
			string darkType = MainForm.DEFAULT_CULTURE.ToString();
			PictureEdit pe = sender as PictureEdit;
			if (pe.Tag.ToString() == "H")
			{
				this.isHPanelTopLevel = true;
				if (darkType == "zh-CN")
				{
					pe.Image = Resources.HorizontalTemplateSelect;
					this.pictureEditTabV.Image = Resources.VerticalTemplate;
				}
				else
				{
					pe.Image = Resources.HorizontalTemplateSelect_en;
					this.pictureEditTabV.Image = Resources.VerticalTemplate_en;
				}
				this.xsc_H.VerticalScroll.Value = 0;
				this.xsc_H.BringToFront();
			}
			else if (pe.Tag.ToString() == "V")
			{
				this.isHPanelTopLevel = false;
				if (darkType == "zh-CN")
				{
					pe.Image = Resources.VerticalTemplateSelect;
					this.pictureEditTabH.Image = Resources.HorizontalTemplate;
				}
				else
				{
					pe.Image = Resources.VerticalTemplateSelect_en;
					this.pictureEditTabH.Image = Resources.HorizontalTemplate_en;
				}
				this.xsc_V.VerticalScroll.Value = 0;
				this.xsc_V.BringToFront();
			}
		}

		/// <summary>
		/// Sets the global screen ratio from the parent tile's resolution, then, for a left click
		/// on the hovered tile, runs delete, edit or preview by which overlay icon was hit. The
		/// last line stores the clicked template's name for every click that does not return early.
		/// </summary>
		private void pe_MouseClick(object sender, MouseEventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			if (pe.Parent != null)
			{
				// 1920*1080, 1366*768 and 1280*720 count as 16:9; any other resolution, portrait
				// ones included, is treated as 4:3.
				if (pe.Parent.Name.StartsWith("1920*1080.") || pe.Parent.Name.StartsWith("1366*768.") || pe.Parent.Name.StartsWith("1280*720."))
				{
					Utilities.ScreenScale = "16:9";
				}
				else
				{
					Utilities.ScreenScale = "4:3";
				}
			}
			// Requiring peHover means the icons react only while pe_Paint is drawing them on this
			// tile.
			if (e.Button == MouseButtons.Left && pe == this.peHover)
			{
				// The zones match where pe_Paint draws the icons: delete at x = Width - 53, edit
				// at x = Width - 101, both 5 pixels from the top, and play centered. All bounds
				// are exclusive.
				int delLeft = pe.Width - 48 - 5;
				int delTop = 5;
				int delRight = delLeft + Resources.maskDel.Width;
				int delBottom = delTop + Resources.maskDel.Height;
				int editLeft = pe.Width - 96 - 5;
				int editTop = 5;
				int editRight = delLeft + Resources.maskEdit.Width;
				int editBottom = editTop + Resources.maskEdit.Height;
				int playLeft = (pe.Width - Resources.maskPlay.Width) / 2;
				int playTop = (pe.Height - Resources.maskPlay.Height) / 2;
				int playRight = playLeft + Resources.maskPlay.Width;
				int playBottom = playTop + Resources.maskPlay.Height;
				// Delete is tested before edit and play, and built-in templates are excluded by
				// their folder path, just as pe_Paint hides their icons.
				if (delLeft < e.X && e.X < delRight && delTop < e.Y && e.Y < delBottom && !this.defaultTemplateList.Contains(pe.Properties.NullText))
				{
					MessageBoxB mb = new MessageBoxB(MainForm.GetString("XUC_StepPage_1_TemplateSelect.DeleteTemplate"), MainForm.GetString("Tips"), 0);
					if (mb.ShowDialog() == DialogResult.OK)
					{
						// After deletion the first tile of the front grid is selected again and
						// the grids are re-laid out, so the removed tile's slot is filled.
						this.DelTemplate(pe.Tag.ToString().Trim());
						this.InitSelectTemplate();
						this.TemplatesRefresh();
					}
				}
				else if (editLeft < e.X && e.X < editRight && editTop < e.Y && e.Y < editBottom && !this.defaultTemplateList.Contains(pe.Properties.NullText))
				{
					string xmlpath = "";
					if (this.isHPanelTopLevel)
					{
						xmlpath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag.ToString().Trim() + ".Xml";
					}
					else
					{
						xmlpath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag.ToString().Trim() + ".Xml";
					}
					// A null result from LoadXml ends the click here, before
					// TemplateProperty.TemplateName is set at the end of the method.
					string[][] strValue = LoadXml.GetXmlInformation(xmlpath);
					if (strValue == null)
					{
						return;
					}
					XUC_UserTemplate_Test.STRVALUE = strValue;
					// The editor and the paths below follow the tab of the clicked tile.
					TemplateProperty.Horizon = this.isHPanelTopLevel;
					TemplateProperty.TemplateName = pe.Tag.ToString().Trim();
					// The resolution is the Name before the first dot: "1366*768.<time>" gives
					// "1366*768".
					TemplateProperty.Resolution = pe.Parent.Name.Substring(0, pe.Parent.Name.IndexOf("."));
					UserTemplate ut = new UserTemplate();
					ut.ShowDialog();
					// bSaved is set once the editor closes, whatever result the dialog returned.
					XUC_UserTemplate_Test.bSaved = true;
					string tempPath = "";
					string tempPathSecond = "";
					string tempBg = "";
					string bg = "";
					string xmlpath2 = "";
					if (TemplateProperty.Horizon)
					{
						tempPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag + "\\temp.png";
						tempPathSecond = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag + "\\Preview.png";
						tempBg = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag + "\\tempBg.jpg";
						bg = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag + "\\Bg.jpg";
						xmlpath2 = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag + ".Xml";
					}
					else
					{
						tempPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag + "\\temp.png";
						tempPathSecond = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag + "\\Preview.png";
						tempBg = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag + "\\tempBg.jpg";
						bg = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag + "\\Bg.jpg";
						xmlpath2 = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag + ".Xml";
					}
					// The editor's output is picked up through temp.png. The old preview is
					// disposed to release Preview.png, temp.png is copied over it, and the image
					// is then reloaded from Preview.png so the tile holds the saved file.
					if (File.Exists(tempPath))
					{
						pe.Image.Dispose();
						pe.Image = Image.FromFile(tempPath.Replace('\\', Path.DirectorySeparatorChar));
						File.Copy(tempPath, tempPathSecond, true);
						pe.Image.Dispose();
						pe.Image = Image.FromFile(tempPathSecond.Replace('\\', Path.DirectorySeparatorChar));
					}
					// A tempBg.jpg from the editor is handed to the edit page together with the
					// Bg.jpg target and the template XML path.
					if (File.Exists(tempBg))
					{
						MainForm mainForm = (MainForm)base.FindForm();
						mainForm.xuc_sp_container.xuc_sp_edit.UpdateCurrentTemplate(tempBg.Replace('\\', Path.DirectorySeparatorChar), bg.Replace('\\', Path.DirectorySeparatorChar), xmlpath2);
					}
					// Re-running the selection makes the schedule and edit pages reload from the
					// template that was just edited.
					this.pe_Click(pe, null);
				}
				else if (playLeft < e.X && e.X < playRight && playTop < e.Y && e.Y < playBottom)
				{
					string previewPath = "";
					int screenType;
					// Preview type 0 is used for landscape and 1 for portrait; the preview opens
					// only when Preview.png still exists.
					if (this.isHPanelTopLevel)
					{
						previewPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + pe.Tag + "\\Preview.png";
						screenType = 0;
					}
					else
					{
						previewPath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + pe.Tag + "\\Preview.png";
						screenType = 1;
					}
					if (File.Exists(previewPath))
					{
						MediaPreview mp = new MediaPreview(previewPath.Replace('\\', Path.DirectorySeparatorChar), 1, screenType);
						mp.ShowDialog();
					}
				}
			}
			TemplateProperty.TemplateName = pe.Tag.ToString();
		}

		/// <summary>
		/// Shows a one-second tooltip naming the icon under the cursor, using the same hit zones as
		/// pe_MouseClick; outside every zone nothing is shown.
		/// </summary>
		private void pe_MouseMove(object sender, MouseEventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			int delLeft = pe.Width - 48 - 5;
			int delTop = 5;
			int delRight = delLeft + Resources.maskDel.Width;
			int delBottom = delTop + Resources.maskDel.Height;
			int editLeft = pe.Width - 96 - 5;
			int editTop = 5;
			int editRight = delLeft + Resources.maskEdit.Width;
			int editBottom = editTop + Resources.maskEdit.Height;
			int playLeft = (pe.Width - Resources.maskPlay.Width) / 2;
			int playTop = (pe.Height - Resources.maskPlay.Height) / 2;
			int playRight = playLeft + Resources.maskPlay.Width;
			int playBottom = playTop + Resources.maskPlay.Height;
			if (delLeft < e.X && e.X < delRight && delTop < e.Y && e.Y < delBottom)
			{
				this.toolTip1.Show("Delete", pe, 1000);
			}
			else if (editLeft < e.X && e.X < editRight && editTop < e.Y && e.Y < editBottom)
			{
				this.toolTip1.Show("Edit", pe, 1000);
			}
			else if (playLeft < e.X && e.X < playRight && playTop < e.Y && e.Y < playBottom)
			{
				this.toolTip1.Show("Play", pe, 1000);
			}
		}

		/// <summary>
		/// The old hover target is refreshed so its overlay is erased, and the new one so pe_Paint
		/// draws it.
		/// </summary>
		private void pe_MouseHover(object sender, EventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			PictureEdit oldValue = this.peHover;
			this.peHover = pe;
			if (oldValue != null)
			{
				oldValue.Refresh();
			}
			pe.Refresh();
		}

		/// <summary>
		/// Clears the hover slot and repaints the control that had it, which removes its overlay.
		/// </summary>
		private void pe_MouseLeave(object sender, EventArgs e)
		{
			PictureEdit oldValue = this.peHover;
			this.peHover = null;
			if (oldValue != null)
			{
				oldValue.Refresh();
			}
		}

		/// <summary>
		/// The selected image gets a 5-pixel blue frame drawn as five nested one-pixel rectangles.
		/// The hovered image gets a 100-alpha black veil with the play icon, and for user templates
		/// the edit and delete icons at the spots pe_MouseClick tests.
		/// </summary>
		private void pe_Paint(object sender, PaintEventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			Graphics g = e.Graphics;
			if (pe == this.peSelected)
			{
				g.DrawRectangle(new Pen(Color.RoyalBlue), new Rectangle(0, 0, pe.Width - 1, pe.Height - 1));
				g.DrawRectangle(new Pen(Color.RoyalBlue), new Rectangle(1, 1, pe.Width - 3, pe.Height - 3));
				g.DrawRectangle(new Pen(Color.RoyalBlue), new Rectangle(2, 2, pe.Width - 5, pe.Height - 5));
				g.DrawRectangle(new Pen(Color.RoyalBlue), new Rectangle(3, 3, pe.Width - 7, pe.Height - 7));
				g.DrawRectangle(new Pen(Color.RoyalBlue), new Rectangle(4, 4, pe.Width - 9, pe.Height - 9));
			}
			if (pe == this.peHover)
			{
				g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 0)), new Rectangle(0, 0, pe.Width - 1, pe.Height - 1));
				g.DrawImage(Resources.maskPlay, new System.Drawing.Point((pe.Width - Resources.maskPlay.Width) / 2, (pe.Height - Resources.maskPlay.Height) / 2));
				if (!this.defaultTemplateList.Contains(pe.Properties.NullText))
				{
					g.DrawImage(Resources.maskEdit, new System.Drawing.Point(pe.Width - 96 - 5, 5));
					g.DrawImage(Resources.maskDel, new System.Drawing.Point(pe.Width - 48 - 5, 5));
				}
			}
		}

		/// <summary>
		/// Makes the sender the selection, repaints old and new, and publishes the choice.
		/// templateNameFromScene becomes a path relative to the trade's scene folder, such as
		/// "Horizontal\Name.Xml", which Preview appends to strScenePath. The schedule ratio is "1"
		/// for landscape and "2" for portrait, decided by the front tab, not by which grid the tile
		/// is in.
		/// </summary>
		private void pe_Click(object sender, EventArgs e)
		{
			PictureEdit tempOldValue = this.peSelected;
			this.peSelected = (sender as PictureEdit);
			if (tempOldValue != null)
			{
				tempOldValue.Refresh();
			}
			this.peSelected.Refresh();
			if (this.isHPanelTopLevel)
			{
				XUC_StepPage_2_PlaylistEdit.templateNameFromScene = "Horizontal\\" + this.peSelected.Tag.ToString().Trim() + ".Xml";
				MainForm.DefaultItem.ScreenScale = "1";
                MainForm.currentScale = "1";
			}
			else
			{
				XUC_StepPage_2_PlaylistEdit.templateNameFromScene = "Vertical\\" + this.peSelected.Tag.ToString().Trim() + ".Xml";
				MainForm.DefaultItem.ScreenScale = "2";
                MainForm.currentScale = "2";
			}
			TemplateProperty.TemplateName = this.peSelected.Tag.ToString().Trim();
			XUC_StepPage_Container.strTemplateName = this.peSelected.Tag.ToString().Trim();
			MainForm.DefaultItem.ScreenMode = this.peSelected.Tag.ToString().Trim();
			// The schedule page is cleared before the edit page reloads the template, and the loop
			// size is updated last. Each call goes through the hosting MainForm's step-page
			// container.
			MainForm mainForm = (MainForm)base.FindForm();
			mainForm.xuc_sp_container.xuc_sp_schedule.ClearDataForToStart();
			mainForm.xuc_sp_container.xuc_sp_edit.UpdateTemplate();
			mainForm.xuc_sp_container.xuc_sp_schedule.UpdateLoopAddSize();
			if (this.peSelected != null)
			{
				mainForm.xuc_sp_container.pictureEditNext.Enabled = true;
			}
			else
			{
				mainForm.xuc_sp_container.pictureEditNext.Enabled = false;
			}
		}

		/// <summary>
		/// Opens the template chooser and then the editor. When a new template is saved, it adds a
		/// tile for it to the matching grid, brings that grid forward and relays out. The folder
		/// counts and the culture are captured before the dialogs open, and each count includes
		/// folders that InitTemplates would skip.
		/// </summary>
		private void peAddTemplate_Click(object sender, EventArgs e)
		{
			string[] dir1 = Directory.GetDirectories(MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal");
			string[] dir2 = Directory.GetDirectories(MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical");
			int horizonLength = dir1.Length;
			int verticalLength = dir2.Length;
			string str = MainForm.DEFAULT_CULTURE.ToString();
			Template_Select ts = new Template_Select();
			ts.ShowDialog();
			// Template_Select leaves its choice in TemplateProperty; BeExist true or any result
			// other than OK ends the method with nothing added.
			if (ts.DialogResult == DialogResult.OK && !TemplateProperty.BeExist)
			{
				UserTemplate ut = new UserTemplate();
				if (ut.ShowDialog() == DialogResult.OK)
				{
					XUC_UserTemplate_Test.bSaved = true;
					if (TemplateProperty.Horizon)
					{
						// The tile is built only when the editor has written both Preview.png and
						// the template XML for TemplateProperty.TemplateName.
						string filePath = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + TemplateProperty.TemplateName + "\\Preview.png";
						if (File.Exists(filePath))
						{
							string templatedirectory = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Horizontal\\" + TemplateProperty.TemplateName;
							if (File.Exists(templatedirectory + ".Xml"))
							{
								XmlDocument xmlDoc = new XmlDocument();
								xmlDoc.XmlResolver = null;
								xmlDoc.Load(templatedirectory + ".Xml");
								string templatetype = xmlDoc.SelectSingleNode("TorranoPoster").Attributes["templateType"].Value;
								string width = xmlDoc.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["width"].Value;
								string height = xmlDoc.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["height"].Value;
								PictureEdit pe = new PictureEdit();
								pe.Image = Image.FromFile(filePath.Replace('\\', Path.DirectorySeparatorChar));
								pe.Properties.SizeMode = PictureSizeMode.Zoom;
								pe.Properties.Padding = new System.Windows.Forms.Padding(3);
								pe.Properties.AllowFocused = false;
								pe.Properties.ShowMenu = false;
								pe.Cursor = Cursors.Hand;
								string templateName = TemplateProperty.TemplateName;
								if (string.IsNullOrEmpty(templatetype))
								{
									this.defaultTemplateList.Add(templatedirectory);
								}
								else if (templatetype.Equals("0"))
								{
									this.defaultTemplateList.Add(templatedirectory);
								}
								pe.Tag = templateName;
								pe.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect.TemplateName") + TemplateProperty.TemplateName;
								pe.Properties.NullText = templatedirectory;
								// Sizes here are a square placeholder; TemplatesRefresh, called
								// once the tile is added, resets it to the 16:9 tile and image
								// sizes.
								pe.Width = (this.xsc_H.Width - this.padSize * 6) / 3;
								pe.Height = (this.xsc_H.Width - this.padSize * 6) / 3;
								PictureEdit bgPe = new PictureEdit();
								bgPe.Properties.AllowFocused = false;
								bgPe.Width = (this.xsc_H.Width - this.padSize * 6) / 3;
								bgPe.Height = (this.xsc_H.Width - this.padSize * 6) / 3;
								bgPe.Cursor = Cursors.Hand;
								bgPe.Properties.AllowFocused = false;
								bgPe.Properties.ShowMenu = false;
								bgPe.BorderStyle = BorderStyles.NoBorder;
								pe.Parent = bgPe;
								bgPe.Tag = pe.Tag;
								FileInfo fi = new FileInfo(templatedirectory + ".Xml");
								DateTime dt = fi.LastWriteTime;
								bgPe.Name = width + "*" + height + "." + dt.ToString();
								// Placed as the next slot after all existing folders, but
								// TemplatesRefresh then orders by the XML timestamp, so the final
								// position comes from that time.
								bgPe.Location = new System.Drawing.Point(this.padSize + (horizonLength + 1 - 1) % 3 * (pe.Width + this.padSize * 2), this.padSize + (horizonLength + 1 - 1) / 3 * (pe.Height + this.padSize));
								Label label = new Label();
								label.Text = width + "*" + height;
								label.ForeColor = Color.Black;
								label.Parent = bgPe;
								label.BackColor = Color.Transparent;
								label.Location = new System.Drawing.Point(bgPe.Width / 2 - 40, bgPe.Height - 25);
								bgPe.Controls.Add(label);
								pe.Location = new System.Drawing.Point(0, 0);
								pe.MouseHover += pe_MouseHover;
								pe.MouseLeave += pe_MouseLeave;
								pe.Paint += pe_Paint;
								pe.Click += pe_Click;
								pe.MouseClick += pe_MouseClick;
								// Adding a landscape template switches the page to the landscape
								// grid; the tab images are updated to match after the branch.
								this.isHPanelTopLevel = true;
								this.xsc_H.Controls.Add(bgPe);
								this.xsc_H.VerticalScroll.Value = 0;
								this.xsc_H.BringToFront();
								this.TemplatesRefresh();
							}
						}
					}
					else
					{
						string filePath2 = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + TemplateProperty.TemplateName + "\\Preview.png";
						if (File.Exists(filePath2))
						{
							string templatedirectory2 = MainForm.m_AppPath + "\\SCENE\\" + MainForm.m_Trade + "\\Vertical\\" + TemplateProperty.TemplateName;
							if (File.Exists(templatedirectory2 + ".Xml"))
							{
								XmlDocument xmlDoc2 = new XmlDocument();
								xmlDoc2.XmlResolver = null;
								xmlDoc2.Load(templatedirectory2 + ".Xml");
								string templatetype2 = xmlDoc2.SelectSingleNode("TorranoPoster").Attributes["templateType"].Value;
								string width2 = xmlDoc2.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["width"].Value;
								string height2 = xmlDoc2.SelectSingleNode("/TorranoPoster/Programme /ScreenType").Attributes["height"].Value;
								PictureEdit pe2 = new PictureEdit();
								pe2.Image = Image.FromFile(filePath2.Replace('\\', Path.DirectorySeparatorChar));
								pe2.Properties.SizeMode = PictureSizeMode.Zoom;
								pe2.Properties.Padding = new System.Windows.Forms.Padding(3);
								pe2.Properties.AllowFocused = false;
								pe2.Properties.ShowMenu = false;
								pe2.Cursor = Cursors.Hand;
								string templateName2 = TemplateProperty.TemplateName;
								if (string.IsNullOrEmpty(templatetype2))
								{
									this.defaultTemplateList.Add(templatedirectory2);
								}
								else if (templatetype2.Equals("0"))
								{
									this.defaultTemplateList.Add(templatedirectory2);
								}
								pe2.Tag = templateName2;
								pe2.ToolTip = MainForm.GetString("XUC_StepPage_1_TemplateSelect.TemplateName") + TemplateProperty.TemplateName;
								pe2.Properties.NullText = templatedirectory2;
								pe2.Width = (this.xsc_V.Width - this.padSize * 6) / 3;
								pe2.Height = (this.xsc_V.Width - this.padSize * 6) / 3;
								PictureEdit bgPe2 = new PictureEdit();
								bgPe2.Properties.AllowFocused = false;
								bgPe2.Width = (this.xsc_H.Width - this.padSize * 6) / 3;
								bgPe2.Height = (this.xsc_H.Width - this.padSize * 6) / 3;
								bgPe2.Cursor = Cursors.Hand;
								bgPe2.Properties.AllowFocused = false;
								bgPe2.Properties.ShowMenu = false;
								bgPe2.BorderStyle = BorderStyles.NoBorder;
								pe2.Parent = bgPe2;
								bgPe2.Tag = pe2.Tag;
								FileInfo fi2 = new FileInfo(templatedirectory2 + ".Xml");
								DateTime dt2 = fi2.LastWriteTime;
								bgPe2.Name = width2 + "*" + height2 + "." + dt2.ToString();
								bgPe2.Location = new System.Drawing.Point(this.padSize + (verticalLength + 1 - 1) % 3 * (pe2.Width + this.padSize), this.padSize + (verticalLength + 1 - 1) / 3 * (pe2.Height + this.padSize));
								Label label2 = new Label();
								label2.Text = width2 + "*" + height2;
								label2.ForeColor = Color.Black;
								label2.Parent = bgPe2;
								label2.BackColor = Color.Transparent;
								label2.Location = new System.Drawing.Point(bgPe2.Width / 2 - 40, bgPe2.Height - 25);
								bgPe2.Controls.Add(label2);
								pe2.Location = new System.Drawing.Point(0, 0);
								pe2.MouseHover += pe_MouseHover;
								pe2.MouseLeave += pe_MouseLeave;
								pe2.Paint += pe_Paint;
								pe2.Click += pe_Click;
								pe2.MouseClick += pe_MouseClick;
								// The portrait branch switches to the portrait grid and brings it
								// forward before the tile is added.
								this.isHPanelTopLevel = false;
								this.xsc_V.VerticalScroll.Value = 0;
								this.xsc_V.BringToFront();
								this.xsc_V.Controls.Add(bgPe2);
								this.TemplatesRefresh();
							}
						}
					}
					// Uses the culture read at the start; the highlighted image follows
					// isHPanelTopLevel as set by whichever branch ran.
					switch (str)
					{
					case "zh-CN":
						if (this.isHPanelTopLevel)
						{
							this.pictureEditTabH.Image = Resources.HorizontalTemplateSelect;
							this.pictureEditTabV.Image = Resources.VerticalTemplate;
						}
						else
						{
							this.pictureEditTabH.Image = Resources.HorizontalTemplate;
							this.pictureEditTabV.Image = Resources.VerticalTemplateSelect;
						}
						break;
					default:
						if (this.isHPanelTopLevel)
						{
							this.pictureEditTabH.Image = Resources.HorizontalTemplateSelect_en;
							this.pictureEditTabV.Image = Resources.VerticalTemplate_en;
						}
						else
						{
							this.pictureEditTabH.Image = Resources.HorizontalTemplate_en;
							this.pictureEditTabV.Image = Resources.VerticalTemplateSelect_en;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Deletes the selected tile's template after confirmation and selects the first tile of
		/// the front grid again; unlike the overlay delete, no TemplatesRefresh follows.
		/// </summary>
		private void peDelTemplate_Click(object sender, EventArgs e)
		{
			if (this.peSelected != null)
			{
				MessageBoxB mb = new MessageBoxB(MainForm.GetString("XUC_StepPage_1_TemplateSelect.DeleteTemplate"), MainForm.GetString("Tips"), 0);
				if (mb.ShowDialog() == DialogResult.OK)
				{
					this.DelTemplate(this.peSelected.Tag.ToString());
					this.InitSelectTemplate();
				}
			}
		}

		/// <summary>
		/// Reads the selected template's XML and builds one DataTable per media area, with enable
		/// flags on a fresh ScheduleItem. It then opens PreviewForm, whose constructor reports
		/// through canPreview whether the dialog may be shown.
		/// </summary>
		private void Preview()
		{
			DataSet dataset = new DataSet();
			ScheduleItem si = new ScheduleItem();
			MainForm mainForm = (MainForm)base.FindForm();
			if (TemplateProperty.Horizon)
			{
				si.ScreenScale = "1";
			}
			else
			{
				si.ScreenScale = "2";
			}
			// A missing or unparsable template file skips all table building; a load failure is
			// swallowed and only clears IsLoad.
			if (File.Exists(this.strScenePath + XUC_StepPage_2_PlaylistEdit.templateNameFromScene))
			{
				XmlDocument document = new XmlDocument();
				document.XmlResolver = null;
				bool IsLoad = true;
				try
				{
					document.Load(this.strScenePath + XUC_StepPage_2_PlaylistEdit.templateNameFromScene);
				}
				catch
				{
					IsLoad = false;
				}
				if (IsLoad)
				{
					string str = this.strScenePath + XUC_StepPage_2_PlaylistEdit.templateNameFromScene;
					// Dropping the extension yields the template folder: "...\Horizontal\Name.Xml"
					// becomes "...\Horizontal\Name", where Bg.jpg and the ImageN.png files are
					// looked for.
					str = str.Substring(0, str.LastIndexOf('.'));
					// Table names carry the schedule item's Id, so tables for different items can
					// share one DataSet.
					string tableNamePrefix = si.Id.ToString() + "_";
					XmlNode tmpNode = document.SelectNodes("/TorranoPoster/Programme/ScreenType")[0];
					// Both screen dimensions must parse as integers, since Convert.ToInt32 throws
					// FormatException otherwise.
					Convert.ToInt32(tmpNode.Attributes["width"].Value);
					Convert.ToInt32(tmpNode.Attributes["height"].Value);
					foreach (XmlNode node in document.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
					{
						// Any area whose name starts with "Bg" creates a table named with the same
						// "bgdGridControl" suffix, so a second such area would make Tables.Add
						// throw DuplicateNameException.
						if (node.Attributes["name"].Value.StartsWith("Bg"))
						{
							si.is_bgdEnabled = true;
							DataTable dataTable = new DataTable(tableNamePrefix + "bgdGridControl");
							dataTable.Columns.Add("sequenceNumber", typeof(string));
							dataTable.Columns.Add("previewImage", typeof(Image));
							dataTable.Columns.Add("imageFile", typeof(string));
							dataTable.Columns.Add("intervalTime", typeof(string));
							dataTable.Columns.Add("transferIcon", typeof(Image));
							dataTable.Columns.Add("imageFileFull", typeof(string));
							dataTable.Columns.Add("transferMode", typeof(int));
							dataset.Tables.Add(dataTable);
							DataRow dataRow = dataTable.NewRow();
							string imgPath = str + "\\Bg.jpg";
							string path = System.Windows.Forms.Application.StartupPath + "\\buffer\\newBackground.jpg";
							// The background goes through Utilities.GetNewBG with a target in the
							// buffer folder, and its returned path feeds every column of the row.
							path = Utilities.GetNewBG(imgPath, path);
							dataRow["sequenceNumber"] = 1;
							dataRow["previewImage"] = Utilities.GetPreviewImage(path, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFile"] = Utilities.RemovePath(path);
							dataRow["transferIcon"] = Utilities.GetPreviewImage(path, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFileFull"] = path;
							dataRow["transferMode"] = Settings.Default.DefaultSlideMode;
							// Image extensions get the default still interval and slide-mode icon;
							// anything else is timed as video and gets the inactive mode 26 icon.
							if ((path.ToLower().EndsWith(".jpg") || path.ToLower().EndsWith(".jpeg") || path.ToLower().EndsWith(".bmp") || path.ToLower().EndsWith(".png")) || path.ToLower().EndsWith(".gif"))
							{
								int intervalSeconds = Settings.Default.DefaultImageInterval;
								// Seconds become hh:mm:ss: 3725 gives 3725 / 3600 = 1, 125 / 60 =
								// 2 and 3725 % 60 = 5, so "01:02:05".
								dataRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", intervalSeconds / 3600, intervalSeconds % 3600 / 60, intervalSeconds % 60);
								// The icon resource is looked up by a two-digit mode number, so
								// mode 3 reads "Transfer_Mode_03" and replaces the thumbnail
								// stored a few lines above.
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Settings.Default.DefaultSlideMode));
							}
							else
							{
								dataRow["intervalTime"] = ((MainForm)base.FindForm()).GetVideoLength(path);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
							}
							dataTable.Rows.Add(dataRow);
						}
					}
					// Video areas get an empty table; each Image1 to Image4 area gets one row for
					// its fixed ImageN.png. Those paths always end in .png, so the image branch is
					// always taken for them.
					foreach (XmlNode node in document.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
					{
						if (node.Attributes["name"].Value == "Video")
						{
							si.is_vidEnabled = true;
							DataTable dataTable = new DataTable(tableNamePrefix + "vidGridControl");
							dataTable.Columns.Add("sequenceNumber", typeof(string));
							dataTable.Columns.Add("previewImage", typeof(Image));
							dataTable.Columns.Add("imageFile", typeof(string));
							dataTable.Columns.Add("intervalTime", typeof(string));
							dataTable.Columns.Add("transferIcon", typeof(Image));
							dataTable.Columns.Add("imageFileFull", typeof(string));
							dataTable.Columns.Add("transferMode", typeof(int));
							dataset.Tables.Add(dataTable);
						}
						else if (node.Attributes["name"].Value == "Image1")
						{
							si.is_img1Enabled = true;
							DataTable dataTable = new DataTable(tableNamePrefix + "img1GridControl");
							dataTable.Columns.Add("sequenceNumber", typeof(string));
							dataTable.Columns.Add("previewImage", typeof(Image));
							dataTable.Columns.Add("imageFile", typeof(string));
							dataTable.Columns.Add("intervalTime", typeof(string));
							dataTable.Columns.Add("transferIcon", typeof(Image));
							dataTable.Columns.Add("imageFileFull", typeof(string));
							dataTable.Columns.Add("transferMode", typeof(int));
							dataset.Tables.Add(dataTable);
							DataRow dataRow = dataTable.NewRow();
							string imgPath = str + "\\Image1.png";
							dataRow["sequenceNumber"] = 1;
							dataRow["previewImage"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFile"] = Utilities.RemovePath(imgPath);
							dataRow["transferIcon"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFileFull"] = imgPath;
							dataRow["transferMode"] = Settings.Default.DefaultSlideMode;
							if ((imgPath.ToLower().EndsWith(".jpg") || imgPath.ToLower().EndsWith(".jpeg") || imgPath.ToLower().EndsWith(".bmp") || imgPath.ToLower().EndsWith(".png")) || imgPath.ToLower().EndsWith(".gif"))
							{
								int intervalSeconds = Settings.Default.DefaultImageInterval;
								dataRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", intervalSeconds / 3600, intervalSeconds % 3600 / 60, intervalSeconds % 60);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Settings.Default.DefaultSlideMode));
							}
							else
							{
								dataRow["intervalTime"] = ((MainForm)base.FindForm()).GetVideoLength(imgPath);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
							}
							dataTable.Rows.Add(dataRow);
						}
						else if (node.Attributes["name"].Value == "Image2")
						{
							si.is_img2Enabled = true;
							DataTable dataTable = new DataTable(tableNamePrefix + "img2GridControl");
							dataTable.Columns.Add("sequenceNumber", typeof(string));
							dataTable.Columns.Add("previewImage", typeof(Image));
							dataTable.Columns.Add("imageFile", typeof(string));
							dataTable.Columns.Add("intervalTime", typeof(string));
							dataTable.Columns.Add("transferIcon", typeof(Image));
							dataTable.Columns.Add("imageFileFull", typeof(string));
							dataTable.Columns.Add("transferMode", typeof(int));
							dataset.Tables.Add(dataTable);
							DataRow dataRow = dataTable.NewRow();
							string imgPath = str + "\\Image2.png";
							dataRow["sequenceNumber"] = 1;
							dataRow["previewImage"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFile"] = Utilities.RemovePath(imgPath);
							dataRow["transferIcon"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFileFull"] = imgPath;
							dataRow["transferMode"] = Settings.Default.DefaultSlideMode;
							if ((imgPath.ToLower().EndsWith(".jpg") || imgPath.ToLower().EndsWith(".jpeg") || imgPath.ToLower().EndsWith(".bmp") || imgPath.ToLower().EndsWith(".png")) || imgPath.ToLower().EndsWith(".gif"))
							{
								int intervalSeconds = Settings.Default.DefaultImageInterval;
								dataRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", intervalSeconds / 3600, intervalSeconds % 3600 / 60, intervalSeconds % 60);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Settings.Default.DefaultSlideMode));
							}
							else
							{
								dataRow["intervalTime"] = ((MainForm)base.FindForm()).GetVideoLength(imgPath);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
							}
							dataTable.Rows.Add(dataRow);
						}
						else if (node.Attributes["name"].Value == "Image3")
						{
							si.is_img3Enabled = true;
							DataTable dataTable = new DataTable(tableNamePrefix + "img3GridControl");
							dataTable.Columns.Add("sequenceNumber", typeof(string));
							dataTable.Columns.Add("previewImage", typeof(Image));
							dataTable.Columns.Add("imageFile", typeof(string));
							dataTable.Columns.Add("intervalTime", typeof(string));
							dataTable.Columns.Add("transferIcon", typeof(Image));
							dataTable.Columns.Add("imageFileFull", typeof(string));
							dataTable.Columns.Add("transferMode", typeof(int));
							dataset.Tables.Add(dataTable);
							DataRow dataRow = dataTable.NewRow();
							string imgPath = str + "\\Image3.png";
							dataRow["sequenceNumber"] = 1;
							dataRow["previewImage"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFile"] = Utilities.RemovePath(imgPath);
							dataRow["transferIcon"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFileFull"] = imgPath;
							dataRow["transferMode"] = Settings.Default.DefaultSlideMode;
							if ((imgPath.ToLower().EndsWith(".jpg") || imgPath.ToLower().EndsWith(".jpeg") || imgPath.ToLower().EndsWith(".bmp") || imgPath.ToLower().EndsWith(".png")) || imgPath.ToLower().EndsWith(".gif"))
							{
								int intervalSeconds = Settings.Default.DefaultImageInterval;
								dataRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", intervalSeconds / 3600, intervalSeconds % 3600 / 60, intervalSeconds % 60);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Settings.Default.DefaultSlideMode));
							}
							else
							{
								dataRow["intervalTime"] = ((MainForm)base.FindForm()).GetVideoLength(imgPath);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
							}
							dataTable.Rows.Add(dataRow);
						}
						else if (node.Attributes["name"].Value == "Image4")
						{
							si.is_img4Enabled = true;
							DataTable dataTable = new DataTable(tableNamePrefix + "img4GridControl");
							dataTable.Columns.Add("sequenceNumber", typeof(string));
							dataTable.Columns.Add("previewImage", typeof(Image));
							dataTable.Columns.Add("imageFile", typeof(string));
							dataTable.Columns.Add("intervalTime", typeof(string));
							dataTable.Columns.Add("transferIcon", typeof(Image));
							dataTable.Columns.Add("imageFileFull", typeof(string));
							dataTable.Columns.Add("transferMode", typeof(int));
							dataset.Tables.Add(dataTable);
							DataRow dataRow = dataTable.NewRow();
							string imgPath = str + "\\Image4.png";
							dataRow["sequenceNumber"] = 1;
							dataRow["previewImage"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFile"] = Utilities.RemovePath(imgPath);
							dataRow["transferIcon"] = Utilities.GetPreviewImage(imgPath, 48, 48, RotateFlipType.RotateNoneFlipNone);
							dataRow["imageFileFull"] = imgPath;
							dataRow["transferMode"] = Settings.Default.DefaultSlideMode;
							if ((imgPath.ToLower().EndsWith(".jpg") || imgPath.ToLower().EndsWith(".jpeg") || imgPath.ToLower().EndsWith(".bmp") || imgPath.ToLower().EndsWith(".png")) || imgPath.ToLower().EndsWith(".gif"))
							{
								int intervalSeconds = Settings.Default.DefaultImageInterval;
								dataRow["intervalTime"] = string.Format("{0:d2}:{1:d2}:{2:d2}", intervalSeconds / 3600, intervalSeconds % 3600 / 60, intervalSeconds % 60);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}", Settings.Default.DefaultSlideMode));
							}
							else
							{
								dataRow["intervalTime"] = ((MainForm)base.FindForm()).GetVideoLength(imgPath);
								dataRow["transferIcon"] = Resources.ResourceManager.GetObject(string.Format("Transfer_Mode_{0:d2}_Inactive", 26));
							}
							dataTable.Rows.Add(dataRow);
						}
					}
					foreach (XmlNode node in document.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
					{
						if (node.Attributes["name"].Value == "Text")
						{
							si.is_textEnabled = true;
						}
					}
					foreach (XmlNode node in document.SelectNodes("/TorranoPoster/Programme/Screen/Area"))
					{
						if (node.Attributes["name"].Value == "Date")
						{
							// The chained assignment sets both the enable flag and the assigned
							// flag to true.
							si.is_dateEnabled = (si.IsDateAssigned = true);
						}
						else if (node.Attributes["name"].Value == "Timer")
						{
							si.is_timeEnabled = (si.IsTimeAssigned = true);
						}
					}
				}
			}
			bool canPreview = false;
			PreviewForm pf = new PreviewForm(MainForm.DefaultItem, MainForm.m_DataSet, out canPreview);
			if (canPreview)
			{
				pf.ShowDialog(this);
				// Toggling TopMost on and off brings the host form back in front after the modal
				// preview closes, without leaving it topmost.
				base.FindForm().TopMost = true;
				base.FindForm().TopMost = false;
			}
		}

		/// <summary>
		/// Shared hover handler for the toolbar buttons; it uses the same peHover slot as the
		/// tiles, so hovering a button clears any tile overlay.
		/// </summary>
		private void peAddTemplate_MouseHover(object sender, EventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			PictureEdit oldValue = this.peHover;
			this.peHover = pe;
			if (oldValue != null)
			{
				oldValue.Refresh();
			}
			pe.Refresh();
		}

		private void peAddTemplate_MouseLeave(object sender, EventArgs e)
		{
			PictureEdit oldValue = this.peHover;
			this.peHover = null;
			if (oldValue != null)
			{
				oldValue.Refresh();
			}
		}

		/// <summary>
		/// Hovered toolbar buttons get a 200-alpha gray rounded rectangle of radius 5 painted over
		/// their image.
		/// </summary>
		private void peAddTemplate_Paint(object sender, PaintEventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			if (pe == this.peHover)
			{
				Graphics g = e.Graphics;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				GraphicsPath gp = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, pe.Width - 1, pe.Height - 2), 5);
				g.FillPath(new SolidBrush(Color.FromArgb(200, (int)Color.Gray.R, (int)Color.Gray.G, (int)Color.Gray.B)), gp);
			}
		}

		/// <summary>
		/// Opens the resolution chooser for the current orientation; after OK, TemplatesRefresh
		/// filters again against Utilities.HResolution or VResolution.
		/// </summary>
		private void pictureEditSelect_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ResolutionSelect ut = new ResolutionSelect(this.isHPanelTopLevel);
				if (ut.ShowDialog() == DialogResult.OK)
				{
					this.TemplatesRefresh();
				}
			}
		}

		private void pictureEditSelect_MouseHover(object sender, EventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			PictureEdit oldValue = this.peHover;
			this.peHover = pe;
			if (oldValue != null)
			{
				oldValue.Refresh();
			}
			pe.Refresh();
		}

		private void pictureEditSelect_MouseLeave(object sender, EventArgs e)
		{
			PictureEdit oldValue = this.peHover;
			this.peHover = null;
			if (oldValue != null)
			{
				oldValue.Refresh();
			}
		}

		private void pictureEditSelect_Paint(object sender, PaintEventArgs e)
		{
			PictureEdit pe = sender as PictureEdit;
			if (pe == this.peHover)
			{
				Graphics g = e.Graphics;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				GraphicsPath gp = Utilities.CreateRoundedRectanglePath(new Rectangle(0, 0, pe.Width - 1, pe.Height - 2), 5);
				g.FillPath(new SolidBrush(Color.FromArgb(200, (int)Color.Gray.R, (int)Color.Gray.G, (int)Color.Gray.B)), gp);
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns toolTip1, before the base control disposes
		/// itself and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The top toolbar is docked at 45 pixels, which is the 45 subtracted from the page height
		/// in SetPanelStyle and panelControlMain_Paint. Of its buttons, only Add, the resolution
		/// selector and the two orientation tabs start visible.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panelControlMain = new DevExpress.XtraEditors.PanelControl();
			this.panelControlTop = new DevExpress.XtraEditors.PanelControl();
			this.pictureEditSelect = new DevExpress.XtraEditors.PictureEdit();
			this.pictureEditTabOnline = new DevExpress.XtraEditors.PictureEdit();
			this.pictureEditTabV = new DevExpress.XtraEditors.PictureEdit();
			this.pictureEditTabH = new DevExpress.XtraEditors.PictureEdit();
			this.peDelTemplate = new DevExpress.XtraEditors.PictureEdit();
			this.peOutTemplate = new DevExpress.XtraEditors.PictureEdit();
			this.peImportTemplate = new DevExpress.XtraEditors.PictureEdit();
			this.peAddTemplate = new DevExpress.XtraEditors.PictureEdit();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).BeginInit();
			this.panelControlTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditSelect.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditTabOnline.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditTabV.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditTabH.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.peDelTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.peOutTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.peImportTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.peAddTemplate.Properties)).BeginInit();
			this.SuspendLayout();
			this.panelControlMain.Appearance.BackColor = System.Drawing.Color.FromArgb(227, 227, 227);
			this.panelControlMain.Appearance.Options.UseBackColor = true;
			this.panelControlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControlMain.Location = new System.Drawing.Point(0, 45);
			this.panelControlMain.Name = "panelControlMain";
			this.panelControlMain.Size = new System.Drawing.Size(749, 429);
			this.panelControlMain.TabIndex = 2;
			this.panelControlMain.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlMain_Paint);
			this.panelControlTop.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.panelControlTop.Appearance.Options.UseBackColor = true;
			this.panelControlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlTop.Controls.Add(this.pictureEditSelect);
			this.panelControlTop.Controls.Add(this.pictureEditTabOnline);
			this.panelControlTop.Controls.Add(this.pictureEditTabV);
			this.panelControlTop.Controls.Add(this.pictureEditTabH);
			this.panelControlTop.Controls.Add(this.peDelTemplate);
			this.panelControlTop.Controls.Add(this.peOutTemplate);
			this.panelControlTop.Controls.Add(this.peImportTemplate);
			this.panelControlTop.Controls.Add(this.peAddTemplate);
			this.panelControlTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControlTop.Location = new System.Drawing.Point(0, 0);
			this.panelControlTop.Name = "panelControlTop";
			this.panelControlTop.Size = new System.Drawing.Size(749, 45);
			this.panelControlTop.TabIndex = 3;
			this.pictureEditSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureEditSelect.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureEditSelect.EditValue = global::SyriTor.Properties.Resources.selectResolution;
			this.pictureEditSelect.Location = new System.Drawing.Point(666, 11);
			this.pictureEditSelect.Name = "pictureEditSelect";
			this.pictureEditSelect.Properties.AllowFocused = false;
			this.pictureEditSelect.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pictureEditSelect.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEditSelect.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEditSelect.Properties.ShowMenu = false;
			this.pictureEditSelect.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.pictureEditSelect.Size = new System.Drawing.Size(37, 34);
			this.pictureEditSelect.TabIndex = 4;
			this.pictureEditSelect.Tag = "Del";
			this.pictureEditSelect.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureEditSelect_Paint);
			this.pictureEditSelect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureEditSelect_MouseClick);
			this.pictureEditSelect.MouseLeave += new System.EventHandler(this.pictureEditSelect_MouseLeave);
			this.pictureEditSelect.MouseHover += new System.EventHandler(this.pictureEditSelect_MouseHover);
			this.pictureEditTabOnline.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureEditTabOnline.EditValue = global::SyriTor.Properties.Resources.OnlineTemplate;
			this.pictureEditTabOnline.Location = new System.Drawing.Point(362, 3);
			this.pictureEditTabOnline.Name = "pictureEditTabOnline";
			this.pictureEditTabOnline.Properties.AllowFocused = false;
			this.pictureEditTabOnline.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pictureEditTabOnline.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEditTabOnline.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEditTabOnline.Properties.ShowMenu = false;
			this.pictureEditTabOnline.Size = new System.Drawing.Size(175, 48);
			this.pictureEditTabOnline.TabIndex = 6;
			this.pictureEditTabOnline.Tag = "O";
			this.pictureEditTabOnline.Visible = false;
			this.pictureEditTabOnline.Click += new System.EventHandler(this.pictureEditTab_Click);
			this.pictureEditTabV.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureEditTabV.EditValue = global::SyriTor.Properties.Resources.VerticalTemplate;
			this.pictureEditTabV.Location = new System.Drawing.Point(181, 3);
			this.pictureEditTabV.Name = "pictureEditTabV";
			this.pictureEditTabV.Properties.AllowFocused = false;
			this.pictureEditTabV.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pictureEditTabV.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEditTabV.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEditTabV.Properties.ShowMenu = false;
			this.pictureEditTabV.Size = new System.Drawing.Size(175, 48);
			this.pictureEditTabV.TabIndex = 5;
			this.pictureEditTabV.Tag = "V";
			this.pictureEditTabV.Click += new System.EventHandler(this.pictureEditTab_Click);
			this.pictureEditTabH.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureEditTabH.EditValue = global::SyriTor.Properties.Resources.HorizontalTemplateSelect;
			this.pictureEditTabH.Location = new System.Drawing.Point(0, 3);
			this.pictureEditTabH.Name = "pictureEditTabH";
			this.pictureEditTabH.Properties.AllowFocused = false;
			this.pictureEditTabH.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pictureEditTabH.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEditTabH.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEditTabH.Properties.ShowMenu = false;
			this.pictureEditTabH.Size = new System.Drawing.Size(175, 48);
			this.pictureEditTabH.TabIndex = 4;
			this.pictureEditTabH.Tag = "H";
			this.pictureEditTabH.Click += new System.EventHandler(this.pictureEditTab_Click);
			this.peDelTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.peDelTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.peDelTemplate.EditValue = global::SyriTor.Properties.Resources.selectDel;
			this.peDelTemplate.Location = new System.Drawing.Point(540, 11);
			this.peDelTemplate.Name = "peDelTemplate";
			this.peDelTemplate.Properties.AllowFocused = false;
			this.peDelTemplate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.peDelTemplate.Properties.Appearance.Options.UseBackColor = true;
			this.peDelTemplate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.peDelTemplate.Properties.ShowMenu = false;
			this.peDelTemplate.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.peDelTemplate.Size = new System.Drawing.Size(37, 34);
			this.peDelTemplate.TabIndex = 3;
			this.peDelTemplate.Tag = "Del";
			this.peDelTemplate.ToolTip = "Delete";
			this.peDelTemplate.Visible = false;
			this.peDelTemplate.Click += new System.EventHandler(this.peDelTemplate_Click);
			this.peDelTemplate.Paint += new System.Windows.Forms.PaintEventHandler(this.peAddTemplate_Paint);
			this.peDelTemplate.MouseLeave += new System.EventHandler(this.peAddTemplate_MouseLeave);
			this.peDelTemplate.MouseHover += new System.EventHandler(this.peAddTemplate_MouseHover);
			this.peOutTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.peOutTemplate.EditValue = global::SyriTor.Properties.Resources.selectOut;
			this.peOutTemplate.Location = new System.Drawing.Point(580, 11);
			this.peOutTemplate.Name = "peOutTemplate";
			this.peOutTemplate.Properties.AllowFocused = false;
			this.peOutTemplate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.peOutTemplate.Properties.Appearance.Options.UseBackColor = true;
			this.peOutTemplate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.peOutTemplate.Properties.ShowMenu = false;
			this.peOutTemplate.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.peOutTemplate.Size = new System.Drawing.Size(37, 34);
			this.peOutTemplate.TabIndex = 2;
			this.peOutTemplate.Tag = "Out";
			this.peOutTemplate.ToolTip = "OutPut";
			this.peOutTemplate.Visible = false;
			this.peOutTemplate.Paint += new System.Windows.Forms.PaintEventHandler(this.peAddTemplate_Paint);
			this.peOutTemplate.MouseLeave += new System.EventHandler(this.peAddTemplate_MouseLeave);
			this.peOutTemplate.MouseHover += new System.EventHandler(this.peAddTemplate_MouseHover);
			this.peImportTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.peImportTemplate.EditValue = global::SyriTor.Properties.Resources.selectIn;
			this.peImportTemplate.Location = new System.Drawing.Point(623, 11);
			this.peImportTemplate.Name = "peImportTemplate";
			this.peImportTemplate.Properties.AllowFocused = false;
			this.peImportTemplate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.peImportTemplate.Properties.Appearance.Options.UseBackColor = true;
			this.peImportTemplate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.peImportTemplate.Properties.ShowMenu = false;
			this.peImportTemplate.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.peImportTemplate.Size = new System.Drawing.Size(37, 34);
			this.peImportTemplate.TabIndex = 1;
			this.peImportTemplate.Tag = "In";
			this.peImportTemplate.ToolTip = "Import";
			this.peImportTemplate.Visible = false;
			this.peImportTemplate.Paint += new System.Windows.Forms.PaintEventHandler(this.peAddTemplate_Paint);
			this.peImportTemplate.MouseLeave += new System.EventHandler(this.peAddTemplate_MouseLeave);
			this.peImportTemplate.MouseHover += new System.EventHandler(this.peAddTemplate_MouseHover);
			this.peAddTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.peAddTemplate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.peAddTemplate.EditValue = global::SyriTor.Properties.Resources.selectAdd;
			this.peAddTemplate.Location = new System.Drawing.Point(705, 11);
			this.peAddTemplate.Name = "peAddTemplate";
			this.peAddTemplate.Properties.AllowFocused = false;
			this.peAddTemplate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.peAddTemplate.Properties.Appearance.Options.UseBackColor = true;
			this.peAddTemplate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.peAddTemplate.Properties.ShowMenu = false;
			this.peAddTemplate.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.peAddTemplate.Size = new System.Drawing.Size(37, 34);
			this.peAddTemplate.TabIndex = 0;
			this.peAddTemplate.Tag = "Add";
			this.peAddTemplate.ToolTip = "Add";
			this.peAddTemplate.Click += new System.EventHandler(this.peAddTemplate_Click);
			this.peAddTemplate.Paint += new System.Windows.Forms.PaintEventHandler(this.peAddTemplate_Paint);
			this.peAddTemplate.MouseLeave += new System.EventHandler(this.peAddTemplate_MouseLeave);
			this.peAddTemplate.MouseHover += new System.EventHandler(this.peAddTemplate_MouseHover);
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panelControlMain);
			this.Controls.Add(this.panelControlTop);
			this.Name = "XUC_StepPage_1_TemplateSelect";
			this.Size = new System.Drawing.Size(749, 474);
			((System.ComponentModel.ISupportInitialize)(this.panelControlMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlTop)).EndInit();
			this.panelControlTop.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureEditSelect.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditTabOnline.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditTabV.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEditTabH.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.peDelTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.peOutTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.peImportTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.peAddTemplate.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
