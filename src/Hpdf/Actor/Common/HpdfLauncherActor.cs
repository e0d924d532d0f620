/*
 * Shows a body panel in the current frame's launcher for the body type a subclass reports. It
 * reuses a panel the launcher already holds and otherwise builds a new one. Subclasses supply only
 * GetBodyType, and OnRun does the focusing, the lookup and the creation, in that order.
 */
using TalretecOfficeModule;
using Hpdf.Actor;
using Hpdf.Dialogs;
using IFramePersistData = Talretec.Controls.IPersistData;
using TIPMessage = Talretec.Controls.Manager.TIPMessage;
using ActorManager = Talretec.Controls.Manager.ActorManager;
using TipManager = Talretec.Controls.Manager.TipManager;
using Talretec.Office.Dlg;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hpdf.Actor
{
    abstract class HpdfLauncherActor : HpdfFrameActor
    {
        /// <summary>
        /// Each concrete launcher actor returns one fixed body type here, and OnRun reads it once
        /// per run.
        /// </summary>
        public abstract LauncherBodyType GetBodyType();

        protected override bool OnRun(RunEventArgs args)
        {
            // Without a launcher on the current frame there is nowhere to show a panel, so the run
            // fails.
            if (HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher == null)
                return false;

            LauncherBodyType bodyType = this.GetBodyType();
            // A category is focused only when a widget triggered the run, using the name of that
            // widget's command.
            if (args.Sender != null)
            {
                HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.CategoryFocus(args.Sender.CommandRef.Name);
            }

            // An existing panel for this type is switched to instead of rebuilt, so a second run
            // keeps the panel made by the first.
            if (HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.ContainBodyPanel(bodyType))
            {
                HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType);
                return true;
            }

            switch (bodyType)
            {
                case LauncherBodyType.RecentFileList:
                    HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType, new LauncherRecentFileListPanel(HpdfApp.ControlEngine));
                    break;

                case LauncherBodyType.NetfficeOpen:
                    {
                        NetfficeUtilProxy netfficeProxy = new NetfficeUtilProxy();
                        // The Netffice panel is created only after the protocol module
                        // initializes; if that fails, no panel is set and the run returns false.
                        if (!netfficeProxy.InitProtocolModule())
                            return false;
    
                        HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType, new LauncherNetfficePanel(HpdfApp.ControlEngine, CommonNetfficePanel.NetfficeType.Open));
                    }
                    break;
                case LauncherBodyType.NetfficeSave:
                    {
                        NetfficeUtilProxy netfficeProxy = new NetfficeUtilProxy();
                        if (!netfficeProxy.InitProtocolModule())
                            return false;

                        HpdfApp.ControlEngine.FrameSite.CurrentFrame.Launcher.SetBodyPanel(bodyType, new LauncherNetfficePanel(HpdfApp.ControlEngine, CommonNetfficePanel.NetfficeType.Save));
                    }
                    break;
            }
            // A body type with no case here sets no panel but still returns true.
            return true;
        }
    }
}
