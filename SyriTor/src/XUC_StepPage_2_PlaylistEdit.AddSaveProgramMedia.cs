/*
 * Adds media files to every video edit area in xuc_list and shows each area's preview while a
 * progress form stays open. Each area's tag links it to resource files through their AreaType, and
 * the first matching file picks whether the preview is an image or a generated thumbnail.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Microsoft.Win32;
namespace SyriTor
{
    public partial class XUC_StepPage_2_PlaylistEdit : XtraUserControl
    {
        /// <summary>
        /// 开启进度条
        /// </summary>
        public void AddSaveProgramMedia(string oppositePath)
        {
            MainForm.frmProgress = new FrmProgress();
            MainForm.frmProgress.progressBar1.Value = 0;
            MainForm.frmProgress.Show();
            // Lets the progress form paint before the loop below keeps the UI thread busy.
            Application.DoEvents();
            MainForm.frmProgress.progressBar1.Maximum = MainForm.resourceFileList.Count;
            // Counter shared through MainForm, reset before any area adds media.
            MainForm.addMediaCount = 0;
            foreach (XUC_MediaEditArea_Video item in xuc_list)
            {
                item.AddMediaFile(item.Tag.ToString(), MainForm.resourceFileList, oppositePath);
                foreach (ResourceFile file in MainForm.resourceFileList)
                {
                    if (file.AreaType.Equals(item.Tag.ToString()))
                    {
                        string filepath = oppositePath + "\\" +file.Name;
                        // ToLower makes the check case-insensitive, so "A.PNG" counts as an image.
                        if (filepath.ToLower().EndsWith(".jpg") || filepath.ToLower().EndsWith(".jpeg") || filepath.ToLower().EndsWith(".bmp") || filepath.ToLower().EndsWith(".png") || filepath.ToLower().EndsWith(".gif"))
                        {
                            // Backslashes become the platform's separator before loading.
                            UpdateMediaShow(item.Tag.ToString(), 0, Image.FromFile(filepath.Replace('\\', System.IO.Path.DirectorySeparatorChar)));
                            // Only the first matching file is previewed.
                            break;
                        }
                        else
                        {
                            // Other files get a preview bounded by 1920 by 1920.
                            UpdateMediaShow(item.Tag.ToString(), 1, Utilities.GetPreviewImage(filepath, 1920, 1920, System.Drawing.RotateFlipType.RotateNoneFlipNone));
                            break;
                        }
                    }
                }
            }
            MainForm.frmProgress.Close();
            MainForm.frmProgress.Dispose();
        }
    }
}
