/*
 * Shows and refreshes a workspace item in the current frame window, found by the WorkspaceId that
 * subclasses set. OnRun looks the item up, makes it visible through OnVisibleWorkSpaceItem and
 * lets OnSelectTab choose a tab (the default does nothing). It then queues item.Update(-1) on the
 * WPF dispatcher. It returns false when the frame, the window, the workspace manager or the item
 * is missing.
 */
namespace Hpdf.Actor
{
    using Talretec.Controls;
    using Talretec.Controls.Views;
    using System;
    using System.Windows;
    using System.Windows.Threading;

    internal abstract class HpdfWorkspaceViewActor : HpdfFrameActor
    {
        /// <summary>
        /// Set by subclasses in their constructors. Find is called with this id, so an id with no
        /// matching item makes the run fail.
        /// </summary>
        protected string WorkspaceId { get; set; }

        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            FrameWindow frameWindow = frame.FrameWindow;
            if (frameWindow == null || frameWindow.WorkspaceManager == null)
            {
                return false;
            }

            WorkspaceItem workspaceitem = frameWindow.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (workspaceitem == null)
            {
                return false;
            }

            OnVisibleWorkSpaceItem(workspaceitem);

            OnSelectTab(workspaceitem);

            // Update is queued at Background priority rather than called directly, so it runs
            // after work already pending on the UI thread. OnRun returns true before the update
            // happens.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                workspaceitem.Update(-1);
            }), DispatcherPriority.Background);

            return true;
        }

        protected virtual void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            if (workspaceitem == null)
            {
                return;
            }

            workspaceitem.VisibilityStatus = AttrType.Visibility.Show;
        }

        protected virtual void OnSelectTab(WorkspaceItem workspaceitem)
        {
    
        }
    }
}
