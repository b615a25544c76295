/*
 * Drives the scrolling-ticker settings of the playlist edit page. It handles three alignment
 * buttons, picture-based radio groups for scroll direction and speed, and a memo for the ticker
 * text that shows a gray placeholder when empty. The handlers write into
 * MainForm.DefaultItem.ScrollingText and mark MainForm.hasSaved false. They push text or alignment
 * into text controls held in the first child of panelControlMainCenter, picked by Tag. Direction
 * and speed clicks share one dispatcher keyed by the clicked picture's Tag. The memo's Enter and
 * Leave handlers swap the placeholder in and out, using ForeColor (Gray or Black) as the flag that
 * EditValueChanged reads to tell the placeholder from typed text.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;

using System.Drawing.Imaging;

namespace SyriTor
{
   public partial class XUC_StepPage_2_PlaylistEdit : DevExpress.XtraEditors.XtraUserControl
   {
      #region simpleButtonScrollLeft_Click
      /// <summary>
      /// Shared by the three alignment buttons, whose Tags SL, SM and SR map to Left, Center and
      /// Right; nothing changes unless a preview control is loaded and the selected area is a text
      /// area.
      /// </summary>
      private void simpleButtonScrollLeft_Click(object sender, EventArgs e)
      {
         DevExpress.XtraEditors.SimpleButton button = sender as DevExpress.XtraEditors.SimpleButton;
         // The button's Tag must be set, since ToString is called on it directly.
         string actionFlag = button.Tag.ToString();

         // Only the first child of the center panel is searched; its own children are the tagged
         // layout areas.
         if (this.panelControlMainCenter.Controls.Count > 0)
         {
            MainForm.hasSaved = false;
            foreach (Control c in this.panelControlMainCenter.Controls[0].Controls)
            {
               // Every child must carry a non-null Tag for Equals to be called; a match needs the
               // Tag to equal selectedArea and selectedArea to start with "Text".
               if (c.Tag.Equals(this.selectedArea) && this.selectedArea.StartsWith("Text"))
               {
                  switch (actionFlag)
                  {
                     case "SL":
                        {
                           MainForm.hasSaved = false;
                           c.RightToLeft = RightToLeft.No;
                           ((TransParentRichText)c).SelectionAlignment = HorizontalAlignment.Left;
                           // All three buttons are repainted whichever one was clicked.
                           this.simpleButtonScrollLeft.Refresh();
                           this.simpleButtonScrollMiddle.Refresh();
                           this.simpleButtonScrollRight.Refresh();
                        }
                        break;
                     case "SM":
                        {
                           MainForm.hasSaved = false;
                           c.RightToLeft = RightToLeft.No;
                           ((TransParentRichText)c).SelectionAlignment = HorizontalAlignment.Center;
                           this.simpleButtonScrollLeft.Refresh();
                           this.simpleButtonScrollMiddle.Refresh();
                           this.simpleButtonScrollRight.Refresh();
                        }
                        break;
                     case "SR":
                        {
                           MainForm.hasSaved = false;
                           c.RightToLeft = RightToLeft.No;
                           ((TransParentRichText)c).SelectionAlignment = HorizontalAlignment.Right;
                           this.simpleButtonScrollLeft.Refresh();
                           this.simpleButtonScrollMiddle.Refresh();
                           this.simpleButtonScrollRight.Refresh();
                        }
                        break;
                  }
               }
            }

            // Runs after the loop whether or not any control matched, but only when the panel has
            // a child; it copies the chosen background color into the default item.
            MainForm.DefaultItem.ScrollingText.BackColor = this.colorEditScrollBGColor.Color;
         }
      }
      #endregion


      #region picRadioLeft_Click
      /// <summary>
      /// Direction pictures pass their Tag (Left, Right, Up or Down) to the shared dispatcher.
      /// </summary>
      private void picRadioLeft_Click(object sender, EventArgs e)
      {
         DevExpress.XtraEditors.PictureEdit radio = sender as DevExpress.XtraEditors.PictureEdit;
         RadioDirectionCheck(radio.Tag.ToString());
      }
      #endregion

      #region RadioDirectionCheck
      /// <summary>
      /// Maps a radio Tag to settings; the local field is zero-based while the stored value is
      /// one-based, e.g. "Up" gives scrollDirection 2 and ScrollDirection "3", and "Fast" gives
      /// scrollSpeed 2 and Speed 3. Each case checks its own picture and unchecks the other three
      /// of its group only, so the direction and speed groups stay independent. An unknown Tag
      /// changes nothing but hasSaved.
      /// </summary>
      private void RadioDirectionCheck(string radioTag)
      {
         MainForm.hasSaved = false;

         string radioHit = radioTag;
         switch (radioHit)
         {
            case "Left":
               {
                  this.scrollDirection = 0;

                  MainForm.hasSaved = false;
                  // The default item stores the direction as a string, unlike Speed, which is
                  // numeric.
                  MainForm.DefaultItem.ScrollingText.ScrollDirection = "1";

                  this.picRadioLeft.Image = global::SyriTor.Properties.Resources.checkTrue;
                  this.picRadioRight.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioUp.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioDown.Image = global::SyriTor.Properties.Resources.checkFalse;

                  //Common decision
                  this.simpleButtonScrollLeft.Visible = false;
                  this.simpleButtonScrollMiddle.Visible = false;
                  this.simpleButtonScrollRight.Visible = false;

                  // Left and Up also copy the memo text into the selected text control; Right and
                  // Down do not.
                  if (this.panelControlMainCenter.Controls.Count > 0)
                  {
                     MainForm.hasSaved = false;
                     foreach (Control c in this.panelControlMainCenter.Controls[0].Controls)
                     {
                        if (c.Tag.Equals(this.selectedArea) && this.selectedArea.StartsWith("Text"))
                        {
                           c.Text = this.memoEditScrollText.Text;
                        }
                     }
                  }
               }
               break;
            case "Right":
               {
                  this.scrollDirection = 1;

                  MainForm.hasSaved = false;
                  MainForm.DefaultItem.ScrollingText.ScrollDirection = "2";

                  this.picRadioLeft.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioRight.Image = global::SyriTor.Properties.Resources.checkTrue;
                  this.picRadioUp.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioDown.Image = global::SyriTor.Properties.Resources.checkFalse;

                  //Common decision
                  this.simpleButtonScrollLeft.Visible = false;
                  this.simpleButtonScrollMiddle.Visible = false;
                  this.simpleButtonScrollRight.Visible = false;

               }
               break;
            case "Up":
               {
                  this.scrollDirection = 2;

                  MainForm.hasSaved = false;
                  MainForm.DefaultItem.ScrollingText.ScrollDirection = "3";

                  
                  this.picRadioLeft.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioRight.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioUp.Image = global::SyriTor.Properties.Resources.checkTrue;
                  this.picRadioDown.Image = global::SyriTor.Properties.Resources.checkFalse;

                  //Common decision
                  this.simpleButtonScrollLeft.Visible = false;
                  this.simpleButtonScrollMiddle.Visible = false;
                  this.simpleButtonScrollRight.Visible = false;

                  if (this.panelControlMainCenter.Controls.Count > 0)
                  {
                     MainForm.hasSaved = false;
                     foreach (Control c in this.panelControlMainCenter.Controls[0].Controls)
                     {
                        if (c.Tag.Equals(this.selectedArea) && this.selectedArea.StartsWith("Text"))
                        {
                           c.Text = this.memoEditScrollText.Text;
                        }
                     }
                  }

               }
               break;
            case "Down":
               {
                  this.scrollDirection = 3;

                  MainForm.hasSaved = false;
                  MainForm.DefaultItem.ScrollingText.ScrollDirection = "4";

                  
                  this.picRadioLeft.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioRight.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioUp.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioDown.Image = global::SyriTor.Properties.Resources.checkTrue;

                  // Down is the only direction that shows the alignment buttons.
                  this.simpleButtonScrollLeft.Visible = true;
                  this.simpleButtonScrollMiddle.Visible = true;
                  this.simpleButtonScrollRight.Visible = true;
               }
               break;
            case "Slow":
               {
                  // Speed cases leave the direction pictures untouched and do not refresh the
                  // preview text.
                  this.scrollSpeed = 0;

                  MainForm.DefaultItem.ScrollingText.Speed = 1;

                  this.picRadioSlow.Image = global::SyriTor.Properties.Resources.checkTrue;
                  this.picRadioMedium.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioFast.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioRapid.Image = global::SyriTor.Properties.Resources.checkFalse;
               }
               break;
            case "Medium":
               {
                  this.scrollSpeed = 1;

                  MainForm.DefaultItem.ScrollingText.Speed = 2;
                  
                  this.picRadioSlow.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioMedium.Image = global::SyriTor.Properties.Resources.checkTrue;
                  this.picRadioFast.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioRapid.Image = global::SyriTor.Properties.Resources.checkFalse;
               }
               break;
            case "Fast":
               {
                  this.scrollSpeed = 2;

                  MainForm.DefaultItem.ScrollingText.Speed = 3;
                  
                  this.picRadioSlow.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioMedium.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioFast.Image = global::SyriTor.Properties.Resources.checkTrue;
                  this.picRadioRapid.Image = global::SyriTor.Properties.Resources.checkFalse;
               }
               break;
            case "Rapid":
               {
                  this.scrollSpeed = 3;

                  MainForm.DefaultItem.ScrollingText.Speed = 4;
                  
                  this.picRadioSlow.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioMedium.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioFast.Image = global::SyriTor.Properties.Resources.checkFalse;
                  this.picRadioRapid.Image = global::SyriTor.Properties.Resources.checkTrue;
               }
               break;
         }
      }
      #endregion


      #region picRadioSlow_Click
      /// <summary>
      /// Speed pictures use the same dispatcher; their Tags (Slow, Medium, Fast, Rapid) never
      /// collide with direction Tags, so one switch serves both groups.
      /// </summary>
      private void picRadioSlow_Click(object sender, EventArgs e)
      {
         DevExpress.XtraEditors.PictureEdit radio = sender as DevExpress.XtraEditors.PictureEdit;
         RadioDirectionCheck(radio.Tag.ToString());
      }
      #endregion

      #region memoEditScrollText
      /// <summary>
      /// Unlike the other handlers, this matches controls whose Tag is exactly "Text" rather than
      /// selectedArea.
      /// </summary>
      private void memoEditScrollText_EditValueChanged(object sender, EventArgs e)
      {
         MainForm.hasSaved = false;

         if (this.panelControlMainCenter.Controls.Count > 0)
         {
            foreach (Control c in this.panelControlMainCenter.Controls[0].Controls)
            {
               if (c.Tag.ToString() == "Text")
               {
                  // The cast yields null for a non-TransParentRichText control, so any control
                  // tagged "Text" must be one before its Text is set.
                  TransParentRichText rtb = c as TransParentRichText;
                  // The placeholder string is never copied into the preview; only real text is
                  // shown, colored with the default item's ForeColor.
                  if (this.memoEditScrollText.Text != MainForm.GetString("XUC_StepPage_2_PlaylistEdit.TextTips"))
                  {
                     rtb.Text = this.memoEditScrollText.Text;
                     rtb.ForeColor = MainForm.DefaultItem.ScrollingText.ForeColor;
                  }
                  
               }
            }

            // Typed text is always stored. Text equal to the placeholder is stored only when the
            // memo is Black, meaning the user actually typed those words after Enter cleared the
            // gray placeholder.
            if (this.memoEditScrollText.Text != MainForm.GetString("XUC_StepPage_2_PlaylistEdit.TextTips"))
            {
               MainForm.DefaultItem.ScrollingText.TextString = this.memoEditScrollText.Text;
            }
            else if (this.memoEditScrollText.Text == MainForm.GetString("XUC_StepPage_2_PlaylistEdit.TextTips") 
               && this.memoEditScrollText.ForeColor == Color.Black)
            {
               MainForm.DefaultItem.ScrollingText.TextString = this.memoEditScrollText.Text;
            }            
         }
      }
      #endregion

      #region memoEditScrollText_Enter
      /// <summary>
      /// Gray marks the placeholder as showing. Clearing it makes EditValueChanged see "", which
      /// differs from the placeholder, so TextString becomes "" and the preview text is emptied.
      /// </summary>
      private void memoEditScrollText_Enter(object sender, EventArgs e)
      {
         if (this.memoEditScrollText.ForeColor == Color.Gray)
         {
            this.memoEditScrollText.Text = "";
            // Switching to Black marks whatever follows as user text, which EditValueChanged
            // relies on.
            this.memoEditScrollText.ForeColor = Color.Black;
         }
      }
      #endregion

      #region memoEditScrollText_Leave
      /// <summary>
      /// Only an empty memo gets the placeholder back; typed text is left as is.
      /// </summary>
      private void memoEditScrollText_Leave(object sender, EventArgs e)
      {
         if (this.memoEditScrollText.Text == "")
         {
            // ForeColor is set to Gray before Text so that EditValueChanged, seeing the
            // placeholder with a Gray color, leaves TextString unchanged. Reversing the order
            // would still see Black and store the placeholder as the ticker text.
            this.memoEditScrollText.ForeColor = Color.Gray;
            this.memoEditScrollText.Text = MainForm.GetString("XUC_StepPage_2_PlaylistEdit.TextTips");
         }
      }
      #endregion

      /// <summary>
      /// Disposes the designer's component container, if any, before the base control; with
      /// disposing false, only the base cleanup runs.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (this.components != null))
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

   }
}
