using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using FentatoAppModule;
using TalretecParameterSetModule;
using Fentato;

namespace Fentato.Actor
{
    internal class StrokeColorListActor : FentatoColorPickerActor
    {
        public StrokeColorListActor()
        {
        }
    }
}
