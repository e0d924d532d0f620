namespace Hpdf.Updater
{
    class TransitionOptionButtonUpdater : HpdfUpdater
    {
        protected override bool IsDisableUpdate()
        {
            return true;
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }
            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button == null)
            {
                return;
            }
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            int transitionID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            int directionValue = HpdfApp.Instance.CoreApp.GetTransitionManager().GetDirection();
            int attCount = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeCount(transitionID);
            int attType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(transitionID);
            widget.IsEnabled = false;

            if (curFrame.DocumentProxy.IsOpened() &&
                HpdfApp.Instance.CoreApp.GetTransitionManager().ExistTransitionModule() &&
                IsEnabledTransitionOption(transitionID, attType))
            {
                widget.IsEnabled = true;
            }
            Talretec.Controls.Image image = null;

            if (!widget.IsEnabled)
            {
                image = HpdfApp.ImageManager.GetImage(@"lg_transitionoption.png", Talretec.Controls.Manager.ImageCategory.White);

                if (button.Image != image)
                {
                    button.Image.Dispose();
                    button.Image = image;
                }

                return;
            }

            if (attType == 10)
            {
                image = HpdfApp.ImageManager.GetImage(@"transition_setting_color.png", Talretec.Controls.Manager.ImageCategory.White);
            }
            else
            {
                switch (transitionID)
                {
                    case 22:
                        image = HpdfApp.ImageManager.GetImage(@"transition_setting_rotation_clockwise.png", Talretec.Controls.Manager.ImageCategory.White);
                        break;
                    case 4140:
                        image = HpdfApp.ImageManager.GetImage(@"transition_setting_rotation_counterclockwise.png", Talretec.Controls.Manager.ImageCategory.White);
                        break;
                    case 23:
                        image = HpdfApp.ImageManager.GetImage(@"transition_setting_rotation_v.png", Talretec.Controls.Manager.ImageCategory.White);
                        break;
                    default:
                        for (int i = 0; i < attCount; ++i)
                        {
                            int attID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeID(transitionID, i);
                            int dirValue = HpdfApp.Instance.CoreApp.GetTransitionManager().ConvertAttToDir(transitionID, attID);
                            int convertedAttID = HpdfApp.Instance.CoreApp.GetTransitionManager().ConvertDirToAtt(transitionID, dirValue);

                            if (directionValue == dirValue)
                            {
                                image = TransitionOptionListUpdater.GetDirectionImage(transitionID, convertedAttID);
                                break;
                            }
                        }
                        break;
                }
            }
            if (image == null)
            {
                return;
            }
            if (button.Image != image)
            {
                button.Image.Dispose();
                button.Image = image;
            }
        }

        bool IsEnabledTransitionOption(int transitionID, int attType)
        {
            if (attType == 0)
            {
                if (transitionID == 12 ||
                    transitionID == 13 ||
                    transitionID == 15 ||
                    transitionID == 16 ||
                    transitionID == 20 ||
                    transitionID == 21 ||
                    transitionID == 23)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
