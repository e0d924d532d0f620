/*
 * Actor whose OnRun reports success without doing anything, so Run still refreshes the view once
 * its checks pass.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HpdfAppModule;


namespace Hpdf.Actor
{
    internal class LineEndingStyleActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return true;
        }
    }
}
