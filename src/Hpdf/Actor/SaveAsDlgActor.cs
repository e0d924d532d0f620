/*
 * Shows the current frame's save-as dialog, with the existing-file check on, only when a document
 * is open. No frame or no open document returns false.
 */
using Talretec.Controls;

namespace Hpdf.Actor
{
    class SaveAsDlgActor : HpdfFrameActor
    {
        #region overriden from HpdfFrameActor
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            if (false == frame.DocumentProxy.IsOpened())
            {
                return false;
            }

            return frame.ShowSaveAsFileDialog(checkFileExist:true);
        }
        #endregion
    }
}
