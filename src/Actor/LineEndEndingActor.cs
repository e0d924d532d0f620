using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using FentatoAppModule;

using static FentatoAppModule.ActionCode;

namespace Fentato.Actor
{
    internal class LineEndEndingActor : LineEndingActor
    {
        public LineEndEndingActor() : base(ParameterType.LineEndEnding)
        {
        }
    }
}
