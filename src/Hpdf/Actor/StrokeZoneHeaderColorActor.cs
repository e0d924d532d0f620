/*
 * Color button actor that runs the "StrokeEmpty" command through the actor manager when its
 * ColorButton sender gives no color.
 */
using Talretec.Controls;
using Talretec.Controls.Commands;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using HpdfAppModule;
using TalretecParameterSetModule;

namespace Hpdf.Actor
{
    internal class StrokeZoneHeaderColorActor : HpdfColorButtonActor
    {
        public StrokeZoneHeaderColorActor() : base("StrokeEmpty")
        {
        }
    }
}
