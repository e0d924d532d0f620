using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using FentatoAppModule;

using static FentatoAppModule.ActionCode;

namespace Fentato.Actor
{
    internal class LineEndingStyleActor : FentatoFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return true;
        }
    }
}
