/*
 * Fills the About dialog's parameter set just before it is shown. A logo path is resolved from the
 * application name, the UX layout names, the culture and its right-to-left flag, the executable
 * folder and a fixed file name. The product and folder details then come from the current frame's
 * UI helper.
 */
using Talretec.Office.Util;
using TalretecParameterSetModule;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class AboutDlgActor : HpdfDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            string logoUri = Talretec.SplashScreen.SplashScreen.GetImageUri(HpdfApp.PathManager.AppName
                                                                        , HpdfApp.PathManager.UxXmlName
                                                                        , Talretec.Controls.Manager.PathManager.DefaultUxXmlName
                                                                        , HpdfApp.PathManager.CultureName
                                                                        , Talretec.Controls.Manager.PathManager.IsRtlCulture(HpdfApp.PathManager.CultureName)
                                                                        , Talretec.Controls.Manager.PathManager.ExeDir
                                                                        , "hpdf_logo.png");
            
            // An empty logo path leaves slot 0 as it was.
            if (false == string.IsNullOrEmpty(logoUri)){
                dlgSet.SetString(0, logoUri);
            }

            
            // With no frame or no UI helper the method returns early, so slots 1 to 9 stay unset
            // while slot 0 is already written.
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return;
            }

            HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (null == uiHelper)
            {
                return;
            }

            // The four product entries go in order to slots 1 to 4. UserFeedbackDlgActor sends
            // entry 3 of the same array.
            string[] productInfo = uiHelper.GetProductInfo();
            dlgSet.SetString(1, productInfo[0]);
            dlgSet.SetString(2, productInfo[1]);
            dlgSet.SetString(3, productInfo[2]);
            dlgSet.SetString(4, productInfo[3]);


            // The five folder entries fill slots 5 to 9; for example, folderInfo[2] lands in slot
            // 7.
            string[] folderInfo = uiHelper.GetProductFolderInfo();
            dlgSet.SetString(5, folderInfo[0]);
            dlgSet.SetString(6, folderInfo[1]);
            dlgSet.SetString(7, folderInfo[2]);
            dlgSet.SetString(8, folderInfo[3]);
            dlgSet.SetString(9, folderInfo[4]);
        }
    }
}
