// Stand-in for the native parameter-set module (TalretecParameterSetModule) and the engine action
// wrapper (Talretec.Controls.TalretecAction): plain managed objects that keep the values set on them.
using System;
using HpdfAppModule;

namespace TalretecParameterSetModule
{
    public class TalretecParameterSet : IDisposable
    {
        public TalretecParameterSet(int setId)
        {
            SetId = setId;
        }

        public int SetId { get; private set; }

        public void Dispose()
        {
        }
    }
}

namespace Talretec.Controls
{
    using TalretecParameterSetModule;

    /// <summary>One engine action of a frame; executing it hands the action id on to the frame's engine.</summary>
    public class TalretecAction : IDisposable
    {
        internal TalretecAction(HpdfFrameProxy frame, int actionId)
        {
            this.frame = frame;
            this.actionId = actionId;
        }

        public int GetSetId()
        {
            return HpdfActionManager.GetInstance().GetSetId(actionId);
        }

        public bool GetDefault(TalretecParameterSet set)
        {
            return set == null || set.SetId == GetSetId();
        }

        public bool Execute(TalretecParameterSet set)
        {
            return frame.ExecuteSetAction(actionId, set);
        }

        public void Dispose()
        {
            frame = null;
        }

        private HpdfFrameProxy frame;
        private int actionId;
    }
}

namespace Talretec.Frame
{
    /// <summary>The framework side that the engine is initialised with.</summary>
    public interface IOfficeFrameworkSiteCli
    {
    }
}
namespace TalretecOfficeModule { internal class Placeholder { } }
