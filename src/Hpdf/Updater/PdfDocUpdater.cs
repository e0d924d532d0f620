using Talretec.Controls.Widgets;
using static Talretec.Controls.AttrType;
using Talretec.Office.UI;
using TalretecOfficeModule;
using Talretec.Controls.Manager;
using Talretec.Office;

namespace Hpdf.Updater
{
    /// <summary>
    /// Enables the merge dialog command only when the license is valid and the current document
    /// grants owner permission.
    /// </summary>
    internal class MergePdfDlgUpdater : HpdfUpdater
    {
        /// <summary>
        /// 병합 문서의 편집 권한이 문서에 부여되어 있으면 활성한다.
        /// Owner 권한 : 추출/인쇄/변경/주석/ 
        /// User 권한 : 인쇄/복사/변경/주석 
        /// Copy 권한 : 복사
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            // With no current frame, the widget keeps whatever enabled state it already had.
            if (xFrame == null)
            {
                return;
            }

            // Both checks must pass. Failing either the license check or the owner permission
            // disables the command.
            if (HpdfApp.Instance.CoreApp.IsLicenseValid() && xFrame.DocumentProxy.HasOwnerPermission())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }

    }
}
