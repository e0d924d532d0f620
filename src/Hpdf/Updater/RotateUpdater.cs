/*
 * Keeps a rotate button's enabled state and icon in step with the current frame and a rotate
 * direction shared through RotateActor. OnUpdate first enables the widget only while the frame's
 * document is open. Then, for buttons only, it picks a right or left icon from
 * RotateActor.IsRotateRight, using the large image in a ribbon tool container and the small one
 * elsewhere.
 */
namespace Hpdf.Updater
{
    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Widgets;
    using Hpdf.Actor;

    /// <summary>
    /// rotate updater.
    /// </summary>
    internal class RotateUpdater : HpdfUpdater
    {
        /// <summary>
        /// This method is called when a requset to update the widget from this updater is made.
        /// </summary>
        /// <param name="widget"> A sender widget </param>
        /// <param name="flag"> A update flag </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            if (frame.DocumentProxy.IsOpened())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
            
            // Widgets that are not buttons keep the enabled state set above but get no icon.
            Button rotateButton = widget as Button;
            if (rotateButton == null)
            {
                return;
            }
            
            // The direction is read from RotateActor's type-level flag, not from this widget, so
            // every button updated here shows the same direction.
            if (RotateActor.IsRotateRight)
            {
                if (rotateButton.ContainerType == ContainerType.RIBBONTOOL)
                {
                    rotateButton.Image = HpdfApp.ImageManager.GetImage("lg_rotateright.png", ImageCategory.DEFAULT);
                }
                else
                {
                    rotateButton.Image = HpdfApp.ImageManager.GetImage("sm_rotateright.png", ImageCategory.DEFAULT);
                }
            }
            else
            {
                if (rotateButton.ContainerType == ContainerType.RIBBONTOOL)
                {
                    rotateButton.Image = HpdfApp.ImageManager.GetImage("lg_rotateleft.png", ImageCategory.DEFAULT);
                }
                else
                {
                    rotateButton.Image = HpdfApp.ImageManager.GetImage("sm_rotateleft.png", ImageCategory.DEFAULT);
                }
            }
        }
    }
}
