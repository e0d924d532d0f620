using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using FentatoAppModule;

namespace Fentato.Actor
{
    internal class LineStartEndingActor : LineEndingActor
    {
        public LineStartEndingActor() : base(ParameterType.LineStartEnding)
        {
        }
    }
}
