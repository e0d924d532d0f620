/*
 * Invalidates and then revalidates the product ID through a certification proxy, and runs the Exit
 * actor when revalidation fails. The proxy is disposed on every path, and every path returns
 * false.
 */
using TalretecOfficeModule;
using Hpdf.Actor;

namespace Hpdf.Actor
{
    class MellevanConnectDlgActor : HpdfFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            var certiProxy = new TalretecCertificationProxy();
            if (!certiProxy.InvalidateProductID())
            {
                certiProxy.Dispose();
                return false;
            }

            if (!certiProxy.ValidateProductID())
            {
                certiProxy.Dispose();
                HpdfApp.ControlEngine.ActorManager.Run("Exit", null);
                return false;
            }

            certiProxy.Dispose();
            return false;
        }
    }
}
