/*
 * Line ending actor fixed to the start of the line, so it sends the start-ending property.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hpdf.Define;

namespace Hpdf.Actor
{
    internal class LineStartEndingActor : LineEndingActor
    {
        public LineStartEndingActor() : base(ParameterType.LineStartEnding)
        {
        }
    }
}
