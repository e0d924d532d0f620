/*
 * Keeps the colour widgets, stroke-mode tab and transparency box of the shape tools in step with
 * the current frame's fill and stroke parameter sets. HpdfColorPickerUpdater asks the frame's UI
 * helper for the parameter set of its ParameterType, converts it to a ColorInfo and assigns it to
 * a ColorPicker; the fill and stroke list updaters only choose that type.
 * ZoneHeaderColorBaseUpdater gives each fixed header button a colour from a table chosen by its
 * Id, then checks the button whose ARGB matches the colour a subclass's GetColorInfo returns. Each
 * parameter set is disposed right after conversion.
 */
using System;

using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls;

using Talretec.Office.UI;
using Talretec.Office.Util;
using static Talretec.Controls.AttrType;
using HpdfAppModule;

namespace Hpdf.Updater
{
    internal abstract class HpdfColorPickerUpdater : HpdfUpdater
    {
        /// <summary>
        /// Selects which parameter set GetParameterSet is asked for. It is fixed by the subclass
        /// constructor, e.g. Color_Fill for FillColorListUpdater.
        /// </summary>
        protected HpdfAppModule.ParameterType parameterType;
        public HpdfColorPickerUpdater(HpdfAppModule.ParameterType parameterType)
            : base()
        {
            this.parameterType = parameterType;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            if (hpdfUIHelper == null)
            {
                return;
            }

            ColorPicker colorPicker = widget as ColorPicker;
            if (colorPicker == null)
                return;
            // OnSetColorButton runs before the colour is assigned, giving subclasses a hook to
            // adjust the picker. The base version does nothing.
            OnSetColorButton(colorPicker);

            // The picker's own colour scheme is attached to the fetched colour before it becomes
            // CurrentColor. A null result skips that step and sets CurrentColor to null, clearing
            // the shown colour.
            ColorInfo colorInfo = OnGetColorInfo();
            if (colorInfo != null)
            {
                colorInfo.ColorSchemeRef = colorPicker.ColorScheme;
            }
            colorPicker.CurrentColor = colorInfo;
        }

        /// <summary>
        /// Repeats the frame and UI-helper lookups of OnUpdate, so it can also be called on its
        /// own. It returns null when the frame, the helper or the parameter set is missing.
        /// </summary>
        protected virtual ColorInfo OnGetColorInfo()
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return null;
            }

            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            if (hpdfUIHelper == null)
            {
                return null;
            }

            ColorInfo colorInfo = null;
            TalretecParameterSetModule.TalretecParameterSet parameterSet = hpdfUIHelper.GetParameterSet(parameterType, -1, -1);
            if (parameterSet != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(parameterSet);

                // The set is disposed on every path where it was obtained, and only after
                // ToColorInfo has produced the result.
                parameterSet.Dispose();
            }
            return colorInfo;
        }

        protected virtual void OnSetColorButton(ColorPicker colorPicker)
        {
        }
    }

    internal class ZoneHeaderColorBaseUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Rows are indexed by the themecolornum chosen from the button Id below. Each row's
            // four bytes are passed in order as alpha, red, green and blue to Color.FromArgb.
            byte[,] themecolor = { { 0xff, 0xff, 0xff, 0xff },//0
											{ 0xff, 0x00, 0x00, 0x00} ,//1
											{ 0xff, 0x61, 0x82, 0xd6} ,//2
											{ 0xff, 0xff, 0x84, 0x3a} ,//3
											{ 0xff, 0xb2, 0xb2, 0xb2} ,//4
                                            { 0xff, 0xff, 0xd7, 0x00} ,//5
                                            { 0xff, 0xff, 0xff, 0xff }//6
            };

            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            if (hpdfUIHelper == null)
            {
                return;
            }

            if (widget == null)
                return;

            ColorButton colorButton = null;
            if (widget is ColorButton)
            {
                colorButton = widget as ColorButton;

            }

            // A widget of any other type, or a ColorButton without an Id, is left untouched.
            if (colorButton == null || colorButton.Id == null)
                return;

            ColorInfo colorInfo = null;
            int themecolornum = -1;
            // Ids map to rows 0 to 6; for example, IDC_Effect2 selects row 3. An unknown Id
            // returns before any colour is assigned or any checked state is changed.
            switch (colorButton.Id)
            {
                case "IDC_Bright": themecolornum = 0; break;
                case "IDC_Dark": themecolornum = 1; break;
                case "IDC_Effect1": themecolornum = 2; break;
                case "IDC_Effect2": themecolornum = 3; break;
                case "IDC_Effect3": themecolornum = 4; break;
                case "IDC_Effect4": themecolornum = 5; break;
                case "IDC_Effect5": themecolornum = 6; break;
                default: return;
            }
            colorInfo = new ColorInfo(System.Windows.Media.Color.FromArgb(themecolor[themecolornum, 0], themecolor[themecolornum, 1], themecolor[themecolornum, 2], themecolor[themecolornum, 3]), null, null, null);
            // Each update builds a new ColorInfo and replaces the button's previous one before the
            // checked state is computed from it.
            colorButton.ColorInfo = colorInfo;

            OnCheckedColorButton(colorButton);
        }

        /// <summary>
        /// Clears the check first, so every early return leaves the button unchecked. The button is
        /// checked only when GetColorInfo returns a colour whose Argb equals the button's. With the
        /// base GetColorInfo, which returns null, no header button is ever checked.
        /// </summary>
        protected virtual void OnCheckedColorButton(ColorButton colorButton)
        {
            ColorInfo colorInfo = GetColorInfo();
            colorButton.IsChecked = false;
            if (colorInfo == null)
                return;
            if (colorButton == null || colorButton.Id == null)
                return;
            if (colorButton.ColorInfo == null)
                return;             
            
            // For a scheme-type button colour, the fetched colour takes the button's scheme
            // reference before the two ARGB values are compared.
            if (colorButton.ColorInfo.Type == ColorInfoType.Scheme)
            {
                colorInfo.ColorSchemeRef = colorButton.ColorInfo.ColorSchemeRef;
            }
            
            if (colorButton.ColorInfo.Argb == colorInfo.Argb)
            {                
                colorButton.IsChecked = true;                              
                return;
            }
            colorButton.IsChecked = false;
        }

        /// <summary>
        /// Subclasses override this to supply the colour that the header buttons are compared
        /// against.
        /// </summary>
        protected virtual ColorInfo GetColorInfo()
        {                
            return null;
        }


    }

    internal class FillZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        protected override ColorInfo GetColorInfo()
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return null;
            }

            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            if (hpdfUIHelper == null)
            {
                return null;
            }

            ColorInfo colorInfo = null;
            // Uses the Color_Fill parameter set, so the header button whose colour equals the
            // current fill colour is the one checked.
            TalretecParameterSetModule.TalretecParameterSet parameterSet = hpdfUIHelper.GetParameterSet(HpdfAppModule.ParameterType.Color_Fill, -1, -1);
            if (parameterSet != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }
            return colorInfo;
        }
    }

    internal class FillColorListUpdater : HpdfColorPickerUpdater
    {
        public FillColorListUpdater()
            : base(HpdfAppModule.ParameterType.Color_Fill)
        {
        }
    }

    internal class StrokeZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        protected override ColorInfo GetColorInfo()
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return null;
            }

            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            if (hpdfUIHelper == null)
            {
                return null;
            }

            ColorInfo colorInfo = null;
            // Identical to the fill version except for the ParameterType requested, Color_Stroke.
            TalretecParameterSetModule.TalretecParameterSet parameterSet = hpdfUIHelper.GetParameterSet(HpdfAppModule.ParameterType.Color_Stroke, -1, -1);
            if (parameterSet != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(parameterSet);
                parameterSet.Dispose();
                parameterSet = null;
            }
            return colorInfo;
        }
    }

    internal class StrokeTabUpdater : HpdfUpdater
    {
        /// <summary>
        /// Queries the UI helper without null checks. OnUpdate calls it only after confirming that
        /// both the frame and the helper exist.
        /// </summary>
        protected virtual int GetStrokeMode()
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            return hpdfUIHelper.GetStrokeMode();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            Tab tab = widget as Tab;
            if (tab == null)
                return;
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            if (hpdfUIHelper == null)
            {
                return;
            }

            int strokeMode = GetStrokeMode();
            // A mode of -1, or a mode with no matching tab child, clears the selection. With two
            // children, for example, a mode of 2 clears it, while a mode of 1 makes the second
            // child visible and selects it.
            if (strokeMode == -1)
            {
                tab.SelectedIndex = -1;
                return;
            }
            if (tab.Children.Count <= strokeMode)
            {
                tab.SelectedIndex = -1;
                return;
            }
            // The child for the current mode is made visible before it is selected, so a collapsed
            // tab reappears whenever its mode is current.
            tab.Children[strokeMode].Visibility = Visibility.Visible;
            tab.SelectedIndex = strokeMode;
        }
    }

    internal class StrokeColorListUpdater : HpdfColorPickerUpdater
    {
        public StrokeColorListUpdater()
            : base(HpdfAppModule.ParameterType.Color_Stroke)
        {
        }
    }

    internal class ShapeTransparencyUpdater : HpdfUpdater
    {
        protected virtual int GetTransparency()
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
            return hpdfUIHelper.GetTransparency();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            // Only widgets that implement INumberEditable are updated; all others are ignored.
            if (widget is INumberEditable)
            {
                INumberEditable numberEditable = widget as INumberEditable;
                if (numberEditable != null)
                {
                    HpdfFrame xFrame = HpdfApp.Instance.Current;
                    if (xFrame == null)
                    {
                        return;
                    }
                    
                    HpdfAppModule.HpdfUIHelper hpdfUIHelper = xFrame.GetUIHelper();
                    if (hpdfUIHelper == null)
                    {
                        return;
                    }

                    int transparency = GetTransparency();
                    // A value of -1 sets IsDontCare and returns, leaving Value as it was.
                    if (transparency == -1)
                    {
                        numberEditable.IsDontCare = true;
                        return;
                    }
                    numberEditable.Value = ConvertColorDecimalToPercent(transparency);
                }
            }
        }
        /// <summary>
        /// Maps 0 to 255 onto an inverted percentage, so 255 gives 0 and 0 gives 100. For example,
        /// 51 gives 100 - (51 / 255) * 100 = 100 - 20 = 80.
        /// </summary>
        private double ConvertColorDecimalToPercent(int decimalColor)
        {
            return 100 - ((double)decimalColor / 255) * 100;
        }
    }
}
