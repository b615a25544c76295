/*
 * Lays out the movable, resizable Xbutton boxes inside the design panel pc_design. It keeps two
 * coordinate systems in step: on-screen pixels (Left, Top, Width, Height) and template pixels
 * (XlocationX, XlocationY, Xwidth, Xheight), where template values are screen values multiplied by
 * proportion and truncated. Mouse moves with the left button held drag or resize the box using a
 * mode that an earlier hover move stored, then recompute template values and push them to the edit
 * fields through LoadControlProperty. Values typed into X, Y and W go the other way: they are
 * checked against the template bounds, then against overlaps through GetChongdie, and on a clash
 * they roll back to the last accepted point or size. Context-menu handlers reorder layers, using
 * TabIndex as the layer number alongside the panel's child order.
 */
using System;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;


namespace SyriTor
{
    public partial class XUC_UserTemplate_Test : XtraUserControl
    {
        //算相交矩形
        private bool GetRectangle(Rectangle butRec, Rectangle butRecOther)
        {
            // Rectangle.Intersect yields an empty rectangle when the two do not overlap, and boxes
            // that only share an edge give a zero width or height, so merely touching boxes are
            // not counted as intersecting.
            Rectangle intersectRec = Rectangle.Intersect(butRec, butRecOther);
            if (intersectRec.Height == 0 || intersectRec.Width == 0)
                return false;
            else
                return true;
        }
        //移动的判断
        private bool GetChongdie(Xbutton but)
        {
            // The moved box's bounds are captured once here in screen pixels; push-outs made below
            // change but.Left or but.Top, but later comparisons in the loop still use this
            // rectangle.
            Rectangle butRec = new Rectangle(but.Left, but.Top, but.Width, but.Height);
            // Tag selects the comparison set: a tag "0" box is tested only against tag "1" boxes,
            // a tag "1" box against tags "0" and "1", and any other tag only against boxes whose
            // tag is neither "0" nor "1". All three branches then apply the same clash-or-push-out
            // rule.
            if (but.Tag.ToString() == "0")
            {
                //logo图片要和其他框对比
                try
                {
                    // The foreach casts every child of pc_design to Xbutton; in this branch any
                    // exception, from the cast or from a null Tag, is swallowed by the empty
                    // catch, and the method then returns false.
                    foreach (Xbutton butChild in pc_design.Controls)
                    {
                        if (butChild != but && butChild.Tag.ToString() == "1")
                        {
                            Rectangle butChildRec = new Rectangle(butChild.Left, butChild.Top, butChild.Width, butChild.Height);
                            // Only boxes that truly overlap, with a nonzero area, are considered
                            // further.
                            if (GetRectangle(butRec, butChildRec))
                            {
                                Rectangle rectagle1 = Rectangle.Intersect(butRec, butChildRec);
                                // An overlap larger than 20 pixels in both directions counts as a
                                // real clash and is reported at once without moving the box;
                                // smaller overlaps are resolved by pushing the box out of the
                                // other one.
                                if (rectagle1.Height > 20 && rectagle1.Width > 20)
                                    return true;
                                else
                                {
                                    // A tall, narrow overlap means the boxes meet side by side, so
                                    // the box is shifted horizontally; otherwise it is shifted
                                    // vertically. Example: an overlap 15 wide and 40 tall gives a
                                    // horizontal shift.
                                    if (rectagle1.Width < rectagle1.Height)
                                    {
                                        if (but.Left < butChild.Left)
                                        {
                                            // Box lies left of the other: its right edge is placed
                                            // on the other's left edge. Example: child.Left 110
                                            // and but.Width 50 give Left 60. If the result would
                                            // be negative, the box would leave the panel, so a
                                            // clash is reported instead.
                                            int i = butChild.Left - but.Width;
                                            if (i >= 0)
                                                but.Left = i;
                                            else
                                                return true;
                                        }
                                        else
                                        {
                                            int j = butChild.Right;
                                            // Box lies right of the other: its left edge goes on
                                            // the other's right edge, unless that pushes its right
                                            // edge past pc_design's width, in which case a clash
                                            // is reported.
                                            if ((j + but.Width) <= pc_design.Width)
                                                but.Left = j;
                                            else
                                                return true;
                                        }
                                    }
                                    else
                                    {
                                        // Vertical push: the box is set directly above or below
                                        // the other box, keeping its height; Top is assigned
                                        // without a test against the panel's bounds.
                                        if (but.Top < butChild.Top)
                                        {
                                            but.Top = butChild.Top - but.Height;
                                        }
                                        else
                                        {
                                            but.Top = butChild.Bottom;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            else if (but.Tag.ToString() == "1")
            {
                //水印要和logo和其他水印对比
                foreach (Xbutton butChild in pc_design.Controls)
                {
                    if (butChild != but)
                    {
                        // Watermark boxes are compared with tag "0" boxes and with other tag "1"
                        // boxes.
                        if (butChild.Tag.ToString() == "0" || butChild.Tag.ToString() == "1")
                        {
                            Rectangle butChildRec = new Rectangle(butChild.Left, butChild.Top, butChild.Width, butChild.Height);
                            if (GetRectangle(butRec, butChildRec))
                            {
                                Rectangle rectagle1 = Rectangle.Intersect(butRec, butChildRec);
                                // Same 20-pixel clash threshold and push-out rule as the tag "0"
                                // branch, but this loop has no try/catch around it.
                                if (rectagle1.Height > 20 && rectagle1.Width > 20)
                                    return true;
                                else
                                {
                                    if (rectagle1.Width < rectagle1.Height)
                                    {
                                        if (but.Left < butChild.Left)
                                        {
                                            // Same left-side placement as above, with the panel's
                                            // left edge as the limit.
                                            int i = butChild.Left - but.Width;
                                            if (i >= 0)
                                                but.Left = i;
                                            else
                                                return true;
                                        }
                                        else
                                        {
                                            int j = butChild.Right;
                                            if ((j + but.Width) <= pc_design.Width)
                                                but.Left = j;
                                            else
                                                return true;
                                        }
                                    }
                                    else
                                    {
                                        if (but.Top < butChild.Top)
                                        {
                                            but.Top = butChild.Top - but.Height;
                                        }
                                        else
                                        {
                                            but.Top = butChild.Bottom;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                //date和time
                foreach (Xbutton butChild in pc_design.Controls)
                {
                    if (butChild != but)
                    {
                        // The remaining tags are compared only with each other, never with tag "0"
                        // or "1" boxes, so they may sit over those freely.
                        if (butChild.Tag.ToString() != "1" && butChild.Tag.ToString() != "0")
                        {
                            Rectangle butChildRec = new Rectangle(butChild.Left, butChild.Top, butChild.Width, butChild.Height);
                            if (GetRectangle(butRec, butChildRec))
                            {
                                Rectangle rectagle1 = Rectangle.Intersect(butRec, butChildRec);
                                // Same 20-pixel clash threshold and push-out rule as the other two
                                // branches.
                                if (rectagle1.Height > 20 && rectagle1.Width > 20)
                                    return true;
                                else
                                {
                                    if (rectagle1.Width < rectagle1.Height)
                                    {
                                        if (but.Left < butChild.Left)
                                        {
                                            // Same left-side placement as above, with the panel's
                                            // left edge as the limit.
                                            int i = butChild.Left - but.Width;
                                            if (i >= 0)
                                                but.Left = i;
                                            else
                                                return true;
                                        }
                                        else
                                        {
                                            int j = butChild.Right;
                                            if ((j + but.Width) <= pc_design.Width)
                                                but.Left = j;
                                            else
                                                return true;
                                        }
                                    }
                                    else
                                    {
                                        if (but.Top < butChild.Top)
                                        {
                                            but.Top = butChild.Top - but.Height;
                                        }
                                        else
                                        {
                                            but.Top = butChild.Bottom;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // No clash over the threshold was found, so false is returned; the box may still have
            // been moved by one or more push-outs, and the shown callers keep that moved position
            // as the new accepted one.
            return false;
        }

        //缩放大小的时候
        private void MyMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The left-button path later uses the same sender as an Xbutton, reading its Text and
            // template size.
            System.Windows.Forms.Control control = sender as System.Windows.Forms.Control;

            // With the left button held, the mode stored by the hover pass below decides whether
            // this move drags or resizes; the mode is not re-evaluated while the button is down,
            // so it stays fixed for the whole gesture.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Any drag or resize marks the layout as unsaved, and the save button is enabled
                // at the end.
                bSaved = false;

                int iLeft, iTop;
                switch (this.m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseDrag:
                        // e is in the control's own coordinates, so e.X - p.X is how far the
                        // pointer has moved from the grab point; p is not updated because the
                        // control moves along with the pointer. Example: Left 100, e.X 30, p.X 10
                        // give 120.
                        iLeft = control.Left + e.X - p.X;
                        iTop = control.Top + e.Y - p.Y;
                        // The new position is clamped so the whole box stays inside pc_design,
                        // from 0 up to panel width minus box width, and likewise for the top.
                        if (iLeft < 0) control.Left = 0;
                        else if (iLeft > pc_design.Width - control.Size.Width) control.Left = pc_design.Width - control.Size.Width;
                        else control.Left = iLeft;

                        if (iTop < 0) control.Top = 0;
                        else if (iTop > pc_design.Height - control.Size.Height) control.Top = pc_design.Height - control.Size.Height;
                        else control.Top = iTop;

                        // Only the position changed, so only the template location is recomputed.
                        SetControlProperty(sender as Xbutton);

                        break;
                    // Bottom edge: the control's top-left stays put, so e.Y keeps growing as the
                    // pointer moves; p1 is reset to the current point after each step so each move
                    // adds only the latest delta.
                    case EnumMousePointPosition.MouseSizeBottom:
                        // The height changes only while the box's top lies within the panel,
                        // between 0 and panel height minus box height.
                        if (control.Top > -1)
                        {
                            if (control.Top <= pc_design.Height - control.Size.Height)
                                control.Height = control.Height + e.Y - p1.Y;
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;

                        SetControlProSize(sender as Xbutton);
                        break;
                    // Bottom-right corner: width and height both grow by the latest delta since
                    // p1, each guarded by the same in-panel check for its axis.
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        if (control.Left > -1)
                        {
                            if (control.Left <= pc_design.Width - control.Size.Width)
                                control.Width = control.Width + e.X - p1.X;
                        }
                        if (control.Top > -1)
                        {
                            if (control.Top <= pc_design.Height - control.Size.Height)
                                control.Height = control.Height + e.Y - p1.Y;
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;

                        SetControlProSize(sender as Xbutton);
                        break;
                    // Right edge: the width grows by the latest delta since p1 while the box lies
                    // within the panel horizontally.
                    case EnumMousePointPosition.MouseSizeRight:
                        if (control.Left > -1)
                        {
                            if (control.Left <= pc_design.Width - control.Size.Width)
                                control.Width = control.Width + e.X - p1.X;
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;

                        SetControlProSize(sender as Xbutton);
                        break;
                    // Top edge: Top moves with the pointer and Height shrinks by the same amount,
                    // keeping the bottom edge fixed. Because the control moves, e.Y relative to it
                    // stays near p.Y, so p, not p1, is the reference and is never reset. Example:
                    // p.Y 5 and e.Y 12 move Top down 7 and reduce Height by 7.
                    case EnumMousePointPosition.MouseSizeTop:
                        if (control.Top > -1)
                        {
                            if (control.Top <= pc_design.Height - control.Size.Height)
                            {
                                control.Top = control.Top + e.Y - p.Y;
                            }
                        }
                        control.Height = control.Height - (e.Y - p.Y);

                        // Edge moves on the top or left change both size and position, so both the
                        // template size and the template location are recomputed.
                        SetControlProSize(sender as Xbutton);
                        SetControlProperty(sender as Xbutton);
                        break;
                    // Left edge: Left follows the pointer and Width shrinks by the same delta so
                    // the right edge stays in place; both steps are skipped when the box is not
                    // within the panel horizontally.
                    case EnumMousePointPosition.MouseSizeLeft:
                        if (control.Left > -1)
                        {
                            if (control.Left <= pc_design.Width - control.Size.Width)
                            {
                                control.Left = control.Left + e.X - p.X;
                                control.Width = control.Width - (e.X - p.X);
                            }
                        }

                        SetControlProSize(sender as Xbutton);
                        SetControlProperty(sender as Xbutton);
                        break;
                    // Bottom-left combines the left-edge rule, with p as reference, and the
                    // bottom-edge rule, with p1 as reference and reset afterwards.
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        if (control.Left > -1)
                        {
                            if (control.Left <= pc_design.Width - control.Size.Width)
                            {
                                control.Left = control.Left + e.X - p.X;
                                control.Width = control.Width - (e.X - p.X);
                            }
                        }
                        if (control.Top > -1)
                        {
                            if (control.Top <= pc_design.Height - control.Size.Height)
                                control.Height = control.Height + e.Y - p1.Y;
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;

                        SetControlProSize(sender as Xbutton);
                        SetControlProperty(sender as Xbutton);
                        break;
                    // Top-right combines the top-edge rule, with p as reference, and the
                    // right-edge rule, with p1 as reference and reset afterwards.
                    case EnumMousePointPosition.MouseSizeTopRight:
                        if (control.Top > -1)
                        {
                            if (control.Top <= pc_design.Height - control.Size.Height)
                            {
                                control.Top = control.Top + e.Y - p.Y;
                                control.Height = control.Height - (e.Y - p.Y);
                            }
                        }
                        if (control.Left > -1)
                        {
                            if (control.Left <= pc_design.Width - control.Size.Width)
                                control.Width = control.Width + e.X - p1.X;
                        }
                        p1.X = e.X;
                        p1.Y = e.Y;

                        SetControlProSize(sender as Xbutton);
                        SetControlProperty(sender as Xbutton);
                        break;
                    // Top-left moves both Left and Top with the pointer, so only p is used and p1
                    // is left untouched.
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        if (control.Left > -1)
                        {
                            if (control.Left <= pc_design.Width - control.Size.Width)
                            {
                                control.Left = control.Left + e.X - p.X;
                                control.Width = control.Width - (e.X - p.X);
                            }
                        }
                        if (control.Top > -1)
                        {
                            if (control.Top <= pc_design.Height - control.Size.Height)
                            {
                                control.Top = control.Top + e.Y - p.Y;
                                control.Height = control.Height - (e.Y - p.Y);
                            }
                        }

                        SetControlProSize(sender as Xbutton);
                        SetControlProperty(sender as Xbutton);
                        break;
                    case EnumMousePointPosition.MouseSizeNone:
                        break;
                    default:
                        break;
                }
                // A floor of 10 screen pixels keeps the box large enough to grab after any shrink.
                if (control.Width < 10)
                    control.Width = 10;
                if (control.Height < 10)
                    control.Height = 10;
                // Boxes are then capped by their label in template pixels: "Logo" at 256 by 256,
                // and "Time" and "Date" at 512 wide and 128 high. The screen size is recomputed
                // from the cap; for example, Xwidth 300 with proportion 2 becomes 256 and Width
                // becomes 128. A pure drag leaves Xwidth and Xheight as they were.
                Xbutton bu = control as Xbutton;
                if (bu.Text == "Logo")
                {
                    if (bu.Xwidth > 256)
                    {
                        bu.Xwidth = 256;
                        bu.Width = (int)(bu.Xwidth / proportion);
                    }
                    if (bu.Xheight > 256)
                    {
                        bu.Xheight = 256;
                        bu.Height = (int)(bu.Xheight / proportion);
                    }
                }
                // The same cap step applies to Time and Date boxes with a wider, shorter limit.
                if (bu.Text == "Time" || bu.Text == "Date")
                {
                    if (bu.Xwidth > 512)
                    {
                        bu.Xwidth = 512;
                        bu.Width = (int)(bu.Xwidth / proportion);
                    }
                    if (bu.Xheight > 128)
                    {
                        bu.Xheight = 128;
                        bu.Height = (int)(bu.Xheight / proportion);
                    }
                }
                // The edit fields are refreshed from the box after every left-button move, so they
                // follow the mouse as it moves.
                LoadControlProperty((sender as Xbutton));
                pe_Save.Enabled = true;
            }
            else
            {
                // Hover pass: MousePointPosition maps the pointer position within the control's
                // size to a drag or resize mode. That mode is stored for the next left-button move
                // and shown as a matching cursor, which is set on this user control rather than on
                // the box.
                m_MousePointPosition = MousePointPosition(control.Size, e);
                switch (m_MousePointPosition)
                {
                    case EnumMousePointPosition.MouseSizeNone:
                        this.Cursor = System.Windows.Forms.Cursors.Arrow;
                        break;
                    case EnumMousePointPosition.MouseDrag:
                        this.Cursor = System.Windows.Forms.Cursors.SizeAll;
                        break;
                    case EnumMousePointPosition.MouseSizeBottom:
                        this.Cursor = System.Windows.Forms.Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeTop:
                        this.Cursor = System.Windows.Forms.Cursors.SizeNS;
                        break;
                    case EnumMousePointPosition.MouseSizeLeft:
                        this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeRight:
                        this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomLeft:
                        this.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                        break;
                    case EnumMousePointPosition.MouseSizeBottomRight:
                        this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopLeft:
                        this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                        break;
                    case EnumMousePointPosition.MouseSizeTopRight:
                        this.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                        break;
                    default:
                        break;
                }
            }
        }
        //检查宽度值和高度,选取相应尺寸
        private void SureValues(ref Xbutton btn)
        {
            #region 根据实际宽高设置存储尺寸
            // Snapping depends on Tag. Tags "0", "1" and "2" keep any size but round the template
            // size up to a multiple of 2 or 4. Tags "3" and "4" snap to sizes from 32 up to 512
            // wide and 128 high. Tag "8" snaps both sides up to 256. Other tags are left alone.
            // btn is passed by ref, but only its properties are changed.
            switch (btn.Tag.ToString())
            {
                case "0":
                case "1":
                case "2":
                    //添加电视机的时候
                    if (HorV)
                    {
                        if (btn.Width != btnw)
                        {
                            // The screen width grows one pixel at a time until the truncated
                            // template width is a multiple of 4. Example with proportion 1.5:
                            // Width 101 gives 151, 102 gives 153, 103 gives 154 and 104 gives 156,
                            // which passes, so Width becomes 104 and Xwidth 156.
                            if ((int)(btn.Width * proportion) % 4 != 0)
                            {
                                do
                                {
                                    btn.Width = btn.Width + 1;
                                } while ((int)(btn.Width * proportion) % 4 != 0);
                                btn.Xwidth = (int)(btn.Width * proportion);
                            }
                            else
                                btn.Xwidth = (int)(btn.Width * proportion);
                        }
                        if (btn.Height != btnh)
                        {
                            // Same step-up loop for the height, here to a multiple of 2; an
                            // already even template height is stored directly.
                            if ((int)(btn.Height * proportion) % 2 != 0)
                            {
                                do
                                {
                                    btn.Height = btn.Height + 1;
                                } while ((int)(btn.Height * proportion) % 2 != 0);
                                btn.Xheight = (int)(btn.Height * proportion);
                            }
                            else
                                btn.Xheight = (int)(btn.Height * proportion);
                        }
                    }
                    else//添加竖屏
                    {
                        if (btn.Width != btnw)
                        {
                            // In this orientation the width only needs to be a multiple of 2 and
                            // the height, below, a multiple of 4.
                            if ((int)(btn.Width * proportion) % 2 != 0)
                            {
                                do
                                {
                                    btn.Width = btn.Width + 1;
                                } while ((int)(btn.Width * proportion) % 2 != 0);
                                btn.Xwidth = (int)(btn.Width * proportion);
                            }
                            else
                                btn.Xwidth = (int)(btn.Width * proportion);
                        }
                        if (btn.Height != btnh)
                        {
                            if ((int)(btn.Height * proportion) % 4 != 0)
                            {
                                do
                                {
                                    btn.Height = btn.Height + 1;
                                } while ((int)(btn.Height * proportion) % 4 != 0);
                                btn.Xheight = (int)(btn.Height * proportion);
                            }
                            else
                                btn.Xheight = (int)(btn.Height * proportion);
                        }
                    }
                    break;
                case "3":
                case "4":
                    // Picks the smallest bucket of 32, 64, 128, 256 or 512 that is at least the
                    // current template width, then sets the screen width back from it. Example
                    // with proportion 2: Width 40 gives 80, which falls in bucket 128, so Width
                    // becomes 64 and Xwidth 128. Widths above 512 match no bucket and keep their
                    // current Width and Xwidth.
                    if ((int)(btn.Width * proportion) <= 32)
                    {
                        btn.Width = (int)(32 / proportion);
                        btn.Xwidth = 32;
                    }
                    else if ((int)(btn.Width * proportion) > 32 && (int)(btn.Width * proportion) <= 64)
                    {
                        btn.Width = (int)(64 / proportion);
                        btn.Xwidth = 64;
                    }
                    else if ((int)(btn.Width * proportion) > 64 && (int)(btn.Width * proportion) <= 128)
                    {
                        btn.Width = (int)(128 / proportion);
                        btn.Xwidth = 128;
                    }
                    else if ((int)(btn.Width * proportion) > 128 && (int)(btn.Width * proportion) <= 256)
                    {
                        btn.Width = (int)(256 / proportion);
                        btn.Xwidth = 256;
                    }
                    else if ((int)(btn.Width * proportion) > 256 && (int)(btn.Width * proportion) <= 512)
                    {
                        btn.Width = (int)(512 / proportion);
                        btn.Xwidth = 512;
                    }
                    // Height buckets stop at 128; a taller template height keeps its current
                    // screen height and Xheight.
                    if ((int)(btn.Height * proportion) <= 32)
                    {
                        btn.Height = (int)(32 / proportion);
                        btn.Xheight = 32;
                    }
                    else if ((int)(btn.Height * proportion) > 32 && (int)(btn.Height * proportion) <= 64)
                    {
                        btn.Height = (int)(64 / proportion);
                        btn.Xheight = 64;
                    }
                    else if ((int)(btn.Height * proportion) > 64 && (int)(btn.Height * proportion) <= 128)
                    {
                        btn.Height = (int)(128 / proportion);
                        btn.Xheight = 128;
                    }

                    break;
                case "8":
                    // Tag "8" uses the same bucket rule, with both width and height limited to
                    // buckets up to 256; larger values are left unchanged.
                    if ((int)(btn.Width * proportion) <= 32)
                    {
                        btn.Width = (int)(32 / proportion);
                        btn.Xwidth = 32;
                    }
                    else if ((int)(btn.Width * proportion) > 32 && (int)(btn.Width * proportion) <= 64)
                    {
                        btn.Width = (int)(64 / proportion);
                        btn.Xwidth = 64;
                    }
                    else if ((int)(btn.Width * proportion) > 64 && (int)(btn.Width * proportion) <= 128)
                    {
                        btn.Width = (int)(128 / proportion);
                        btn.Xwidth = 128;
                    }
                    else if ((int)(btn.Width * proportion) > 128 && (int)(btn.Width * proportion) <= 256)
                    {
                        btn.Width = (int)(256 / proportion);
                        btn.Xwidth = 256;
                    }

                    if ((int)(btn.Height * proportion) <= 32)
                    {
                        btn.Height = (int)(32 / proportion);
                        btn.Xheight = 32;
                    }
                    else if ((int)(btn.Height * proportion) > 32 && (int)(btn.Height * proportion) <= 64)
                    {
                        btn.Height = (int)(64 / proportion);
                        btn.Xheight = 64;
                    }
                    else if ((int)(btn.Height * proportion) > 64 && (int)(btn.Height * proportion) <= 128)
                    {
                        btn.Height = (int)(128 / proportion);
                        btn.Xheight = 128;
                    }
                    else if ((int)(btn.Height * proportion) > 128 && (int)(btn.Height * proportion) <= 256)
                    {
                       btn.Height = (int)(256 / proportion);
                        btn.Xheight = 256;
                    }
                    break;
                default:
                    break;
            }
            #endregion
        }
        //对控件的位置进行处理
        private void SetControlProperty(Xbutton but)
        {
            // Converts the screen location to template pixels by multiplying by proportion and
            // truncating; for example, proportion 2.5 and Location.X 41 give 102.
            but.XlocationX = (int)(but.Location.X * proportion);
            but.XlocationY = (int)(but.Location.Y * proportion);
        }
        //对尺寸进行进行处理
        private void SetControlProSize(Xbutton but)
        {
            // Same conversion for the size; it runs after every resize step, so Xwidth and Xheight
            // follow the on-screen box.
            but.Xwidth = (int)(but.Width * proportion);
            but.Xheight = (int)(but.Height * proportion);
        }
        //控件有效性
        private void ControlsTrue()
        {
            // Re-enables every child of template_btn; the foreach casts each child to PictureBox,
            // so the container is expected to hold only picture boxes.
            foreach (System.Windows.Forms.PictureBox ctr in template_btn.Controls)
            {
                ctr.Enabled = true;
            }
        }
        //绑定控件属性
        private void LoadControlProperty(Xbutton but)
        {
            // Shows each template value next to its share of the template size as a whole-number
            // percentage, truncated by integer division. Example: Xwidth 480 on a 1920-wide
            // template gives 25.
            txt_W.Text = but.Xwidth.ToString();
            txt_WP.Text = ((but.Xwidth * 100) / _template.Width).ToString();
            txt_H.Text = but.Xheight.ToString();
            txt_HP.Text = ((but.Xheight * 100) / _template.Height).ToString();
            txt_X.Text = but.XlocationX.ToString();
            txt_XP.Text = ((but.XlocationX * 100) / _template.Width).ToString();
            txt_Y.Text = but.XlocationY.ToString();
            txt_YP.Text = ((but.XlocationY * 100) / _template.Height).ToString();
        }
        //菜单  置顶
        private void ToolItemTop_Click(object sender, EventArgs e)
        {
            // TabIndex is used as the layer number, with 0 at the bottom and count minus 1 on top.
            // BringToFront updates the panel's drawing order; the loop then closes the gap by
            // moving every control above this box down one layer, and counts the controls.
            _xbut.BringToFront();

            int tag = 0;
            foreach (System.Windows.Forms.Control ctr in pc_design.Controls)
            {
                if (ctr.TabIndex > _xbut.TabIndex)
                {
                    ctr.TabIndex = ctr.TabIndex - 1;
                }
                tag++;
            }

            // tag now equals the number of controls, so the box takes the top layer. Example: four
            // controls on layers 0 to 3 with the box on 1; layers 2 and 3 become 1 and 2, and the
            // box becomes 3.
            _xbut.TabIndex = tag - 1;
        }
        //菜单置底
        private void ToolItemBottom_Click(object sender, EventArgs e)
        {
            // Mirror of the bring-to-top handler: every control below the box moves up one layer
            // and the box takes layer 0.
            _xbut.SendToBack();
            foreach (System.Windows.Forms.Control ctr in pc_design.Controls)
            {
                if (ctr.TabIndex < _xbut.TabIndex)
                {
                    ctr.TabIndex = ctr.TabIndex + 1;
                }
            }
            _xbut.TabIndex = 0;
        }
        //上移一层
        private void ToolItemPre_Click(object sender, EventArgs e)
        {
            // Swaps the box with the control one layer above it. In the panel's child collection,
            // index 0 is drawn in front, so layer n sits at child index count minus 1 minus n.
            // Example: with four controls and the box on layer 1, iTag 2 maps to child index 1. If
            // no control has layer iTag, as when the box is already on top, nothing changes.
            int iTag = _xbut.TabIndex + 1;
            int iIndex = this.pc_design.Controls.Count;
            foreach (System.Windows.Forms.Control ctr in pc_design.Controls)
            {
                if (ctr.TabIndex == iTag)
                {
                    pc_design.Controls.SetChildIndex(_xbut, iIndex - iTag - 1);//模板层数
                    ctr.TabIndex = _xbut.TabIndex;
                    _xbut.TabIndex = iTag;
                    break;
                }
            }
        }
        //下移一层
        private void ToolItemNext_Click(object sender, EventArgs e)
        {
            // Swaps the box with the control one layer below, using the same layer-to-child-index
            // mapping; on layer 0 no control has layer -1, so nothing changes.
            int iTag = _xbut.TabIndex - 1;
            int iIndex = this.pc_design.Controls.Count;

            foreach (System.Windows.Forms.Control ctr in pc_design.Controls)
            {
                if (ctr.TabIndex == iTag)
                {
                    pc_design.Controls.SetChildIndex(_xbut, iIndex - iTag - 1);//模板层数
                    ctr.TabIndex = _xbut.TabIndex;
                    _xbut.TabIndex = iTag;
                    break;
                }
            }

        }
        //X最长
        private void txt_X_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only digits and backspace (8) reach the text box; every other key, including Enter
            // (13), is marked handled, so Enter is consumed here and used to apply the value.
            errorProvider1.Clear();
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            // On Enter, the typed X is applied as a template-pixel position.
            if (e.KeyChar == 13)
            {
                if (txt_X.Text.Trim() == "")
                    return;
                if (pc_design == null || _xbut == null) return;
                try
                {
                    // Rejects an X whose right edge, X plus the width in txt_W, would pass the
                    // template width; the error is shown beside txt_X and the box does not move. A
                    // non-numeric field throws and is caught below.
                    if (int.Parse(txt_X.Text) + int.Parse(txt_W.Text) > _template.Width)
                    {
                        string error = MainForm.GetString("XUC_UserTemplate_Test.AreaInputError");
                        errorProvider1.Clear();
                        errorProvider1.SetError(txt_X, error);
                        return;
                    }
                    int x = Convert.ToInt32(txt_X.Text.Trim());
                    // If the screen position derived from x would put the box past the panel's
                    // right edge, the box is placed flush with that edge, and the text and
                    // template X are recomputed from the clamped screen position.
                    if ((int)(x / proportion) >= pc_design.Width - _xbut.Width)
                    {
                        _xbut.Location = new Point((pc_design.Width - _xbut.Width), _xbut.Location.Y);
                        txt_X.Text = ((int)(((float)(pc_design.Width - _xbut.Width)) * proportion)).ToString();
                        _xbut.XlocationX = (int)((pc_design.Width - _xbut.Width) * proportion);
                        txt_XP.Text = ((_xbut.XlocationX * 100) / _template.Width).ToString();
                        //比对是否重叠
                        if (GetChongdie(_xbut))
                        {
                            // On a clash, the box returns to the last accepted screen point
                            // (_oldPoint) and template point (_Point).
                            _xbut.Location = new Point(_oldPoint.X, _oldPoint.Y);
                            _xbut.XlocationX = _Point.X;
                            _xbut.XlocationY = _Point.Y;
                        }
                        else
                        {
                            // Otherwise the position, possibly nudged by GetChongdie, becomes the
                            // new accepted point in both coordinate systems.
                            _oldPoint = new Point(_xbut.Location.X, _xbut.Location.Y);
                            _Point = new Point(_xbut.XlocationX, _xbut.XlocationY);

                            _xbut.Refresh();
                        }
                    }
                    else
                    {
                        // Within bounds, the typed value is kept exactly as template X, and the
                        // screen X is derived from it by dividing by proportion and truncating.
                        txt_X.Text = x.ToString();
                        _xbut.XlocationX = x;
                        txt_XP.Text = ((_xbut.XlocationX * 100) / _template.Width).ToString();
                        _xbut.Location = new Point((int)(x / proportion), _xbut.Location.Y);
                        //比对是否重叠
                        if (GetChongdie(_xbut))
                        {
                            _xbut.Location = new Point(_oldPoint.X, _oldPoint.Y);
                            _xbut.XlocationX = _Point.X;
                            _xbut.XlocationY = _Point.Y;

                        }
                        else
                        {
                            _oldPoint = new Point(_xbut.Location.X, _xbut.Location.Y);
                            _Point = new Point(_xbut.XlocationX, _xbut.XlocationY);

                            _xbut.Refresh();
                        }
                    }
                }
                catch
                {
                    // Parse failures land here: a message is shown and the fields are reloaded
                    // from the box, discarding the typed text.
                    string strTips = MainForm.GetString("XUC_UserTemplate_Test.TextEnterTips");
                    System.Windows.Forms.MessageBox.Show(strTips);
                    LoadControlProperty(_xbut);
                }
            }
        }
        //y最高
        private void txt_Y_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Same flow as the X handler, on the vertical axis, with bounds checked against the
            // template height and the panel's bottom edge.
            errorProvider1.Clear();
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            if (e.KeyChar == 13)
            {
                if (txt_Y.Text.Trim() == "")
                    return;
                if (pc_design == null || _xbut == null) return;
                try
                {
                    if (int.Parse(txt_Y.Text) + int.Parse(txt_H.Text) > _template.Height)
                    {
                        string error = MainForm.GetString("XUC_UserTemplate_Test.AreaInputError");
                        errorProvider1.Clear();
                        errorProvider1.SetError(txt_Y, error);
                        return;
                    }
                    int y = Convert.ToInt32(txt_Y.Text.Trim());
                    // This test compares the unrounded quotient y / proportion with the bottom
                    // limit, whereas the X handler truncates first.
                    if (y / proportion >= pc_design.Height - _xbut.Height)
                    {
                        _xbut.Location = new Point(_xbut.Location.X, pc_design.Height - _xbut.Height);
                        txt_Y.Text = ((int)((float)(pc_design.Height - _xbut.Height) * proportion)).ToString();
                        _xbut.XlocationY = (int)((pc_design.Height - _xbut.Height) * proportion);
                        txt_YP.Text = ((_xbut.XlocationY * 100) / _template.Height).ToString();
                        //比对是否重叠
                        if (GetChongdie(_xbut))
                        {
                            _xbut.Location = new Point(_oldPoint.X, _oldPoint.Y);
                            _xbut.XlocationX = _Point.X;
                            _xbut.XlocationY = _Point.Y;
                        }
                        else
                        {
                            _oldPoint = new Point(_xbut.Location.X, _xbut.Location.Y);
                            _Point = new Point(_xbut.XlocationX, _xbut.XlocationY);

                            _xbut.Refresh();
                        }
                    }
                    else
                    {
                        txt_Y.Text = y.ToString();
                        _xbut.XlocationY = y;
                        txt_YP.Text = ((_xbut.XlocationY * 100) / _template.Height).ToString();
                        _xbut.Location = new Point(_xbut.Location.X, (int)(y / proportion));
                        //比对是否重叠
                        if (GetChongdie(_xbut))
                        {
                            // On a clash, the last accepted screen and template points are
                            // restored.
                            _xbut.Location = new Point(_oldPoint.X, _oldPoint.Y);
                            _xbut.XlocationX = _Point.X;
                            _xbut.XlocationY = _Point.Y;
                        }
                        else
                        {
                            _oldPoint = new Point(_xbut.Location.X, _xbut.Location.Y);
                            _Point = new Point(_xbut.XlocationX, _xbut.XlocationY);

                            _xbut.Refresh();
                        }
                    }
                }
                catch
                {
                    string strTips = MainForm.GetString("XUC_UserTemplate_Test.TextEnterTips");
                    System.Windows.Forms.MessageBox.Show(strTips);
                    LoadControlProperty(_xbut);
                }
            }
        }
        //w最宽
        private void txt_W_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Same key filter and Enter handling as the X and Y fields.
            errorProvider1.Clear();
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar == 8))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            if (e.KeyChar == 13)
            {
                if (string.IsNullOrEmpty(txt_W.Text.Trim()))
                    return;
                if (pc_design == null || _xbut == null) return;
                try
                {
                    // The width is checked together with the current X, so both fields must hold
                    // numbers or the catch below runs.
                    if (int.Parse(txt_X.Text) + int.Parse(txt_W.Text) > _template.Width)
                    {
                        string error = MainForm.GetString("XUC_UserTemplate_Test.AreaInputError");
                        errorProvider1.Clear();
                        errorProvider1.SetError(txt_W, error);
                        return;
                    }
                    TextEdit txt = sender as TextEdit;
                    // SureTexts applies the typed text to the box through ref parameters; Xwidth
                    // is read afterwards to refresh the percentage.
                    SureTexts(ref _xbut, ref txt);
                    txt_WP.Text = ((_xbut.Xwidth * 100) / _template.Width).ToString();
                    _xbut.Size = new Size(_xbut.Width, _xbut.Height);
                    // On a clash, the last accepted screen size (_oldSize) and template size
                    // (_Size) are restored; otherwise the new size is remembered as the accepted
                    // one.
                    if (GetChongdie(_xbut))
                    {
                        _xbut.Size = new Size(_oldSize.Width, _oldSize.Height);
                        _xbut.Xwidth = _Size.Width;
                        _xbut.Xheight = _Size.Height;
                    }
                    else
                    {
                        _oldSize = new Size(_xbut.Width, _xbut.Height);
                        _Size = new Size(_xbut.Xwidth, _xbut.Xheight);
                    }
                }
                catch
                {
                    string strTips = MainForm.GetString("XUC_UserTemplate_Test.TextEnterTips");
                    System.Windows.Forms.MessageBox.Show(strTips);
                    LoadControlProperty(_xbut);
                }
            }
        }

    }
}
