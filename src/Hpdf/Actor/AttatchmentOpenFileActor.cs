/*
 * The run hook does no work and reports success, so the command finishes doing nothing.
 */
using Talretec.Controls;
using TalretecParameterSetModule;
using HpdfAppModule;

namespace Hpdf.Actor
{
    class AttatchmentOpenFileActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return true;
        }
    }
}
