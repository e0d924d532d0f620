/*
 * Sets the transition option button's enabled state and image from the current transition's type,
 * direction and attribute type. A disabled button gets a fixed option image. An enabled one gets a
 * color image for color attributes, or a dedicated image for each of three IDs. Otherwise it gets
 * a direction image, found by matching the current direction against each attribute.
 * IsEnabledTransitionOption decides which transitions without attributes still enable the button.
 */
using Hpdf.Define;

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
            // All four values are read before the enabled check, so they are fetched even when the
            // button ends up disabled.
            int transitionID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            int directionValue = HpdfApp.Instance.CoreApp.GetTransitionManager().GetDirection();
            int attCount = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeCount(transitionID);
            int attType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeType(transitionID);
            // The button starts disabled and is enabled only when all three conditions below hold.
            widget.IsEnabled = false;

            if (curFrame.DocumentProxy.IsOpened() &&
                HpdfApp.Instance.CoreApp.GetTransitionManager().ExistTransitionModule() &&
                IsEnabledTransitionOption(transitionID, attType))
            {
                widget.IsEnabled = true;
            }
            Talretec.Controls.Image image = null;

            // A disabled button shows the option image, whatever the transition.
            if (!widget.IsEnabled)
            {
                image = HpdfApp.ImageManager.GetImage(@"lg_transitionoption.png", Talretec.Controls.Manager.ImageCategory.White);

                // The old image is disposed only when it differs from the new one, so a repeated
                // update that yields the same image object does not dispose it.
                if (button.Image != image)
                {
                    button.Image.Dispose();
                    button.Image = image;
                }

                return;
            }

            // A color attribute type takes precedence over the transition ID.
            if (attType == HpdfTransitionDef.DirectionType_Color)
            {
                image = HpdfApp.ImageManager.GetImage(@"transition_setting_color.png", Talretec.Controls.Manager.ImageCategory.White);
            }
            else
            {
                switch (transitionID)
                {
                    // These three IDs get dedicated images instead of the attribute search.
                    case HpdfTransitionDef.Transition_Clockwise:
                        image = HpdfApp.ImageManager.GetImage(@"transition_setting_rotation_clockwise.png", Talretec.Controls.Manager.ImageCategory.White);
                        break;
                    case HpdfTransitionDef.Transition_CounterClockwise:
                        image = HpdfApp.ImageManager.GetImage(@"transition_setting_rotation_counterclockwise.png", Talretec.Controls.Manager.ImageCategory.White);
                        break;
                    case HpdfTransitionDef.Transition_Vtype:
                        image = HpdfApp.ImageManager.GetImage(@"transition_setting_rotation_v.png", Talretec.Controls.Manager.ImageCategory.White);
                        break;
                    default:
                        // Walks the attributes in order and converts each attribute ID to a
                        // direction. The first one whose direction equals the current direction
                        // supplies the image, which is looked up by the ID converted back from
                        // that direction.
                        for (int i = 0; i < attCount; ++i)
                        {
                            int attID = HpdfApp.Instance.CoreApp.GetTransitionManager().GetAttributeID(transitionID, i);
                            int dirValue = HpdfApp.Instance.CoreApp.GetTransitionManager().ConvertAttToDir(transitionID, attID);
                            int convertedAttID = HpdfApp.Instance.CoreApp.GetTransitionManager().ConvertDirToAtt(transitionID, dirValue);

                            if (directionValue == dirValue)
                            {
                                image = TransitionOptionListUpdater.GetDirectionImage(transitionID, convertedAttID);
                                // This break leaves only the for loop; the break after the loop
                                // then ends the switch.
                                break;
                            }
                        }
                        break;
                }
            }
            // If no attribute matches, image stays null and the button keeps its previous image.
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

        /// <summary>
        /// Any attribute type other than none allows the option. With none, only the seven listed
        /// IDs allow it. Example: Transition_Push with no attribute type returns false.
        /// </summary>
        bool IsEnabledTransitionOption(int transitionID, int attType)
        {
            if (attType == HpdfTransitionDef.DirectionType_None)
            {
                if (transitionID == HpdfTransitionDef.Transition_Dissolve ||
                    transitionID == HpdfTransitionDef.Transition_Fadein ||
                    transitionID == HpdfTransitionDef.Transition_Cut ||
                    transitionID == HpdfTransitionDef.Transition_CutToBlack ||
                    transitionID == HpdfTransitionDef.Transition_Iris ||
                    transitionID == HpdfTransitionDef.Transition_Diamond ||
                    transitionID == HpdfTransitionDef.Transition_Vtype)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
