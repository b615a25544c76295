/*
 * Shows a vertical schedule timeline. Each DataTable in the supplied DataSet is one time slot: its
 * first row holds the slot's Position, StartTime, EndTime and TimeTotal, and its later rows are
 * items shown as thumbnails. UpdataData stores the DataSet, and UpdateTimeTotalData and
 * UpdateSchedule then rebuild the children of the left total panel and of the scrollable schedule
 * area; both do nothing while no DataSet is stored. panelControlTimeAxis_Paint redraws the axis
 * and labels from the same DataSet, and all three multiply the scale factors kept by UpdateSize
 * into their positions and sizes.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SyriTor.PackageCore;
using SyriTor.Properties;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace SyriTor
{
	public class XUC_OupPutTimeAxis : XtraUserControl
	{
		public delegate void TimeAxisMouseMoveHandel(object sender, EventArgs e);

		/// <summary>
		/// Offset unit, in pixels, that the layout code multiplies by 2, 3, 4 or 6 to place labels,
		/// icons and markers relative to a slot's top.
		/// </summary>
		private static int timePointRadious = 7;

		/// <summary>
		/// Vertical height in pixels of one time slot at scale 1.0; slot i starts 60 * i pixels
		/// below the first.
		/// </summary>
		private static int timeAxisPer = 60;

		private static int timeAxisX = 48;

		private static int timeAxisY = 10;

		/// <summary>
		/// Baseline Y of the first slot, 22 pixels at scale 1.0.
		/// </summary>
		private static int timeOriginalPoint = XUC_OupPutTimeAxis.timeAxisY + 12;

		/// <summary>
		/// Set by peNext clicks to 1 (Tag "1") or 0 (Tag "2") before the event fires; construction
		/// and ResetData put it back to 9.
		/// </summary>
		private int _TimerMousePosition;

		/// <summary>
		/// Counts UpdateSize calls; only the first call takes the branch that sets the baseline
		/// size.
		/// </summary>
		private int initOrUpdate;

		private int oldWidth;

		private int oldHeight;

		private int newWidth;

		private int newHeight;

		/// <summary>
		/// Scale factors for newly built controls, never left below 1.0 once UpdateSize has run.
		/// </summary>
		private double widthScale;

		private double heightScale;

		/// <summary>
		/// Thumbnail currently under the mouse; proAdd_Paint draws the overlay only on this one,
		/// and proAdd_MouseClick accepts clicks only on it.
		/// </summary>
		private PictureEdit peHover;

		private Graphics g;

		private int curAddTimeAxisCount;

		private int curAddProCount;

		private Font timeFont;

		private SolidBrush timeHeadBrush;

		private SolidBrush timeBrush;

		/// <summary>
		/// Source of every slot and item drawn; it is replaced, not copied, by UpdataData.
		/// </summary>
		private DataSet dsTimeAxis;

		/// <summary>
		/// Side length of the square, centred on a thumbnail, that accepts a preview click.
		/// </summary>
		private int previewPlayWH = 30;

		private IContainer components = null;

		private PanelControl panelControlTimer;

		private XtraScrollableControl xtraScrollableControlSchedule;

		private PanelControl panelControlTimeAxis;

		private PanelControl panelControlTimeTotal;

		private PictureEdit peNext;

		public int TimerMousePosition
		{
			get
			{
				return this._TimerMousePosition;
			}
		}

		public int CurAddTimeAxisCount
		{
			get
			{
				return this.curAddTimeAxisCount;
			}
			set
			{
				this.curAddTimeAxisCount = value;
			}
		}

		/// <summary>
		/// Raised by peNext clicks so a listener can read TimerMousePosition.
		/// </summary>
		public event XUC_OupPutTimeAxis.TimeAxisMouseMoveHandel UserControlTimeAxisMouseMove;

		public XUC_OupPutTimeAxis()
		{
			this.InitializeComponent();
			// ResizeRedraw makes a resize repaint the whole control, so the axis image, stretched
			// to the panel height in the paint handler, follows the new height; double buffering
			// avoids flicker while the overlays repaint.
			base.SetStyle(ControlStyles.UserPaint, true);
			base.SetStyle(ControlStyles.ResizeRedraw, true);
			base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			base.SetStyle(ControlStyles.Selectable, true);
			this.InitData();
		}

		private void InitData()
		{
			this._TimerMousePosition = 9;
			this.timeFont = new Font("幼圆", 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			this.timeHeadBrush = new SolidBrush(Color.Black);
			this.timeBrush = new SolidBrush(Color.Blue);
			this.peNext.Visible = false;
		}

		/// <summary>
		/// Tag selects the role of this instance, "1" for the bottom (down) button and "2" for the
		/// top (up) one; Tag must be set before this and the other Tag-based methods run, since
		/// ToString is called on it directly.
		/// </summary>
		public void ApplyLanguage()
		{
			if (base.Tag.ToString() == "1")
			{
				this.peNext.ToolTip = MainForm.GetString("XUC_OutPutTimeAxis.downToolTip");
				return;
			}
			if (base.Tag.ToString() == "2")
			{
				this.peNext.ToolTip = MainForm.GetString("XUC_OutPutTimeAxis.upToolTip");
			}
		}

		/// <summary>
		/// Empties the DataSet's table collection in place, so any other holder of the same DataSet
		/// also sees it emptied.
		/// </summary>
		public void ResetData()
		{
			this._TimerMousePosition = 9;
			if (this.dsTimeAxis != null)
			{
				this.dsTimeAxis.Tables.Clear();
			}
			this.xtraScrollableControlSchedule.Controls.Clear();
			this.panelControlTimeTotal.Controls.Clear();
			this.peNext.Visible = false;
		}

		/// <summary>
		/// CurAddTimeAxisCount ends up equal to the number of slots in the new DataSet.
		/// </summary>
		public void UpdataData(DataSet tempDS)
		{
			this.dsTimeAxis = tempDS;
			this.curAddTimeAxisCount = this.dsTimeAxis.Tables.Count;
		}

		/// <summary>
		/// With Tag "1" the down button sits 35 pixels above the axis panel's bottom and follows
		/// IsShow; any other Tag puts the up button at (38, 6) and always shows it, ignoring
		/// IsShow.
		/// </summary>
		public void UpdateShowImg(bool IsShow)
		{
			if (base.Tag.ToString() == "1")
			{
				this.peNext.Image = Resources.bottomDown;
				this.peNext.Location = new Point(XUC_OupPutTimeAxis.timeAxisX - 10, this.panelControlTimeAxis.Height - XUC_OupPutTimeAxis.timeAxisY * 3 - 5);
				if (IsShow)
				{
					this.peNext.Visible = true;
					return;
				}
				this.peNext.Visible = false;
				return;
			}
			else
			{
				this.peNext.Image = Resources.topUp;
				this.peNext.Location = new Point(XUC_OupPutTimeAxis.timeAxisX - 10, XUC_OupPutTimeAxis.timeAxisY - 4);
				this.peNext.Visible = true;
				return;
			}
		}

		/// <summary>
		/// Rescales for a new page size taken from XUC_StepPage_Container. Example: if the height
		/// goes from 480 to 720, 720000 / 480 = 1500, so the ratio is 1.500; integer division keeps
		/// three decimals.
		/// </summary>
		public void UpdateSize()
		{
			double heightRatio = 1.0;
			this.initOrUpdate++;
			// The first call uses the current page size as both old and new size, so both scales
			// become 1.0 and heightRatio stays 1.0, leaving existing children unchanged.
			if (this.initOrUpdate == 1)
			{
				this.oldWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320;
				this.oldHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 48;
				this.newWidth = this.oldWidth;
				this.newHeight = this.oldHeight;
				this.widthScale = (this.newWidth * 1000 / this.oldWidth) * 0.001;
				this.heightScale = (this.newHeight * 1000 / this.oldHeight) * 0.001;
			}
			else
			{
				// When maximized, the ratio is taken against a fixed 660 by 480 base instead of
				// the last size seen.
				if (XUC_FormTopBorder_ControlPanel.isMax)
				{
					this.oldWidth = 660;
					this.oldHeight = 480;
				}
				this.newWidth = XUC_StepPage_Container.SINGLE_PAGE_WIDTH - 320;
				this.newHeight = XUC_StepPage_Container.SINGLE_PAGE_HEIGHT - 48;
				this.widthScale = (this.newWidth * 1000 / this.oldWidth) * 0.001;
				this.widthScale = ((this.widthScale > 1.0) ? this.widthScale : 1.0);
				// heightRatio stays unclamped. Existing children can therefore shrink
				// when the page gets smaller, while heightScale, used for newly built controls,
				// never drops below 1.0.
				heightRatio = this.heightScale = (this.newHeight * 1000 / this.oldHeight) * 0.001;
				this.heightScale = ((this.heightScale > 1.0) ? this.heightScale : 1.0);
				this.oldWidth = this.newWidth;
				this.oldHeight = this.newHeight;
			}
			this.widthScale = ((this.widthScale > 1.0) ? this.widthScale : 1.0);
			this.heightScale = ((this.heightScale > 1.0) ? this.heightScale : 1.0);
			// Existing schedule children are moved and resized by the unclamped height ratio on
			// both axes, which keeps the layout's proportions; XUC_AddPro children then relayout
			// themselves.
			foreach (Control control in this.xtraScrollableControlSchedule.Controls)
			{
				control.Bounds = new Rectangle(new Point((int)(control.Location.X * heightRatio + 0.5), (int)(control.Location.Y * heightRatio + 0.5)), new Size((int)(control.Width * heightRatio + 0.5), (int)(control.Height * heightRatio + 0.5)));
				if (control is XUC_AddPro)
				{
					(control as XUC_AddPro).UpdateSizeLocation("Vertical", null, null);
				}
			}
			// Total-panel children keep their X and only move vertically.
			foreach (Control control2 in this.panelControlTimeTotal.Controls)
			{
				control2.Location = new Point(control2.Location.X, (int)(control2.Location.Y * heightRatio + 0.5));
			}
			// Keeps the down button flush with the bottom of the new height.
			if (base.Tag.ToString() == "1")
			{
				this.peNext.Location = new Point(this.peNext.Location.X, this.newHeight - this.peNext.Height);
			}
		}

		/// <summary>
		/// Per slot, adds a timer icon and a label with the TimeTotal of row 0. At scale 1.0, slot
		/// 0 puts the icon at (8, 43) and the label at (2, 70), which is 22 + 28 plus the icon's
		/// 20-pixel width; each later slot is 60 pixels lower.
		/// </summary>
		public void UpdateTimeTotalData()
		{
			if (this.dsTimeAxis != null)
			{
				this.panelControlTimeTotal.Controls.Clear();
				for (int i = 0; i < this.dsTimeAxis.Tables.Count; i++)
				{
					PictureEdit pictureEdit = new PictureEdit();
					pictureEdit.BackColor = Color.Transparent;
					pictureEdit.Tag = this.dsTimeAxis.Tables[i].TableName;
					pictureEdit.Size = new Size(20, 23);
					pictureEdit.BorderStyle = BorderStyles.NoBorder;
					pictureEdit.Properties.SizeMode = PictureSizeMode.Clip;
					this.panelControlTimeTotal.Controls.Add(pictureEdit);
					pictureEdit.Location = new Point(XUC_OupPutTimeAxis.timeAxisX - 40, (int)((XUC_OupPutTimeAxis.timeOriginalPoint + (XUC_OupPutTimeAxis.timePointRadious * 3) + (XUC_OupPutTimeAxis.timeAxisPer * i)) * this.heightScale));
					pictureEdit.Image = Resources.timer;
					LabelControl labelControl = new LabelControl();
					labelControl.Tag = this.dsTimeAxis.Tables[i].TableName;
					labelControl.Font = this.timeFont;
					labelControl.Text = this.dsTimeAxis.Tables[i].Rows[0]["TimeTotal"].ToString();
					labelControl.AutoSizeMode = LabelAutoSizeMode.None;
					this.panelControlTimeTotal.Controls.Add(labelControl);
					labelControl.Location = new Point(XUC_OupPutTimeAxis.timeAxisX - 46, (int)((XUC_OupPutTimeAxis.timeOriginalPoint + (XUC_OupPutTimeAxis.timePointRadious * 4) + (XUC_OupPutTimeAxis.timeAxisPer * i)) * this.heightScale) + pictureEdit.Width);
				}
			}
		}

		/// <summary>
		/// Rebuilds thumbnails and connecting arrows from rows 1 and up of each slot, so a slot
		/// with only its header row adds nothing.
		/// </summary>
		public void UpdateSchedule()
		{
			if (this.dsTimeAxis != null)
			{
				// The children are copied out first because Clear detaches them but does not
				// dispose them; the loop below disposes each one.
				Control[] oldControls = new Control[this.xtraScrollableControlSchedule.Controls.Count];
				this.xtraScrollableControlSchedule.Controls.CopyTo(oldControls, 0);
				// Cleared before disposal so the hover handlers and the painter never refer to a
				// disposed thumbnail.
				this.peHover = null;
				this.xtraScrollableControlSchedule.Controls.Clear();
				foreach (Control oldControl in oldControls)
				{
					PictureEdit oldEdit = oldControl as PictureEdit;
					// Thumbnails have a null Tag and an image loaded from a file, so that image is
					// disposed here; arrows carry a Tag and keep their resource image.
					if (oldEdit != null && oldEdit.Tag == null && oldEdit.Image != null)
					{
						Image oldImage = oldEdit.Image;
						oldEdit.Image = null;
						oldImage.Dispose();
					}
					oldControl.Dispose();
				}
				int rowCount = 0;
				for (int i = 0; i < this.dsTimeAxis.Tables.Count; i++)
				{
					rowCount = this.dsTimeAxis.Tables[i].Rows.Count;
					if (rowCount > 1)
					{
						int.Parse(this.dsTimeAxis.Tables[i].Rows[0]["Position"].ToString());
						int gap = 0;
						for (int j = 1; j < rowCount; j++)
						{
							string picPath = this.dsTimeAxis.Tables[i].Rows[j]["PicPath"].ToString();
							PictureEdit thumb = new PictureEdit();
							// The item's id is kept in NullText, which proAdd_MouseClick matches
							// against ScheduleItem.Id.
							thumb.Properties.NullText = this.dsTimeAxis.Tables[i].Rows[j]["ScheduleItermID"].ToString();
							thumb.Properties.ShowMenu = false;
							thumb.Paint += new PaintEventHandler(this.proAdd_Paint);
							thumb.MouseHover += new EventHandler(this.proAdd_MouseHover);
							thumb.MouseLeave += new EventHandler(this.proAdd_MouseLeave);
							thumb.MouseMove += new MouseEventHandler(this.proAdd_MouseMove);
							thumb.MouseClick += new MouseEventHandler(this.proAdd_MouseClick);
							thumb.BackColor = Color.Transparent;
							thumb.Properties.AllowFocused = false;
							if (TemplateProperty.Horizon)
							{
								thumb.Size = new Size((int)(78.0 * this.widthScale), (int)(43.0 * this.heightScale));
							}
							else
							{
								thumb.Size = new Size((int)(36.0 * this.widthScale), (int)(52.0 * this.heightScale));
							}
							this.xtraScrollableControlSchedule.Controls.Add(thumb);
							thumb.BorderStyle = BorderStyles.NoBorder;
							thumb.Properties.SizeMode = PictureSizeMode.Clip;
							if (j == 1)
							{
								gap = 0;
							}
							else
							{
								gap = (int)(20.0 * this.widthScale);
							}
							// Thumbnails run left to right from X = 2, one per row. At scale 1.0
							// with horizontal 78-pixel items, X values are 2, 100, 198, leaving
							// 20-pixel gaps for the arrows, and Y is (22 + 21 + 60 * i).
							thumb.Location = new Point(XUC_OupPutTimeAxis.timeAxisX - 46 + (j - 1) * (thumb.Width + gap), (int)((XUC_OupPutTimeAxis.timeOriginalPoint + (XUC_OupPutTimeAxis.timePointRadious * 3) + (XUC_OupPutTimeAxis.timeAxisPer * i)) * this.heightScale));
							if (!string.IsNullOrEmpty(picPath) && File.Exists(picPath))
							{
								thumb.Image = Image.FromFile(picPath.Replace('\\', Path.DirectorySeparatorChar));
							}
							// An arrow follows every thumbnail except the last one in the slot.
							if (j != rowCount - 1)
							{
								PictureEdit arrow = new PictureEdit();
								arrow.Tag = "arrowHead" + this.curAddProCount.ToString();
								arrow.Properties.AllowFocused = false;
								arrow.BackColor = Color.Transparent;
								arrow.Size = new Size((int)(20.0 * this.widthScale), (int)(18.0 * this.heightScale));
								this.xtraScrollableControlSchedule.Controls.Add(arrow);
								arrow.BorderStyle = BorderStyles.NoBorder;
								arrow.Properties.SizeMode = PictureSizeMode.Clip;
								// Arrow X is the right edge of thumbnail j: with 78-pixel items,
								// 80 for j = 1 and 178 for j = 2. Y is half the thumbnail's height
								// below (22 + 14 + 60 * i), which puts it near the thumbnail's
								// middle.
								arrow.Location = new Point(XUC_OupPutTimeAxis.timeAxisX - 46 + j * thumb.Width + (j - 1) * gap, thumb.Height / 2 + (int)((XUC_OupPutTimeAxis.timeOriginalPoint + (XUC_OupPutTimeAxis.timePointRadious * 2) + (XUC_OupPutTimeAxis.timeAxisPer * i)) * this.heightScale));
								arrow.Image = Resources.loopArrow;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the axis strip, then for each slot the end time and, for slots that have items, a
		/// 60-pixel segment. Placement uses the Position column, while the builders use the table
		/// index, so labels and thumbnails line up only when table i has Position i + 1.
		/// </summary>
		private void panelControlTimeAxis_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.CompositingQuality = CompositingQuality.HighQuality;
			// The axis image is stretched to the panel height minus 10 pixels at the top and
			// bottom.
			graphics.DrawImage(Resources.timeAxisVertical, XUC_OupPutTimeAxis.timeAxisX, XUC_OupPutTimeAxis.timeAxisY, Resources.timeAxisVertical.Width, this.panelControlTimeAxis.Height - XUC_OupPutTimeAxis.timeAxisY * 2);
			int rowCount = 0;
			if (this.dsTimeAxis != null)
			{
				for (int i = 0; i < this.dsTimeAxis.Tables.Count; i++)
				{
					rowCount = this.dsTimeAxis.Tables[i].Rows.Count;
					if (rowCount > 0)
					{
						int position = int.Parse(this.dsTimeAxis.Tables[i].Rows[0]["Position"].ToString());
						string startTime = this.dsTimeAxis.Tables[i].Rows[0]["StartTime"].ToString();
						string endTime = this.dsTimeAxis.Tables[i].Rows[0]["EndTime"].ToString();
						// Only the slot at Position 1 draws its start time, at Y = 29 *
						// heightScale; each later slot's start coincides with the previous slot's
						// end.
						if (position == 1)
						{
							graphics.DrawString(startTime, this.timeFont, this.timeHeadBrush, (float)(XUC_OupPutTimeAxis.timeAxisX - XUC_OupPutTimeAxis.timePointRadious * 6), (float)((int)((XUC_OupPutTimeAxis.timeOriginalPoint + XUC_OupPutTimeAxis.timePointRadious + (XUC_OupPutTimeAxis.timeAxisPer * (position - 1))) * this.heightScale)));
						}
						// End time for Position p sits at (29 + 60 * p) * heightScale, e.g. 149
						// for p = 2 at scale 1.0.
						graphics.DrawString(endTime, this.timeFont, this.timeBrush, (float)(XUC_OupPutTimeAxis.timeAxisX - XUC_OupPutTimeAxis.timePointRadious * 6), (float)((int)((XUC_OupPutTimeAxis.timeOriginalPoint + XUC_OupPutTimeAxis.timePointRadious + (XUC_OupPutTimeAxis.timeAxisPer * position)) * this.heightScale)));
						if (rowCount > 1)
						{
							graphics.DrawImage(Resources.timeAxisPerVertical, XUC_OupPutTimeAxis.timeAxisX, (int)((XUC_OupPutTimeAxis.timeOriginalPoint + (XUC_OupPutTimeAxis.timePointRadious * 2) + (XUC_OupPutTimeAxis.timeAxisPer * (position - 1))) * this.heightScale), Resources.timeAxisPerVertical.Width, (int)(XUC_OupPutTimeAxis.timeAxisPer * this.heightScale));
						}
					}
				}
			}
			// Marker at the axis origin, then one after each slot's 60-pixel span, drawn by table
			// index.
			graphics.DrawImage(Resources.splitVertical, XUC_OupPutTimeAxis.timeAxisX - 2, (int)((XUC_OupPutTimeAxis.timeOriginalPoint + XUC_OupPutTimeAxis.timePointRadious) * this.heightScale));
			if (this.dsTimeAxis != null)
			{
				for (int j = 0; j < this.dsTimeAxis.Tables.Count; j++)
				{
					int y = (int)((XUC_OupPutTimeAxis.timeOriginalPoint + XUC_OupPutTimeAxis.timePointRadious + (XUC_OupPutTimeAxis.timeAxisPer * (j + 1))) * this.heightScale);
					graphics.DrawImage(Resources.splitVertical, XUC_OupPutTimeAxis.timeAxisX - 2, y);
				}
			}
		}

		/// <summary>
		/// The hovered thumbnail gets a 150-alpha black fill and a centred play icon of 20 *
		/// heightScale pixels; other thumbnails paint normally.
		/// </summary>
		private void proAdd_Paint(object sender, PaintEventArgs e)
		{
			PictureEdit pictureEdit = sender as PictureEdit;
			Graphics graphics = e.Graphics;
			if (pictureEdit == this.peHover)
			{
				int iconLeft = (pictureEdit.Width - (int)(20.0 * this.heightScale)) / 2;
				int iconTop = (pictureEdit.Height - (int)(20.0 * this.heightScale)) / 2;
				graphics.FillRectangle(new SolidBrush(Color.FromArgb(150, 0, 0, 0)), new Rectangle(0, 0, pictureEdit.Width - 1, pictureEdit.Height - 1));
				Rectangle destRect = new Rectangle(new Point(iconLeft, iconTop), new Size((int)(20.0 * this.heightScale), (int)(20.0 * this.heightScale)));
				graphics.DrawImage(Resources.maskPlay, destRect);
			}
		}

		/// <summary>
		/// Both the previous and the new hover target are refreshed, so the old overlay is erased
		/// and the new one drawn.
		/// </summary>
		private void proAdd_MouseHover(object sender, EventArgs e)
		{
			PictureEdit pictureEdit = sender as PictureEdit;
			PictureEdit pictureEdit2 = this.peHover;
			this.peHover = pictureEdit;
			if (pictureEdit2 != null)
			{
				pictureEdit2.Refresh();
			}
			pictureEdit.Refresh();
		}

		private void proAdd_MouseLeave(object sender, EventArgs e)
		{
			PictureEdit pictureEdit = this.peHover;
			this.peHover = null;
			if (pictureEdit != null)
			{
				pictureEdit.Refresh();
			}
		}

		private void proAdd_MouseMove(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Left clicks on the hovered thumbnail count only strictly inside the centred 30-pixel
		/// square. For a 78 by 43 thumbnail that is X 25 to 53 and Y 7 to 35, whatever size the
		/// drawn icon has.
		/// </summary>
		private void proAdd_MouseClick(object sender, MouseEventArgs e)
		{
			PictureEdit pictureEdit = sender as PictureEdit;
			if (e.Button == MouseButtons.Left && pictureEdit == this.peHover)
			{
				int playLeft = (pictureEdit.Width - this.previewPlayWH) / 2;
				int playTop = (pictureEdit.Height - this.previewPlayWH) / 2;
				int playRight = playLeft + this.previewPlayWH;
				int playBottom = playTop + this.previewPlayWH;
				if (playLeft < e.X && e.X < playRight && playTop < e.Y && e.Y < playBottom)
				{
					ScheduleItem scheduleItem = null;
					// First item whose Id equals the thumbnail's NullText; if none matches,
					// nothing opens.
					foreach (ScheduleItem current in MainForm.scheduleItemLoadList)
					{
						if (current.Id == pictureEdit.Properties.NullText)
						{
							scheduleItem = current;
							break;
						}
					}
					bool createdOk = false;
					if (scheduleItem != null)
					{
						PreviewForm previewForm = new PreviewForm(scheduleItem, MainForm.m_DataSet, out createdOk);
						// The preview opens only when the PreviewForm constructor reports success
						// through createdOk.
						if (createdOk)
						{
							previewForm.ShowDialog(this);
							// Toggling TopMost after the modal dialog closes brings the host form
							// to the front without leaving it topmost.
							base.FindForm().TopMost = true;
							base.FindForm().TopMost = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Left clicks only; a Tag other than "1" or "2" changes nothing and raises no event.
		/// </summary>
		private void peNext_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (this.Tag.ToString() == "1")
				{
					this._TimerMousePosition = 1;
					this.UserControlTimeAxisMouseMove(this, new EventArgs());
					return;
				}
				if (this.Tag.ToString() == "2")
				{
					this._TimerMousePosition = 0;
					this.UserControlTimeAxisMouseMove(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// components is only disposed when it was created; child controls are released by the base
		/// Dispose.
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
		/// Left-docked panels are laid out in reverse order of addition, so the 63-pixel total
		/// panel sits at X = 0, the 100-pixel axis panel at 63, and the schedule area fills the
		/// rest from 163.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelControlTimer = new PanelControl();
			this.xtraScrollableControlSchedule = new XtraScrollableControl();
			this.panelControlTimeAxis = new PanelControl();
			this.peNext = new PictureEdit();
			this.panelControlTimeTotal = new PanelControl();
			this.panelControlTimer.BeginInit();
			this.panelControlTimer.SuspendLayout();
			this.panelControlTimeAxis.BeginInit();
			this.panelControlTimeAxis.SuspendLayout();
			this.peNext.Properties.BeginInit();
			this.panelControlTimeTotal.BeginInit();
			base.SuspendLayout();
			this.panelControlTimer.BorderStyle = BorderStyles.NoBorder;
			this.panelControlTimer.Controls.Add(this.xtraScrollableControlSchedule);
			this.panelControlTimer.Controls.Add(this.panelControlTimeAxis);
			this.panelControlTimer.Controls.Add(this.panelControlTimeTotal);
			this.panelControlTimer.Dock = DockStyle.Fill;
			this.panelControlTimer.Location = new Point(0, 0);
			this.panelControlTimer.Name = "panelControlTimer";
			this.panelControlTimer.Size = new Size(539, 407);
			this.panelControlTimer.TabIndex = 3;
			this.xtraScrollableControlSchedule.Appearance.BackColor = Color.FromArgb(227, 227, 227);
			this.xtraScrollableControlSchedule.Appearance.Options.UseBackColor = true;
			this.xtraScrollableControlSchedule.Dock = DockStyle.Fill;
			this.xtraScrollableControlSchedule.Location = new Point(163, 0);
			this.xtraScrollableControlSchedule.Name = "xtraScrollableControlSchedule";
			this.xtraScrollableControlSchedule.Size = new Size(376, 407);
			this.xtraScrollableControlSchedule.TabIndex = 3;
			this.panelControlTimeAxis.Appearance.BackColor = Color.FromArgb(227, 227, 227);
			this.panelControlTimeAxis.Appearance.Options.UseBackColor = true;
			this.panelControlTimeAxis.BorderStyle = BorderStyles.NoBorder;
			this.panelControlTimeAxis.Controls.Add(this.peNext);
			this.panelControlTimeAxis.Dock = DockStyle.Left;
			this.panelControlTimeAxis.Location = new Point(63, 0);
			this.panelControlTimeAxis.Name = "panelControlTimeAxis";
			this.panelControlTimeAxis.Size = new Size(100, 407);
			this.panelControlTimeAxis.TabIndex = 2;
			this.panelControlTimeAxis.Paint += new PaintEventHandler(this.panelControlTimeAxis_Paint);
			this.peNext.Cursor = Cursors.Hand;
			this.peNext.Location = new Point(36, 374);
			this.peNext.Name = "peNext";
			this.peNext.Properties.AllowFocused = false;
			this.peNext.Properties.Appearance.BackColor = Color.Transparent;
			this.peNext.Properties.Appearance.Options.UseBackColor = true;
			this.peNext.Properties.BorderStyle = BorderStyles.NoBorder;
			this.peNext.Properties.SizeMode = PictureSizeMode.Clip;
			this.peNext.Size = new Size(30, 30);
			this.peNext.TabIndex = 0;
			this.peNext.MouseClick += new MouseEventHandler(this.peNext_MouseClick);
			this.panelControlTimeTotal.Appearance.BackColor = Color.FromArgb(235, 235, 235);
			this.panelControlTimeTotal.Appearance.Options.UseBackColor = true;
			this.panelControlTimeTotal.BorderStyle = BorderStyles.NoBorder;
			this.panelControlTimeTotal.Dock = DockStyle.Left;
			this.panelControlTimeTotal.Location = new Point(0, 0);
			this.panelControlTimeTotal.Name = "panelControlTimeTotal";
			this.panelControlTimeTotal.Size = new Size(63, 407);
			this.panelControlTimeTotal.TabIndex = 1;
			base.AccessibleRole = AccessibleRole.IpAddress;
			this.Appearance.BackColor = Color.Silver;
			this.Appearance.Options.UseBackColor = true;
			base.AutoScaleMode = AutoScaleMode.None;
			base.Controls.Add(this.panelControlTimer);
			base.Name = "XUC_OupPutTimeAxis";
			base.Size = new Size(539, 407);
			this.panelControlTimer.EndInit();
			this.panelControlTimer.ResumeLayout(false);
			this.panelControlTimeAxis.EndInit();
			this.panelControlTimeAxis.ResumeLayout(false);
			this.peNext.Properties.EndInit();
			this.panelControlTimeTotal.EndInit();
			base.ResumeLayout(false);
		}
	}
}
