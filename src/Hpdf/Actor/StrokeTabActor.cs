using Talretec.Controls;
using Talretec.Controls.Commands;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using HpdfAppModule;

namespace Hpdf.Actor
{
    internal class StrokeTabActor : HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            Tab tab = args.Sender as Tab;
            
            if (tab == null)
            {
                return false;
            }

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HpdfUIHelper helper = frame.GetUIHelper();
            if (helper == null)
            {
                return false;
            }

            int index = tab.SelectedIndex;
            
            if (index == 0 || index == 1)
            {
                TalretecParameterSet pset = new TalretecParameterSet(514);
                pset.SetInt(514, 4, index);
                bool result = frame.ExecuteSetAction(54544, pset);
                pset.Dispose();
                pset = null;

                return result;
            }

            return false;
        }
    }
}
