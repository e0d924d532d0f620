/*
 * Copies the link location under the marker to the clipboard. No frame or an empty location
 * returns false.
 */
using System.Windows;
using Talretec.Controls;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class CopyLinkActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            string location = frame.MarkerProxy.GetLinkLocation();
            if (string.IsNullOrEmpty(location))
            {
                return false;
            }
            
            try
            {
                // If the clipboard throws, a generic error message is shown, but the method still
                // returns true.
                Clipboard.SetText(location);
            }
            catch (System.Exception)
            {
                HpdfApp.Framework.ErrorMessage(HpdfApp.StringManager.GetString("IDS_W_Unknown"));
            }

            return true;
        }
    }
}
