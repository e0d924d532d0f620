namespace Hpdf.Actor
{
    using System;
    using Talretec.Controls;
    using Hpdf.Dialogs;

    /// <summary>
    /// pdf to hwp 변환창을 연다.
    /// </summary>
    /// <remarks>인자가 전달되지 않는다.</remarks>
    internal class PdfToHwpDlgActor : IActor
    {
        /// <summary>
        /// 액터
        /// </summary>
        /// <param name="args">액터에게 전달되는 인자</param>
        /// <returns>성공여부</returns>
        public bool Run(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null) return false;

            using (HpdfPdfToFileDlg dlg = new HpdfPdfToFileDlg(HpdfApp.ControlEngine))
            {
                dlg.DefaultFormat = PdfToX.Format.hwp;

                dlg.ShowDialog();
            }

            return true;
        }

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
