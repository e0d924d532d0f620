/*
 * Saves the current frame's open document, asking for a location when the document's status is
 * new.
 */
using Talretec.Controls;

namespace Hpdf.Actor
{
    class SaveActor : HpdfFrameActor
    {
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

            // A new document goes to the save-as dialog with the existing-file check on; any other
            // status saves in place through frame.Save.
            if(frame.DocumentProxy.GetDocStatus() == HpdfAppModule.HPDF_DOC_STATUS.HPDF_STATUS_NEW)
            {
                return frame.ShowSaveAsFileDialog(checkFileExist:true);
            }
            else
            {
                return frame.Save();
            }
        }
    }
}
