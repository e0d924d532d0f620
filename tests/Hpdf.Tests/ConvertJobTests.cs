using System;
using System.Collections.Generic;
using System.IO;
using Hpdf.Util;
using Xunit;

namespace Hpdf.Tests
{
    public class ConvertJobTests
    {
        // The current-page and selected-pages commands hand the dialog 1-based ranges of the 0-based pages.
        [Fact]
        public void CurrentOrSelectedPages_AreHandedToTheDialogAsOneBasedRanges()
        {
            Assert.Equal("4", HpdfRangeUtil.PageIndexesToRange(new List<int> { 3 }));
            Assert.Equal("1-3,5,7-8", HpdfRangeUtil.PageIndexesToRange(new List<int> { 0, 1, 2, 4, 6, 7 }));
        }

        [Fact]
        public void HwpConversion_NeedsBothTheConverterAndHwpBesideTheProgram()
        {
            string converter = AppDomain.CurrentDomain.BaseDirectory + PdfToX.HWP_CONVERTER_FILE_NAME;
            string hwp = AppDomain.CurrentDomain.BaseDirectory + PdfToX.HWP_FILE_NAME;
            try
            {
                Assert.False(PdfToX.CanConvertToHwp());
                File.WriteAllText(converter, string.Empty);
                Assert.False(PdfToX.CanConvertToHwp());
                File.WriteAllText(hwp, string.Empty);
                Assert.True(PdfToX.CanConvertToHwp());
            }
            finally
            {
                File.Delete(converter);
                File.Delete(hwp);
            }
        }
    }
}
