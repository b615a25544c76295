using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SyriTor.PackageCore;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// Step 2 as a new user works it, on a MainForm over a temp program folder, from a template
    /// saved by the designer's Save and picked on step 1. Dialogs are answered from
    /// Application.Idle in the expected order; any other fails the test.
    /// </summary>
    public class Step2Tests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), "step2-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly string media;
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly List<Form> answered = new List<Form>();
        private readonly List<string> unexpected = new List<string>();
        private readonly MainForm main;
        private readonly XUC_StepPage_2_PlaylistEdit page;

        public Step2Tests()
        {
            media = app + "/media/";
            Directory.CreateDirectory(media);
            Directory.CreateDirectory(app + "/CompanyInfo");
            File.WriteAllText(app + "/CompanyInfo/Tester.reg", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SyriTor>\n<RegisterInfo>\n<Trade>catering</Trade>\n<Company>Tester</Company>\n<Email>t@example.com</Email>\n<SN>TEST</SN>\n</RegisterInfo>\n</SyriTor>\n");
            TestApp.StartIn(app);
            MainForm.DEFAULT_CULTURE = new System.Globalization.CultureInfo("en-US");
            MainForm.m_AppPath = app;
            MainForm.m_Trade = "exportsale";
            TemplateProperty.Horizon = TemplateProperty.BeBackGround = true;
            TemplateProperty.Resolution = "1920*1080";
            TemplateProperty.TemplateName = "Shop";
            Panel canvas = new Panel { Name = "Shop", Size = new Size(544, 306), BackgroundImage = new Bitmap(544, 306) };
            Graphics.FromImage(canvas.BackgroundImage).Clear(Color.DarkGreen);
            // model, name, left, top, width, height
            foreach (string area in new[] { "0 Video 10 10 250 160", "1 Image1 280 10 250 160", "18 StaticText1 10 180 250 40", "2 Scrolltext 10 240 520 40", "8 Logo 480 130 50 40" })
            {
                string[] a = area.Split(' ');
                int[] r = a.Skip(2).Select(int.Parse).ToArray();
                canvas.Controls.Add(new Xbutton { Tag = a[0], Text = a[1], Bounds = new Rectangle(r[0], r[1], r[2], r[3]), Xwidth = r[2] * 1920 / 544, Xheight = r[3] * 1920 / 544 });
            }
            Directory.CreateDirectory(app + "/SCENE/exportsale/Horizontal");
            new SyriTor.Template.Save(canvas, app + "/SCENE/exportsale/Horizontal/Shop.Xml", 1920, 1080);

            main = new MainForm();
            TestApp.Loaded();
            Application.Idle += Answer;
            XUC_StepPage_1_TemplateSelect step1 = main.xuc_sp_container.xuc_sp_template;
            TestApp.Call(step1, "pe_Click", All<PictureEdit>(step1.xsc_H).First(p => "Shop".Equals(p.Parent.Tag)), EventArgs.Empty);
            page = main.xuc_sp_container.xuc_sp_edit;
        }

        public void Dispose()
        {
            Application.Idle -= Answer;
            main.Dispose();
            TestApp.Restore();
            Directory.Delete(app, true);
            Assert.Empty(unexpected);
        }

        private void Answer(object sender, EventArgs e)
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f) && !(f is SavePackageProgressForm));
            if (dialog != null)
            {
                answered.Add(dialog);
                if (answers.Count > 0)
                {
                    answers.Dequeue()(dialog);
                }
                else
                {
                    unexpected.Add(dialog.GetType().Name);
                    dialog.Close();
                }
            }
        }

        internal static List<T> All<T>(Control owner)
        {
            return owner.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All<Control>(c))).OfType<T>().ToList();
        }

        private static MouseEventArgs Left(int x, int y, int clicks = 1)
        {
            return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
        }

        /// <summary>The next file dialog gets the names typed in, then Open.</summary>
        private void Pick(params string[] files)
        {
            answers.Enqueue(d => Open(d, files.Select(f => media + f)));
        }

        /// <summary>The file dialog gets the paths typed in, then Open.</summary>
        internal static void Open(Form dialog, IEnumerable<string> paths)
        {
            All<ComboBox>(dialog)[1].Text = string.Join(" ", paths.Select(f => "\"" + f + "\""));
            All<Button>(dialog).First(b => b.Text == "Open").PerformClick();
        }

        internal static void Clip(string path, int seconds)
        {
            Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=size=320x240:duration=" + seconds + " " + path) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>The area on the canvas.</summary>
        private Control Area(string tag)
        {
            return Area(page, tag);
        }

        private static Control Area(XUC_StepPage_2_PlaylistEdit page, string tag)
        {
            return All<Control>(TestApp.Field<Control>(page, "panelControlMainCenter")).First(c => tag.Equals(c.Tag));
        }

        private Size Shown(string tag)
        {
            return ((PictureEdit)Area(tag)).Image.Size;
        }

        /// <summary>A click on the area; a picture area's media list is returned.</summary>
        private XUC_MediaEditArea_Video Select(string tag)
        {
            return Select(page, tag);
        }

        private static XUC_MediaEditArea_Video Select(XUC_StepPage_2_PlaylistEdit page, string tag)
        {
            TestApp.Call(page, "MediaArea_MouseDown", Area(page, tag), Left(5, 5));
            return All<XUC_MediaEditArea_Video>(page).FirstOrDefault(m => tag.Equals(m.Tag));
        }

        /// <summary>A click on the area's "+", the file dialog answered with the files if any.</summary>
        private XUC_MediaEditArea_Video Add(string tag, params string[] files)
        {
            if (files.Length > 0)
            {
                Pick(files);
            }
            return Add(page, tag);
        }

        /// <summary>A click on the area's "+".</summary>
        internal static XUC_MediaEditArea_Video Add(XUC_StepPage_2_PlaylistEdit page, string tag)
        {
            XUC_MediaEditArea_Video area = Select(page, tag);
            TestApp.Call(area, "peOpen_MouseClick", All<PictureEdit>(TestApp.Field<Control>(area, "panelAdd")).Single(), Left(5, 5));
            return area;
        }

        /// <summary>"number file time" of each row of the area.</summary>
        private string[] Rows(string area)
        {
            return Table(area).Rows.Cast<DataRow>().Select(r => r["sequenceNumber"] + " " + r["imageFile"] + " " + r["intervalTime"]).ToArray();
        }

        private DataTable Table(string area)
        {
            return MainForm.m_DataSet.Tables[MainForm.DefaultItem.Id + "_" + area + "GridControl"];
        }

        /// <summary>A click at (x, y) on the thumbnail of the area's row index: 135,15 deletes, 110,15 edits, 75,45 plays.</summary>
        private void ClickRow(XUC_MediaEditArea_Video area, int index, int x, int y)
        {
            Select((string)area.Tag);
            Control panel = All<XUC_MediaFilePanel>(area).First(p => index.Equals(p.Tag));
            TestApp.Call(area, "pe_MouseClick", All<PictureEdit>(panel).First(p => "Preview".Equals(p.Tag)), Left(x, y));
        }

        [Fact]
        public void Media_FillTheAreasAsRows_TheTotalAddsUp_TheCanvasShowsTheFirst_AndANewBackgroundIsTaken()
        {
            Clip(media + "shop.mp4", 4);
            PackageCoreTestFiles.Jpeg(media + "sale.jpg", 400, 300);
            PackageCoreTestFiles.Jpeg(media + "logo.jpg", 60, 40);
            XUC_MediaEditArea_Video video = Add("Video", "shop.mp4", "sale.jpg");
            Add("Image1", "sale.jpg");
            Add("Logo", "logo.jpg");

            Assert.Equal(new[] { "1 shop.mp4 00:00:04", "2 sale.jpg 00:00:30" }, Rows("vid"));
            Assert.Equal(new[] { "1 sale.jpg 00:00:30" }, Rows("img1"));
            Assert.Equal(new[] { "1 logo.jpg 00:00:30" }, Rows("logo"));
            Assert.Equal("00:00:34", TestApp.Field<string>(video, "mediaTotalTime"));
            DataRow clip = Table("vid").Rows[0];
            // ffmpeg's frame of the clip, fitted into 48x48 (the file's icon would be square).
            Assert.Equal(new Size(48, 36), ((Image)clip["previewImage"]).Size);
            Assert.Equal(Properties.Settings.Default.DefaultSlideMode, clip["transferMode"]);
            Assert.Equal(new Size(1920, 1440), Shown("Video"));
            Assert.Equal(new Size(400, 300), Shown("Image1"));
            Assert.Equal(new Size(60, 40), Shown("Logo"));

            // Saved, then opened again on step 3: the clip gets its length back.
            main.xuc_sp_container.SaveProgram(app + "\\programmes\\shop");
            main.xuc_sp_container.xuc_sp_schedule.OpenProgram(app + "\\programmes\\shop");
            Assert.Equal(new[] { "1 shop.mp4 00:00:04", "2 sale.jpg 00:00:30" }, Rows("vid"));
            Assert.Equal("00:00:34", TestApp.Field<string>(Select("Video"), "mediaTotalTime"));

            // Step 1's template editor leaves tempBg.jpg, which step 2 takes as the background.
            string folder = app + "\\SCENE\\exportsale\\Horizontal\\Shop\\";
            PackageCoreTestFiles.Jpeg(folder + "tempBg.jpg", 800, 450);
            page.UpdateCurrentTemplate(folder + "tempBg.jpg", folder + "Bg.jpg", null);
            Assert.Equal(new Size(800, 450), Shown("Background"));
            Assert.Equal(File.ReadAllBytes(folder + "tempBg.jpg"), File.ReadAllBytes(folder + "Bg.jpg"));
        }

        [Fact]
        public void Media_AreReorderedByDragging_DeletedOnceConfirmed_AndEditedInPlace()
        {
            for (int i = 1; i <= 3; i++)
            {
                PackageCoreTestFiles.Jpeg(media + i + ".jpg", 100 * i, 100);
            }
            XUC_MediaEditArea_Video video = Add("Video", "1.jpg", "2.jpg", "3.jpg");

            // The third row is dragged up; the pointer passes the second, then the first.
            Control moving = All<XUC_MediaFilePanel>(video).First(p => 2.Equals(p.Tag)).panelControlMain;
            TestApp.Call(video, "xuc_mediaFilePanel_MouseDown", moving, Left(20, 20));
            for (int y = 300; y >= 40; y -= 20)
            {
                Point at = moving.PointToClient(moving.Parent.Parent.PointToScreen(new Point(40, y)));
                TestApp.Call(video, "xuc_mediaFilePanel_MouseMove", moving, Left(at.X, at.Y, 0));
            }
            TestApp.Call(video, "xuc_mediaFilePanel_MouseUp", moving, Left(20, 20));
            Assert.Equal(new[] { "1 3.jpg 00:00:30", "2 1.jpg 00:00:30", "3 2.jpg 00:00:30" }, Rows("vid"));
            Assert.Equal(new Size(300, 100), Shown("Video"));

            string asked = null;
            answers.Enqueue(box => { asked = TestApp.Field<Control>(box, "labelControl1").Text; box.DialogResult = DialogResult.OK; });
            ClickRow(video, 1, 135, 15);
            Assert.Equal(MainForm.GetString("XUC_StepPage_2_PlaylistEdit.DeleteMedia"), asked);
            Assert.Equal(new[] { "1 3.jpg 00:00:30", "2 2.jpg 00:00:30" }, Rows("vid"));

            answers.Enqueue(edit =>
            {
                Pick("1.jpg");
                All<Button>(edit).First(b => b.Text == "...").PerformClick();
                All<NumericUpDown>(edit).Single().Value = 12;
                All<ComboBox>(edit).Single().SelectedItem = "5";
                All<Button>(edit).First(b => b.Text == MainForm.GetString("Template_Select.Confirm")).PerformClick();
            });
            ClickRow(video, 0, 110, 15);
            Assert.Equal(new[] { "1 1.jpg 00:00:12", "2 2.jpg 00:00:30" }, Rows("vid"));
            Assert.Equal(5, Table("vid").Rows[0]["transferMode"]);
            Assert.Equal("00:00:42", TestApp.Field<string>(video, "mediaTotalTime"));
            Assert.Equal(new Size(100, 100), Shown("Video"));

            // The last row dragged straight onto the first stops next to it; the first is then
            // deleted. Rows and panels stay in step, and the new first, a picture named in upper
            // case, is shown as a picture.
            PackageCoreTestFiles.Jpeg(media + "4.JPG", 400, 100);
            PackageCoreTestFiles.Jpeg(media + "5.JPG", 500, 100);
            Add("Video", "4.JPG", "5.JPG");
            moving = All<XUC_MediaFilePanel>(video).First(p => 3.Equals(p.Tag)).panelControlMain;
            Control first = All<XUC_MediaFilePanel>(video).First(p => 0.Equals(p.Tag));
            TestApp.Call(video, "xuc_mediaFilePanel_MouseDown", moving, Left(20, 20));
            Point onFirst = moving.PointToClient(moving.Parent.Parent.PointToScreen(new Point(40, first.Top + 40)));
            TestApp.Call(video, "xuc_mediaFilePanel_MouseMove", moving, Left(onFirst.X, onFirst.Y, 0));
            TestApp.Call(video, "xuc_mediaFilePanel_MouseUp", moving, Left(20, 20));
            answers.Enqueue(box => box.DialogResult = DialogResult.OK);
            ClickRow(video, 0, 135, 15);
            Assert.Equal(new[] { "1 5.JPG 00:00:30", "2 2.jpg 00:00:30", "3 4.JPG 00:00:30" }, Rows("vid"));
            Assert.Equal(new[] { "0 5.JPG", "1 2.jpg", "2 4.JPG" }, All<XUC_MediaFilePanel>(video).Where(p => p.imageFileFullName != "").OrderBy(p => p.Top).Select(p => p.Tag + " " + Path.GetFileName(p.imageFileFullName)));
            Assert.Equal(new Size(500, 100), Shown("Video"));
        }

        [Fact]
        public void StaticText_IsTypedAndStyled_TheCanvasFollows_AndTheItemKeepsIt()
        {
            Select("StaticText1");
            RichTextBox text = (RichTextBox)Area("StaticText1");
            text.Text = "Fresh bread";
            // The first family, picked after the area showed a font (Arial) that may be no item.
            FontEdit fonts = TestApp.Field<FontEdit>(page, "fontEditStatic");
            fonts.SelectedIndex = 0;
            string family = fonts.Text;
            TestApp.Field<SpinEdit>(page, "spinEditStaticSize").Value = 60;
            TestApp.Field<ColorEdit>(page, "colorEditStatic").Color = Color.Red;
            foreach (string button in new[] { "simpleButtonBold", "simpleButtonTilt", "simpleButtonUnderline", "simpleButtonRight" })
            {
                TestApp.Call(page, "simpleButtonBold_Click", TestApp.Field<Control>(page, button), EventArgs.Empty);
            }

            Assert.Equal(family + " " + (FontStyle.Bold | FontStyle.Italic | FontStyle.Underline), text.Font.Name + " " + text.Font.Style);
            Assert.Equal(Color.Red, text.ForeColor);
            Assert.Equal(HorizontalAlignment.Right, text.SelectionAlignment);
            StaticTextEdit area = MainForm.StaticTextDI["StaticText1"], item = MainForm.DefaultItem.StaticText;
            Assert.Equal("Fresh bread|" + family + "|60|Right|True", string.Join("|", area.TextStr, area.TextFontFamily, area.TextSize, area.TextAlignment, area.TextBold && area.TextTilt && area.TextUnderline));
            Assert.Equal(family + "|60|Color [Red]|True", string.Join("|", item.TextFont, item.TextSize, item.TextColor, item.TextBold && item.TextTilt && item.TextUnderline));

            // Back on the area, its alignment lights its own button.
            Select("Video");
            Select("StaticText1");
            Assert.Equal(Color.BlueViolet, TestApp.Field<Control>(page, "simpleButtonRight").BackColor);
        }

        [Fact]
        public void Ticker_TextSizeColoursTransparencyDirectionAndSpeed_GoIntoTheItem()
        {
            ScrollingText ticker = MainForm.DefaultItem.ScrollingText;
            // The grey tip in the empty box is no ticker text.
            Assert.Equal("", ticker.TextString);
            Select("Text");
            MemoEdit memo = TestApp.Field<MemoEdit>(page, "memoEditScrollText");
            TestApp.Call(page, "memoEditScrollText_Enter", memo, EventArgs.Empty);
            memo.Text = "Big sale today";
            TestApp.Field<SpinEdit>(page, "spinEditScrollSize").Value = 60;
            TestApp.Field<ColorEdit>(page, "colorEditScrollForeColor").Color = Color.Yellow;
            TestApp.Field<ColorEdit>(page, "colorEditScrollBGColor").Color = Color.Navy;
            TestApp.Field<ComboBoxEdit>(page, "comboBoxEditTransParent").SelectedIndex = 2;
            TestApp.Call(page, "picRadioLeft_Click", TestApp.Field<Control>(page, "picRadioUp"), EventArgs.Empty);
            TestApp.Call(page, "picRadioSlow_Click", TestApp.Field<Control>(page, "picRadioFast"), EventArgs.Empty);

            Assert.Equal("Big sale today|60|Color [Yellow]|Color [Navy]|50%|3|3|True", string.Join("|", ticker.TextString, ticker.FontSize, ticker.ForeColor, ticker.BackColor, ticker.Transparency, ticker.ScrollDirection, ticker.Speed, ticker.Enabled));
            Assert.Equal("Big sale today " + Color.Yellow, Area("Text").Text + " " + Area("Text").ForeColor);
        }

        [Fact]
        public void Previews_AFileInItsWindow_TheProgrammeAsPageAndWindow_AndItsThumbnail()
        {
            Clip(media + "shop.mp4", 4);
            Clip(media + "more.mp4", 1);
            PackageCoreTestFiles.Jpeg(media + "sale.jpg", 400, 300);
            XUC_MediaEditArea_Video video = Add("Video", "shop.mp4", "sale.jpg", "more.mp4");
            Add("Image1", "sale.jpg");

            string playing = null;
            answers.Enqueue(preview => { playing = TestApp.Field<Control>(preview, "axWindowsMediaPlayer1").Text; preview.Close(); });
            ClickRow(video, 0, 75, 45);
            Assert.Equal("Playing: " + media + "shop.mp4", playing);

            // A video after a picture in the video area starts a second play list.
            MainForm.DefaultItem.ScrollingText.TextString = "Big sale today";
            bool canPlay;
            PreviewForm programme = new PreviewForm(MainForm.DefaultItem, MainForm.m_DataSet, out canPlay);
            Assert.True(canPlay);
            string html = File.ReadAllText(app + "/Program/output.html");
            Assert.Contains("<param name=\"url\" value=\"3.wpl\" />", html);
            Assert.Contains("<media src='" + media + "shop.mp4'/>", File.ReadAllText(app + "/Program/1.wpl"));
            Assert.Contains("<media src='" + media + "more.mp4'/>", File.ReadAllText(app + "/Program/3.wpl"));
            // Over the page: the logo, date and time layer, owning the ticker's band, owning its text.
            string layers = "";
            answers.Enqueue(window =>
            {
                for (Form f = window; f.OwnedForms.Length > 0; f = f.OwnedForms[0])
                {
                    layers += f.OwnedForms[0].GetType().Name + " ";
                }
                window.Close();
            });
            programme.ShowDialog(main);
            Assert.Equal("logoDateTimerForm ScrollBackForm ScrollTitle ", layers);

            page.CreateThumb();
            using (Bitmap thumb = new Bitmap(app + "/buffer/" + XUC_StepPage_2_PlaylistEdit.thumbSig + ".png"))
            {
                Assert.Equal(new Size(460, 260), thumb.Size);
                // Inside the video area: the clip's frame, not the green background.
                Assert.NotEqual(Color.DarkGreen.ToArgb(), thumb.GetPixel(60, 60).ToArgb());
            }
        }

        [Fact]
        public void TheCanvas_IsLaidOutAgain_WhenThePageGrows()
        {
            int width = Area("Background").Width;
            XUC_StepPage_Container.SINGLE_PAGE_WIDTH += 400;
            try
            {
                page.ReUpdate();
                Assert.True(Area("Background").Width > width);
            }
            finally
            {
                XUC_StepPage_Container.SINGLE_PAGE_WIDTH -= 400;
            }
        }

        [Fact]
        public void HarmlessMistakes_AHugePicture_AnEleventhLogo_AndVideoForAPictureArea_AreRefused()
        {
            string said = null;
            PackageCoreTestFiles.Jpeg(media + "huge.jpg", 9000, 4001);
            Pick("huge.jpg");
            // A plain MessageBox, titled with the file.
            answers.Enqueue(box => { said = box.Text; box.Close(); });
            Add("Image1");
            Assert.Empty(Rows("img1"));

            Pick(Enumerable.Range(0, 11).Select(i => PackageCoreTestFiles.Jpeg(media + i + ".jpg", 40, 30).Substring(media.Length)).ToArray());
            answers.Enqueue(box => { said += "|" + TestApp.Field<Control>(box, "labelControl1").Text; box.DialogResult = DialogResult.OK; });
            Add("Logo");
            Assert.Empty(Rows("logo"));
            Assert.Equal(media + "huge.jpg|" + MainForm.GetString("XUC_MediaEditArea_Video.AddLogoCountTips"), said);

            // A picture area's dialog offers pictures only; the video area's offers videos too.
            string[] offered = new string[2];
            answers.Enqueue(d => { offered[0] = All<ComboBox>(d)[0].Text; d.Close(); });
            Add("Image1");
            answers.Enqueue(d => { offered[1] = All<ComboBox>(d)[0].Text; d.Close(); });
            Add("Video");
            Assert.DoesNotContain("mp4", offered[0]);
            Assert.Contains("mp4", offered[1]);
        }
    }
}
