using System.Collections.Generic;
using Hpdf.Util;
using Xunit;

namespace Hpdf.Tests
{
    public class PageCommandTests
    {
        // The extract and merge-properties dialogs keep a range as it is typed when it needs no
        // mending, and refuse it (OK) or take the mended form (on leaving the edit) otherwise.
        [Theory]
        [InlineData("1-3,5", "1-3,5", false)]
        [InlineData("0,2-9", "1,2-7", true)]
        [InlineData("2,x,1-2-3", "2", true)]
        public void ExtractOrMergeRange_IsMendedToTheDocumentAndFlaggedWhenItNeededMending(string typed, string range, bool mended)
        {
            // 7 is the page count. "0,2-9" becomes "1,2-7" because 0 is raised to 1 and 9 is cut
            // to 7. In "2,x,1-2-3" the unreadable parts drop, leaving "2".
            HpdfRangeUtil.ReconstructRange(typed, 7, out string result, out bool isReconstructed);

            Assert.Equal(range, result);
            Assert.Equal(mended, isReconstructed);
        }

        [Fact]
        public void MergePreviewRange_KeepsReversedOrderClampsPagesAndTakesAllWhenEmpty()
        {
            // With 5 pages, "4-2" runs downward as 4, 3, 2 and 9 is clamped to 5. An empty range
            // takes every page.
            HpdfRangeUtil.RangeToPageIndexes("4-2,9", 5, out List<int> pages);
            Assert.Equal(new[] { 4, 3, 2, 5 }, pages);

            HpdfRangeUtil.RangeToPageIndexes("", 3, out pages);
            Assert.Equal(new[] { 1, 2, 3 }, pages);
        }
    }
}
