/*
 * The run hook does no work and reports success.
 */
using Talretec.Controls;

namespace Hpdf.Actor
{
    class OleSecurityViewerAllowActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return true;
        }
    }
}
