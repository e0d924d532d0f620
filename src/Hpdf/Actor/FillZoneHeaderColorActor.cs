/*
 * Color button actor that runs the "FillEmpty" command through the actor manager when its
 * ColorButton sender gives no color.
 */
using Talretec.Controls;
using Talretec.Controls.Commands;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using TalretecZoneModule;
using HpdfAppModule;
using TalretecParameterSetModule;

namespace Hpdf.Actor
{
    internal class FillZoneHeaderColorActor : HpdfColorButtonActor
    {
        public FillZoneHeaderColorActor() : base("FillEmpty")
        {
        }
    }
}
