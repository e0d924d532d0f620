using Talretec.Controls;
using Talretec.Controls.Commands;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using TalretecZoneModule;
using FentatoAppModule;
using TalretecParameterSetModule;
using Fentato;

namespace Fentato.Actor
{
    internal class FillZoneHeaderColorActor : FentatoColorButtonActor
    {
        public FillZoneHeaderColorActor() : base("FillEmpty")
        {
        }
    }
}
