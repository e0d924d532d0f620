/*
 * Saves the image selected in the current frame to a user-chosen file. Run takes a path from a
 * save dialog seeded with the document title and the last filter index, gets an HBITMAP from the
 * marker proxy, notifies the DRM manager, then writes the bitmap in the format named by the
 * extension. A failed write shows an error message instead of throwing.
 */
using System;
using System.Text;
using Talretec.Controls.Presentations.Xaml;

namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Hpdf.Dialogs;
    using HpdfAppModule;
    using Talretec.Controls.Dialogs;
    using System.IO;
    using System.Drawing.Imaging;
    using System.Drawing;
    using Microsoft.Win32;

    /// <summary>
    /// 별도 저장
    /// </summary>
    class SaveImageAsDlgActor : Talretec.Controls.IActor
    {
        /// <summary>
        /// Returns false when there is no current frame, the dialog is cancelled, the name is empty
        /// or no image is selected; otherwise true, even when the save failed or the extension
        /// matched no case.
        /// </summary>
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;




            //파일 이름을 가져오는 대화창
            string sFileName = string.Empty;
            using (System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
            {
                dlg.Filter = HpdfApp.StringManager.GetString("IDS_Filter_Image"); ;
                // Restores the filter chosen last time, kept across instances by the static field.
                dlg.FilterIndex = userFilterIndex;
                dlg.FileName = frame.DocumentProxy.GetTitle();
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                userFilterIndex = dlg.FilterIndex;
                sFileName = dlg.FileName;
            }

            if (string.IsNullOrEmpty(sFileName)) return false;

            IntPtr hBitMap = frame.MarkerProxy.GetSelectedImage();
            if (hBitMap == IntPtr.Zero) return false;

            // Runs before the write, so the DRM manager is told of the file even if saving then
            // fails.
            HpdfApp.Instance.CoreApp.GetDrmManager().NotifyTempFileCreate(frame.DocumentProxy.GetFilePath(), sFileName);


            using (Bitmap bitmap = Bitmap.FromHbitmap(hBitMap))
            {

                try
                {
                    // Lower-casing makes matching case-insensitive: "Photo.PNG" gives ".png";
                    // ".tif" matches no case, so nothing is written.
                    string extension = System.IO.Path.GetExtension(sFileName).ToLower();

                    switch (extension)
                    {
                        case ".jpg":
                        case ".jpeg":
                            bitmap.Save(sFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;

                        case ".bmp":
                            bitmap.Save(sFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;

                        case ".gif":
                            bitmap.Save(sFileName, System.Drawing.Imaging.ImageFormat.Gif);
                            break;

                        case ".png":
                            bitmap.Save(sFileName, System.Drawing.Imaging.ImageFormat.Png);
                            break;

                        case ".tiff":
                            bitmap.Save(sFileName, System.Drawing.Imaging.ImageFormat.Tiff);
                            break;
                    }
                }
                catch (Exception)
                {
                    HpdfApp.Framework.ErrorMessage(string.Format(HpdfApp.StringManager.GetFormatString("IDS_FileCantWriteReadonly"), sFileName));
                }



                return true;

            }
        }

        /// <summary>
        /// One-based like FileDialog.FilterIndex; lasts for the process lifetime.
        /// </summary>
        private static int userFilterIndex = 1;

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion



    }
}
