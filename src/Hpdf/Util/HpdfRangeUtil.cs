/*
 * Converts between lists of page numbers and range strings such as "1-3,5". PageIndexesToRange
 * compresses zero-based indexes into 1-based text. RangeToPageIndexes expands text into 1-based
 * page numbers limited to the page count. ReconstructRange rewrites a range string so its numbers
 * fall within 1 to the page count, drops pieces it cannot parse and reports whether it changed
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Hpdf.Util
{
    /// <summary>   페이지의 인덱스와 range 형식 사이의 변환 핼퍼 함수들을 정의하는 클래스  </summary>
    public static class HpdfRangeUtil
    {
        /// <summary>   페이지의 index 리스트를 range 형식으로 바꿉니다 </summary>
        /// <param name="indexes">    페이지 index 리스트</param>
        /// <returns>       range 문자열</returns>
        public static string PageIndexesToRange(List<int> indexes)
        {
            if (indexes == null || indexes.Count == 0) {
                return string.Empty;
            }

            // Each index is written plus one, so [0,1,2,4] becomes "1-3,5". A run is detected only
            // where a value is exactly one more than the one before it, so ascending input is
            // assumed; duplicates come out separately, [0,0] giving "1,1".
            string range = "";
            for (int i = 0; i < indexes.Count; ++i) {
                // Values inside a run are skipped. A run that reaches the end of the list is
                // closed here with "-" before the last value, so [0,1] gives "1-2".
                if (i >= 1 && indexes[i - 1] + 1 == indexes[i]) {
                    if (i != indexes.Count - 1) {
                        continue;
                    }
                    range += "-";
                }
                else if (i >= 2 && indexes[i - 2] + 1 == indexes[i - 1]) {
                    // The two values before this one were consecutive, so a run has just ended.
                    // Its end is written as "-N" plus the comma for the current value; for
                    // [0,1,2,4] at i=3 this adds "-3,".
                    range += "-";
                    range += (indexes[i - 1] + 1).ToString();
                    range += ",";
                }
                else if (i >= 1) {
                    range += ",";
                }
                range += (indexes[i] + 1).ToString();
            }
            return range;
        }

        /// <summary>   페이지의 range 문자열을 index 리스트로 바꿉니다 </summary>
        /// <param name="range">    페이지 range</param>
        /// <param name="totalPagesCount">    문서의 페이지 갯수</param>
        /// <param name="pageIndexes">  index 리스트 결과</param>
        public static void RangeToPageIndexes(string range, int totalPagesCount, out List<int> pageIndexes)
        {
            pageIndexes = new List<int>();
            // A null or empty range selects every page, 1 through totalPagesCount. These numbers
            // are 1-based, unlike the input of PageIndexesToRange.
            if (String.IsNullOrEmpty(range)) {
                for (int i = 1; i <= totalPagesCount; ++i) {
                    pageIndexes.Add(i);
                }
                return;
            }

            char[] charSeparators1 = new char[] { ',' };
            char[] charSeparators2 = new char[] { '-' };
            
            // 1. 커마로 분리하여 리스트로 만들기
            string[] ranges = range.Split(charSeparators1);
            // Pieces are appended in the order written, with no sorting or duplicate removal, so
            // "3,1,3" yields [3,1,3].
            foreach (string p in ranges) {
                // A minus sign also splits here, so "-2" becomes an empty part and "2" and is
                // skipped when the empty part fails to parse. Pieces with two or more hyphens
                // match no case and add nothing.
                string[] indexes = p.Split(charSeparators2);
                switch (indexes.Length) {
                case 1:
                    {
                        try {
                            // int.Parse allows surrounding whitespace. Letters, empty text or
                            // numbers beyond int throw, and the catch drops only this piece.
                            int index = int.Parse(indexes[0]);
                            // With 10 pages "0" becomes 1 and "25" becomes 10.
                            index = Math.Max(1, index);
                            index = Math.Min(totalPagesCount, index);
                            pageIndexes.Add(index);
                        }
                        catch (Exception) {
                        }
                        break;
                    }
                case 2:
                    {
                        try {
                            int min = int.Parse(indexes[0]);
                            int max = int.Parse(indexes[1]);
                            min = Math.Max(1, min);
                            min = Math.Min(totalPagesCount, min);
                            max = Math.Max(1, max);
                            max = Math.Min(totalPagesCount, max);
                            // Both ends are clamped before they are compared, so with 10 pages
                            // "8-20" adds 8, 9, 10 and "12-15" adds only 10.
                            if (min < max) {
                                for (int i = min; i <= max; ++i) {
                                    pageIndexes.Add(i);
                                }
                            }
                            else if (min > max) {
                                // A reversed span is walked downward: "5-3" adds 5, 4, 3.
                                for (int i = min; i >= max; --i) {
                                    pageIndexes.Add(i);
                                }
                            }
                            else {
                                pageIndexes.Add(min);
                            }
                        }
                        catch (Exception) {
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>   페이지의 range 문자열을 주어진 문서의 페이지 갯수에 따라 재구성 합니다.
        ///             예를 들어 1,3,5,10으로 주어진 입력 range가 문서의 페이지 갯수가 7개일 때 1,3,5,7로 바뀐다
        /// </summary>
        /// <param name="range">    페이지 range</param>
        /// <param name="totalPagesCount">    문서의 페이지 갯수</param>
         /// <returns>       재구성된 range 문자열</returns>
        public static string ReconstructRange(string range, int totalPagesCount)
        {
            bool isReconstructed;
            string result;
            ReconstructRange(range, totalPagesCount, out result, out isReconstructed);
            return result;
        }

        /// <summary>   페이지의 range 문자열을 주어진 문서의 페이지 갯수에 따라 재구성 합니다.
        ///             예를 들어 1,3,5,10으로 주어진 입력 range가 문서의 페이지 갯수가 7개일 때 1,3,5,7로 바뀐다
        /// </summary>
        /// <param name="range">    페이지 range</param>
        /// <param name="totalPagesCount">    문서의 페이지 갯수</param>
        /// <param name="result">   재구성된 range 문자열</param>
        /// <param name="isReconstructed">  재구성이 필요했으면 true</param>
        public static void ReconstructRange(string range, int totalPagesCount, out string result, out bool isReconstructed)
        {
            // A null or empty range gives "" with isReconstructed false.
            isReconstructed = false;
            result = string.Empty;
            if (String.IsNullOrEmpty(range)) {
                return;
            }

            char[] charSeparators1 = new char[] { ',' };
            char[] charSeparators2 = new char[] { '-' };
            
            List<string> reconstructedRanges = new List<string>();

            // 1. 커마로 분리하여 리스트로 만들기
            string[] ranges = range.Split(charSeparators1);
            foreach (string r in ranges) {
                string[] indexes = r.Split(charSeparators2);
                StringBuilder sb = new StringBuilder();
                switch (indexes.Length) {
                case 1:
                    {
                        try {
                            // Letters, an empty piece from "1,,3" or a trailing comma, and numbers
                            // beyond int all throw; the catch drops the piece and flags the
                            // change.
                            int index = int.Parse(indexes[0]);
                            // With 7 pages "10" becomes "7" and "0" becomes "1".
                            if (index > totalPagesCount) {
                                index = totalPagesCount;
                                isReconstructed = true;
                            }
                            else if (index < 1) {
                                index = 1;
                                isReconstructed = true;
                            }
                            // The piece is rewritten from the parsed int, so " 03" comes out as
                            // "3" without setting the flag.
                            sb.Append(index);
                        }
                        catch (Exception) {
                            sb.Clear();
                            isReconstructed = true;
                        }
                        break;
                    }
                case 2:
                    {
                        try {
                            int min = int.Parse(indexes[0]);
                            int max = int.Parse(indexes[1]);

                            // Each end is clamped on its own and their order is kept, so with 7
                            // pages "9-2" becomes "7-2" and "8-9" becomes "7-7".
                            if (min > totalPagesCount) {
                                min = totalPagesCount;
                                isReconstructed = true;
                            }
                            else if (min < 1) {
                                min = 1;
                                isReconstructed = true;
                            }

                            if (max > totalPagesCount) {
                                max = totalPagesCount;
                                isReconstructed = true;
                            }
                            else if (max < 1) {
                                max = 1;
                                isReconstructed = true;
                            }
                            sb.Append(min);
                            sb.Append("-");
                            sb.Append(max);
                        }
                        catch (Exception) {
                            sb.Clear();
                            isReconstructed = true;
                        }
                        break;
                    }
                // Pieces with two or more hyphens, such as "1-2-3" or "-1-3", are dropped and
                // flagged.
                default:
                    {
                        sb.Clear();
                        isReconstructed = true;
                        break;
                    }
                }
                if (sb.Length > 0) {
                    reconstructedRanges.Add(sb.ToString());
                }
            }
            // Kept pieces are joined with commas, so "1,3,5,10" with 7 pages becomes "1,3,5,7". If
            // every piece was dropped, the result is "" with the flag set.
            string reconstructedRange = string.Empty;
            for (int i = 0; i < reconstructedRanges.Count; ++i) {
                reconstructedRange += reconstructedRanges[i];
                if (i < reconstructedRanges.Count - 1) {
                    reconstructedRange += ",";
                }
            }
            result = reconstructedRange;
        }
    }
}
