using Talretec.Controls;


namespace Hpdf.Actor
{
    /// <summary>
    ///  상단 메뉴 : PDF변환 / 상세
    /// </summary>
    class PdfToFileActor : HpdfFrameActor
    {
        /// <summary>
        /// Does nothing and always reports success.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {            
            return true;
        }

    }
}
