/*
 * Checks the zoom dialog's converter, a private nested type built by reflection with 0 and the
 * zoom set id. Engine kinds 1 and 2 become fit-width and fit-height, while a plain scale becomes
 * -1, and the scale value passes through unchanged.
 */
using System;
using System.Reflection;
using Hpdf.Actor;
using Hpdf.Define;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using Xunit;

namespace Hpdf.Tests
{
    public class ViewCommandTests
    {
        private static IParameterSetConverter ZoomConverter()
        {
            Type converter = typeof(ZoomDlgActor).GetNestedType("ZoomDlgParameterSetConverter", BindingFlags.NonPublic);
            return (IParameterSetConverter)Activator.CreateInstance(converter, 0, (int)HpdfSetId.HPDFSETID.HPDFSETID_VIEW_ZOOM);
        }

        [Theory]
        [InlineData(1, (int)ZoomDlg_Hpdf.ZoomType.ZT_FIT_WIDTH)]     // DocumentZoomType.DZT_ZOOM_FITWIDTH
        [InlineData(2, (int)ZoomDlg_Hpdf.ZoomType.ZT_FIT_HEIGHT)]    // DZT_ZOOM_FITPAGE
        [InlineData(0, -1)]                                          // DZT_ZOOM_SCALE: no fit kind
        public void ZoomDlg_ConvertsZoomKindAndScaleBothWays(int zoomType, int dialogKind)
        {
            TalretecParameterSet engineSet = new TalretecParameterSet((int)HpdfSetId.HPDFSETID.HPDFSETID_VIEW_ZOOM);
            engineSet.SetUInt(HpdfApp.PARAM_DOCUMENT_ZOOM_KIND, 4, zoomType);
            engineSet.SetInt(HpdfApp.PARAM_DOCUMENT_ZOOM_VALUE, (int)ASC_TYPE.INT32, 125);
            IParameterSetConverter converter = ZoomConverter();

            TalretecParameterSet dlgSet = converter.ToDlgSet(engineSet);
            Assert.Equal(dialogKind, dlgSet.GetUInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_KIND));
            Assert.Equal(125, dlgSet.GetInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_VALUE));

            // Changing the value to 80 before converting back shows the scale is taken from the
            // dialog. The kind returns as the engine had it, even in the scale case where the
            // dialog held -1.
            dlgSet.SetInt(ZoomDlg_Hpdf.PARAM_DLG_ZOOM_VALUE, (int)ASC_TYPE.INT32, 80);
            TalretecParameterSet back = converter.ToEngineSet(dlgSet);
            Assert.Equal(zoomType, back.GetUInt(HpdfApp.PARAM_DOCUMENT_ZOOM_KIND));
            Assert.Equal(80, back.GetInt(HpdfApp.PARAM_DOCUMENT_ZOOM_VALUE));
        }
    }
}
