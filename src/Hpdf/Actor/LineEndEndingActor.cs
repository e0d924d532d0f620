/*
 * Line ending actor fixed to the end of the line, so it sends the end-ending property.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hpdf.Define;


namespace Hpdf.Actor
{
    internal class LineEndEndingActor : LineEndingActor
    {
        public LineEndEndingActor() : base(ParameterType.LineEndEnding)
        {
        }
    }
}
