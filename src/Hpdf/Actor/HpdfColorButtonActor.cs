/*
 * Applies a color chosen in a color widget to the current frame by creating an action from
 * ActionId and executing it with a color parameter set. OnRun gets the color from OnGetColorInfo
 * and converts it with OnToParameterSet; subclasses override these to read other widgets or to
 * encode the color differently. When no color is available, the action is disposed and a named
 * fallback command runs instead, if one was given. HpdfColorPickerActor reads
 * ColorPicker.CurrentColor and passes an empty fallback name, so a missing color there simply
 * makes the run fail.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using TalretecOfficeModule;
using HpdfAppModule;
using TalretecParameterSetModule;
using System;

namespace Hpdf.Actor
{
    internal abstract class HpdfColorButtonActor : HpdfFrameActor
    {
        /// <summary>
        /// Name of the actor command run through HpdfApp.ActorManager when no color is available.
        /// Null or empty means there is no fallback.
        /// </summary>
        private string emptyCommandName;

        public HpdfColorButtonActor(string emptyCommandName)
        {
            this.emptyCommandName = emptyCommandName;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // By the time OnRun is reached, HpdfFrameActor.Run has already filled ActionId from
            // the command through OnInit.
            TalretecAction action = frame.CreateAction(ActionId);
            if (action == null)
            {
                return false;
            }

            ColorInfo info = OnGetColorInfo(args.Sender);
            if (info == null)
            {
                action.Dispose();
                // With an empty emptyCommandName this returns false without running anything.
                // Otherwise it returns the fallback command's result.
                return !String.IsNullOrEmpty(emptyCommandName) && 
                       HpdfApp.ActorManager.Run(emptyCommandName, null);
            }

            var paramSet = OnToParameterSet(info);
            if (paramSet == null)
            {
                action.Dispose();
                return false;
            }

            bool result = action.Execute(paramSet);

            // Only after a successful run that is not a preview (PreviewDatas is null) is a new
            // set of type SetId created and passed to paramSet.Clone.
            if (result && args.PreviewDatas == null)
            {
                var typeSet = new TalretecParameterSet(SetId);
                paramSet.Clone(typeSet);
            }

            // Every path that reaches this point disposes both objects. The earlier returns
            // dispose the action themselves.
            paramSet.Dispose();
            action.Dispose();

            return result;
        }

        /// <summary>
        /// Returns the ColorInfo of a ColorButton sender, or null for any other sender, which sends
        /// OnRun to the fallback path.
        /// </summary>
        protected virtual ColorInfo OnGetColorInfo(object sender)
        {
            ColorButton widget = null;
            if (sender is ColorButton)
            {
                widget = sender as ColorButton;
            }

            if (widget == null)
            {
                return null;
            }

            return widget.ColorInfo;
        }

        protected virtual TalretecParameterSet OnToParameterSet(ColorInfo colorInfo)
        {
            return ParameterSetUtil.ToColorParameterSet(colorInfo);
        }
    }

    /// <summary>
    /// Variant for ColorPicker senders with no fallback command, so a missing color ends the run
    /// with false.
    /// </summary>
    internal abstract class HpdfColorPickerActor : HpdfColorButtonActor
    {
        public HpdfColorPickerActor() : base("")
        {
        }

        /// <summary>
        /// A sender that is not a ColorPicker, or one with no current color, yields null.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            var widget = sender as ColorPicker;
            if (widget == null || widget.CurrentColor == null)
            {
                return null;
            }

            return widget.CurrentColor;
        }
    }
}
