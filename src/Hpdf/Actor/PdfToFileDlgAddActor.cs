/*
 * Reports success without doing any work, so running it has no effect.
 */
using Talretec.Controls;
using Hpdf.Dialogs;
using Hpdf.Util;
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
    /// <summary>
    /// PDF 변환/파일추가
    /// </summary>
    class PdfToFileDlgAddActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return true;
        }        
    }
}
