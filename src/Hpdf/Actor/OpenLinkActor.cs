/*
 * Opens the link under the marker with the system's default handler, but only for absolute http,
 * https and mailto addresses.
 */
using System;
using System.Diagnostics;
using Talretec.Controls;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class OpenLinkActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (null == frame)
            {
                return false;
            }

            string location = frame.MarkerProxy.GetLinkLocation();
            if (String.IsNullOrEmpty(location))
            {
                return false;
            }

            Uri uri;
            if (false == Uri.TryCreate(location.Trim(), UriKind.Absolute, out uri) || false == IsWebLink(uri))
            {
                return false;
            }

            try
            {
                Process.Start(uri.AbsoluteUri);
            }
            catch (System.Exception)
            {
                // If starting the process fails, a no-browser error message is shown, but the
                // method still returns true.
                HpdfApp.Framework.ErrorMessage(HpdfApp.StringManager.GetString("IDS_OPENURL_NO_BROWSER"));
            }

            return true;
        }

        private static bool IsWebLink(Uri uri)
        {
            return uri.Scheme == Uri.UriSchemeHttp
                || uri.Scheme == Uri.UriSchemeHttps
                || uri.Scheme == Uri.UriSchemeMailto;
        }
    }
}
