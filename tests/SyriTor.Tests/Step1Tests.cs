using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using SyriTor.PackageCore;
using Xunit;

namespace SyriTor.Tests
{
    /// <summary>
    /// Step 1 on a MainForm over a temp program folder: templates made in the designer, then
    /// edited, previewed, deleted, filtered and picked from their tiles. The dialogs the code opens
    /// are answered from Application.Idle in the expected order; any other one fails the test.
    /// </summary>
    public class Step1Tests : IDisposable
    {
        private readonly string app = Path.Combine(Path.GetTempPath(), "step1-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private readonly Queue<KeyValuePair<Type, Action<Form>>> answers = new Queue<KeyValuePair<Type, Action<Form>>>();
        private readonly List<Form> answered = new List<Form>();
        private readonly List<string> shown = new List<string>(), unexpected = new List<string>();
        private readonly List<string> hResolution = new List<string>(Utilities.HResolution);
        private MainForm main;

        public Step1Tests()
        {
            Directory.CreateDirectory(app + "/CompanyInfo");
            File.WriteAllText(app + "/CompanyInfo/Tester.reg", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SyriTor>\n<RegisterInfo>\n<Trade>catering</Trade>\n<Company>Tester</Company>\n<Email>t@example.com</Email>\n<SN>TEST</SN>\n</RegisterInfo>\n</SyriTor>\n");
            TestApp.StartIn(app);
            MainForm.DEFAULT_CULTURE = new CultureInfo("en-US");
            XUC_UserTemplate_Test.STRVALUE = null;
            Start();
            Application.Idle += Answer;
        }

        public void Dispose()
        {
            Application.Idle -= Answer;
            main.Dispose();
            Utilities.HResolution.Clear();
            Utilities.HResolution.AddRange(hResolution);
            TestApp.Restore();
            Directory.Delete(app, true);
            Assert.Empty(unexpected);
        }

        /// <summary>A (re)start: a new MainForm, and the shared state its Load leaves.</summary>
        private void Start()
        {
            if (main != null)
            {
                main.Dispose();
            }
            main = new MainForm();
            TestApp.Loaded();
        }

        private XUC_StepPage_1_TemplateSelect Page
        {
            get { return main.xuc_sp_container.xuc_sp_template; }
        }

        private string Scene(string file)
        {
            return app + "/SCENE/exportsale/" + file;
        }

        private void Answer(object sender, EventArgs e)
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
            if (dialog != null)
            {
                answered.Add(dialog);
                if (answers.Count > 0 && answers.Peek().Key.IsInstanceOfType(dialog))
                {
                    answers.Dequeue().Value(dialog);
                }
                else
                {
                    unexpected.Add(dialog.GetType().Name);
                    dialog.Close();
                }
            }
        }

        private void Reply<T>(Action<T> act) where T : Form
        {
            answers.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), dialog => act((T)dialog)));
        }

        /// <summary>The next MessageBoxB is answered OK (Yes); its text goes to shown.</summary>
        private void Ok()
        {
            Reply<MessageBoxB>(box => { shown.Add(TestApp.Field<Control>(box, "labelControl1").Text); box.DialogResult = DialogResult.OK; });
        }

        private static MouseEventArgs Left(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        /// <summary>"+" on step 1: the new-template dialog, then the designer, saved after design.</summary>
        private void Create(string name, bool landscape, string resolution, Action<XUC_UserTemplate_Test> design)
        {
            Reply<Template_Select>(ts =>
            {
                TestApp.Field<TextEdit>(ts, "textEditName").Text = name;
                TestApp.Field<RadioButton>(ts, landscape ? "radioH" : "radioV").Checked = true;
                TestApp.Field<ComboBoxEdit>(ts, "comboBoxEditResolution").Text = resolution;
                TestApp.Call(ts, "simpleButtonConfirm_Click", null, EventArgs.Empty);
            });
            Designer(d => { design(d); Save(d); });
            TestApp.Call(Page, "peAddTemplate_Click", null, EventArgs.Empty);
        }

        private void Designer(Action<XUC_UserTemplate_Test> act)
        {
            Reply<UserTemplate>(ut => act(TestApp.Field<XUC_UserTemplate_Test>(ut, "xutt")));
        }

        private void Save(XUC_UserTemplate_Test d)
        {
            Ok();
            TestApp.Call(d, "pe_Save_Click", null, EventArgs.Empty);
        }

        /// <summary>A click on a tool icon; returns the new area.</summary>
        private static Xbutton Add(XUC_UserTemplate_Test d, string key)
        {
            TestApp.Call(d, "pb_Click", TestApp.Field<XUC_Ctrl>(d, "template_btn").Controls.Cast<PictureBox>().First(p => (string)p.Tag == key), Left(5, 5));
            return TestApp.Field<Dictionary<string, Xbutton>>(d, "_dicBut").Values.LastOrDefault();
        }

        /// <summary>Press at (x, y) on the area, move by (dx, dy), release.</summary>
        private static void Drag(XUC_UserTemplate_Test d, Xbutton b, int x, int y, int dx, int dy)
        {
            TestApp.Call(d, "MyMouseMove", b, new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            TestApp.Call(d, "MyMouseDown", b, Left(x, y));
            TestApp.Call(d, "MyMouseMove", b, Left(x + dx, y + dy));
            TestApp.Call(d, "MyMouseUp", b, Left(x + dx, y + dy));
        }

        /// <summary>The area clicked, then a value and Enter typed in txt_X/Y/W/H.</summary>
        private static void Type(XUC_UserTemplate_Test d, Xbutton b, string box, int value)
        {
            Drag(d, b, b.Width / 2, b.Height / 2, 0, 0);
            TextEdit text = TestApp.Field<TextEdit>(d, box);
            text.Text = value.ToString();
            TestApp.Call(d, box + "_KeyPress", text, new KeyPressEventArgs('\r'));
        }

        /// <summary>The area clicked, then its menu item (layers) chosen.</summary>
        private static void Menu(XUC_UserTemplate_Test d, Xbutton b, string item)
        {
            Drag(d, b, b.Width / 2, b.Height / 2, 0, 0);
            TestApp.Call(d, item, null, EventArgs.Empty);
        }

        private static PictureEdit Tile(XtraScrollableControl tab, string name)
        {
            Control tile = tab.Controls.Cast<Control>().FirstOrDefault(c => (string)c.Tag == name);
            return tile == null ? null : tile.Controls.OfType<PictureEdit>().First();
        }

        private string Area(string template, string name, string attribute)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(Scene(template + ".Xml"));
            XmlElement area = (XmlElement)xml.SelectSingleNode("//Area[@name='" + name + "']");
            return area == null ? null : area.GetAttribute(attribute);
        }

        [Fact]
        public void LandscapeAndPortraitTemplates_AreDesignedSaved_AndTheirTilesStayAfterARestart()
        {
            int[] video = new int[4];
            Create("Shop", true, "1920*1080", d =>
            {
                Xbutton v = Add(d, "Video");
                Drag(d, v, 30, 15, 90, 60);
                Drag(d, v, v.Width - 2, v.Height - 2, 61, 33);
                Type(d, Add(d, "Image"), "txt_Y", 600);
                Type(d, Add(d, "Text"), "txt_Y", 950);
                Type(d, Add(d, "Logo"), "txt_X", 1600);
                Xbutton date = Add(d, "Date");
                TestApp.Field<ComboBoxEdit>(d, "cbe_style").SelectedIndex = 2;
                Type(d, date, "txt_X", 600);
                Add(d, "Time");
                TestApp.Field<ComboBoxEdit>(d, "cbe_style").SelectedIndex = 1;
                Menu(d, v, "ToolItemTop_Click");
                TestApp.Field<ColorEdit>(d, "ce_BgChangeColor").Color = Color.Navy;
                video = new[] { v.Left, v.Top, v.Xwidth, v.Xheight };
            });
            Assert.Equal(new[] { 100, 70 }, video.Take(2));
            Assert.True(video[2] % 4 == 0 && video[3] % 2 == 0 && video[2] > 256, string.Join(",", video));
            Assert.Equal("55.23%", Area("Horizontal/Shop", "Image1", "top"));
            Assert.Equal("3", Area("Horizontal/Shop", "Date", "style"));
            Assert.Equal("2", Area("Horizontal/Shop", "Time", "style"));
            Assert.Equal("6", Area("Horizontal/Shop", "Video", "zindex"));
            Assert.Equal("Navy", Area("Horizontal/Shop", "Bg", "color"));
            Assert.DoesNotContain(null, new[] { Area("Horizontal/Shop", "Text", "top"), Area("Horizontal/Shop", "Logo", "left") });
            Assert.Equal("1920*1080|", File.ReadAllText(app + "/ReMark/Shop.txt"));

            Create("Tall", false, "720*1280", d =>
            {
                Xbutton v = Add(d, "Video");
                Drag(d, v, v.Width - 2, v.Height - 2, 37, 51);
                video = new[] { v.Xwidth, v.Xheight };
            });
            // Portrait snaps the other way round: 165 x 115 px at 2.00 gives width 330 (even) and
            // height 232 (a multiple of 4), where landscape would give 332 x 230.
            Assert.Equal(new[] { 330, 232 }, video);

            Start();
            using (Bitmap preview = new Bitmap(Scene("Horizontal/Shop/Preview.png")))
            {
                Assert.Equal(Color.Navy.ToArgb(), preview.GetPixel(540, 300).ToArgb());
            }
            Assert.NotNull(Tile(Page.xsc_H, "Shop"));
            Assert.NotNull(Tile(Page.xsc_V, "Tall"));
        }

        [Fact]
        public void ATile_IsEditedPreviewedAndDeleted_AndItsFolderGoesAtTheNextStart()
        {
            Create("Shop", true, "1920*1080", d => Add(d, "Video"));
            PictureEdit tile = Tile(Page.xsc_H, "Shop");
            TestApp.Call(Page, "pe_MouseHover", tile, EventArgs.Empty);
            string loaded = null;
            Designer(d =>
            {
                loaded = string.Join(",", TestApp.Field<Dictionary<string, Xbutton>>(d, "_dicBut").Keys);
                Type(d, Add(d, "Logo"), "txt_X", 1600);
                Save(d);
            });
            TestApp.Call(Page, "pe_MouseClick", tile, Left(tile.Width - 80, 20));
            Assert.Equal("Video", loaded);
            Assert.NotNull(Area("Horizontal/Shop", "Logo", "left"));
            Assert.Equal(File.ReadAllBytes(Scene("Horizontal/Shop/temp.png")), File.ReadAllBytes(Scene("Horizontal/Shop/Preview.png")));

            Size previewed = Size.Empty;
            Reply<MediaPreview>(mp => { previewed = TestApp.Field<PictureEdit>(mp, "pictureEditShowImg").Image.Size; mp.Close(); });
            TestApp.Call(Page, "pe_MouseClick", tile, Left(tile.Width / 2, tile.Height / 2));
            Assert.Equal(new Size(544, 306), previewed);

            Ok();
            TestApp.Call(Page, "pe_MouseClick", tile, Left(tile.Width - 30, 20));
            Assert.Equal(MainForm.GetString("XUC_StepPage_1_TemplateSelect.DeleteTemplate"), shown.Last());
            Assert.Null(Tile(Page.xsc_H, "Shop"));
            Assert.False(File.Exists(Scene("Horizontal/Shop.Xml")));
            Start();
            Assert.False(Directory.Exists(Scene("Horizontal/Shop")));
        }

        [Fact]
        public void Tiles_AreFilteredByResolution_AndTheTabsSwitchOrientation()
        {
            Create("Wide", true, "1920*1080", d => Add(d, "Video"));
            Create("Small", true, "1024*768", d => Add(d, "Video"));
            Reply<ResolutionSelect>(rs =>
            {
                TestApp.Call(TestApp.Field<XUC_ResolutionSelect>(rs, "xuC_ResolutionSelect1024"), "OnMouseClick", Left(5, 5));
                TestApp.Call(rs, "simpleButtonConfirm_MouseClick", null, Left(5, 5));
                rs.DialogResult = DialogResult.OK;
            });
            TestApp.Call(Page, "pictureEditSelect_MouseClick", null, Left(5, 5));
            // The window is not shown here, so the tiles' own Visible flag (Mono's is_visible) is read.
            Assert.False(TestApp.Field<bool>(Tile(Page.xsc_H, "Wide").Parent, "is_visible"));
            Assert.True(TestApp.Field<bool>(Tile(Page.xsc_H, "Small").Parent, "is_visible"));

            Control panel = Page.xsc_H.Parent;
            TestApp.Call(Page, "pictureEditTab_Click", TestApp.Field<PictureEdit>(Page, "pictureEditTabV"), EventArgs.Empty);
            Assert.Equal(0, panel.Controls.GetChildIndex(Page.xsc_V));
            TestApp.Call(Page, "pictureEditTab_Click", TestApp.Field<PictureEdit>(Page, "pictureEditTabH"), EventArgs.Empty);
            Assert.Equal(0, panel.Controls.GetChildIndex(Page.xsc_H));
        }

        [Fact]
        public void PickingATile_OpensStep2WithThatTemplatesAreas()
        {
            Create("Shop", true, "1920*1080", d => { Add(d, "Video"); Type(d, Add(d, "Image"), "txt_X", 1600); });
            TestApp.Call(Page, "pe_Click", Tile(Page.xsc_H, "Shop"), EventArgs.Empty);
            Assert.Equal("Horizontal\\Shop.Xml", XUC_StepPage_2_PlaylistEdit.templateNameFromScene);
            Assert.True(MainForm.DefaultItem.is_vidEnabled && MainForm.DefaultItem.is_img1Enabled);
            Assert.False(MainForm.DefaultItem.is_logoEnabled);
            Assert.True(main.xuc_sp_container.pictureEditNext.Enabled);
        }

        [Fact]
        public void SendBack_PutsTheAreaOnTheBottomLayer_AndEveryLayerStaysDistinct()
        {
            Create("Shop", true, "1920*1080", d =>
            {
                Xbutton video = Add(d, "Video");
                Type(d, Add(d, "Image"), "txt_X", 1600);
                Xbutton text = Add(d, "Text");
                Menu(d, text, "ToolItemBottom_Click");
                Menu(d, video, "ToolItemPre_Click");
            });
            Assert.Equal(new[] { "1", "2", "3" }, new[] { "Text", "Image1", "Video" }.Select(a => Area("Horizontal/Shop", a, "zindex")));
        }

        [Fact]
        public void HarmlessMistakes_AreRefusedWithTheirMessages_AndNothingIsSaved()
        {
            string error = null;
            Reply<Template_Select>(ts =>
            {
                TestApp.Call(ts, "simpleButtonConfirm_Click", null, EventArgs.Empty);
                TestApp.Field<TextEdit>(ts, "textEditName").Text = "Shop";
                TestApp.Call(ts, "simpleButtonConfirm_Click", null, EventArgs.Empty);
            });
            Ok();
            Designer(d =>
            {
                Ok();
                Add(d, "StaticText");
                Ok();
                TestApp.Call(d, "pe_Save_Click", null, EventArgs.Empty);
                Xbutton video = Add(d, "Video");
                Add(d, "Image");
                Ok();
                TestApp.Call(d, "pe_Save_Click", null, EventArgs.Empty);
                Type(d, video, "txt_W", 5000);
                error = TestApp.Field<ErrorProvider>(d, "errorProvider1").GetError(TestApp.Field<TextEdit>(d, "txt_W"));
                // Enter in X with W emptied, and in H with Y emptied: the message, and the boxes
                // show the area again.
                foreach (string[] boxes in new[] { new[] { "txt_W", "txt_X" }, new[] { "txt_Y", "txt_H" } })
                {
                    Drag(d, video, video.Width / 2, video.Height / 2, 0, 0);
                    TestApp.Field<TextEdit>(d, boxes[0]).Text = "";
                    Reply<Form>(box => { shown.Add(TestApp.Field<string>(box, "msgbox_text")); box.Close(); });
                    TestApp.Call(d, boxes[1] + "_KeyPress", TestApp.Field<TextEdit>(d, boxes[1]), new KeyPressEventArgs('\r'));
                    Assert.NotEqual("", TestApp.Field<TextEdit>(d, boxes[0]).Text);
                }
                d.ParentForm.Close();
            });
            TestApp.Call(Page, "peAddTemplate_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "Template_Select.NameEmpty", "XUC_UserTemplate_Test.AddBgFirst", "XUC_UserTemplate_Test.NoVideo", "XUC_UserTemplate_Test.OverLapped", "XUC_UserTemplate_Test.TextEnterTips", "XUC_UserTemplate_Test.TextEnterTips" }.Select(MainForm.GetString), shown);
            Assert.Equal(MainForm.GetString("XUC_UserTemplate_Test.AreaInputError"), error);
            Assert.Empty(Directory.GetFileSystemEntries(Scene("Horizontal")).Where(f => !f.EndsWith(".gitkeep")));
            Assert.Null(Tile(Page.xsc_H, "Shop"));

            Reply<Template_Select>(ts =>
            {
                Directory.CreateDirectory(Scene("Horizontal/Shop"));
                TestApp.Field<TextEdit>(ts, "textEditName").Text = "Shop";
                Ok();
                TestApp.Call(ts, "simpleButtonConfirm_Click", null, EventArgs.Empty);
                ts.Close();
            });
            TestApp.Call(Page, "peAddTemplate_Click", null, EventArgs.Empty);
            Assert.Equal(MainForm.GetString("Template_Select.NameExist"), shown.Last());
        }
    }
}
