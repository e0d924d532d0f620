// Stand-in for the native PDF engine wrapper (HpdfAppModule): merging PDF files, extracting pages
// and the thumbnails of the merge dialog. The PDF work is handed on to PDFsharp; the thumbnails come
// from the renderer, which draws blank pages.
using System;
using System.Collections.Generic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace HpdfAppModule
{
    /// <summary>The file needs a password that was not given, or not the right one.</summary>
    public class HpdfPasswordException : Exception
    {
        public HpdfPasswordException(string path)
            : base(path)
        {
        }
    }

    /// <summary>Merges the pages of source files, in the order they were added, into a new PDF.</summary>
    public class HpdfMergerProxy
    {
        /// <summary>The page count of a file; HpdfPasswordException when it does not open with the password.</summary>
        public int GetTotalPageCount(string path, string password)
        {
            return Open(path, password).PageCount;
        }

        /// <summary>Adds the pages of a file that the range names ("1-3, 5"; all when empty).</summary>
        public void AddSource(string path, string password, string range)
        {
            PdfDocument source = Open(path, password);
            sources.Add(new KeyValuePair<PdfDocument, List<int>>(source, PageRange.ToIndexes(range, source.PageCount)));
        }

        /// <summary>Writes the added pages to the file and forgets the sources; nothing when cancelled.</summary>
        public void MergeTo(string path)
        {
            try
            {
                if (canceled)
                    return;
                PdfDocument target = new PdfDocument();
                foreach (KeyValuePair<PdfDocument, List<int>> source in sources)
                {
                    foreach (int pageIndex in source.Value)
                        target.AddPage(source.Key.Pages[pageIndex]);
                }
                target.Save(path);
            }
            finally
            {
                sources.Clear();
                canceled = false;
            }
        }

        public void Cancel()
        {
            canceled = true;
        }

        internal static PdfDocument Open(string path, string password)
        {
            try
            {
                return PdfReader.Open(TalretecOfficeModule.NetfficeDrive.ToLocalPath(path), password ?? string.Empty, PdfDocumentOpenMode.Import);
            }
            catch (PdfReaderException)
            {
                throw new HpdfPasswordException(path);
            }
        }

        private List<KeyValuePair<PdfDocument, List<int>>> sources = new List<KeyValuePair<PdfDocument, List<int>>>();
        private volatile bool canceled;
    }

    /// <summary>The page thumbnails of a file, as the renderer gives them: blank pages of the page's shape.</summary>
    public class HpdfToolThumbnailProxy
    {
        public void Load(string path, string password)
        {
            document = HpdfMergerProxy.Open(path, password);
        }

        public void Unload()
        {
            document = null;
        }

        /// <summary>A white bitmap of the page's proportions (turned by the rotation) that fits the width and height.</summary>
        public IntPtr GetThumbnailBitmap(int pageIndex, int width, int height, bool keepRatio, bool drawAnnotation, int rotation = 0)
        {
            PdfPage page = document.Pages[pageIndex];
            bool turned = (page.Rotate + rotation) % 180 != 0;
            double pageWidth = turned ? page.MediaBox.Height : page.MediaBox.Width, pageHeight = turned ? page.MediaBox.Width : page.MediaBox.Height;
            double scale = Math.Min(width / pageWidth, height / pageHeight);
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Math.Max(1, (int)(pageWidth * scale)), Math.Max(1, (int)(pageHeight * scale))))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(System.Drawing.Color.White);
                return bitmap.GetHbitmap();
            }
        }

        private PdfDocument document;
    }

    /// <summary>Page ranges as the program writes them: "1-3, 5" (1-based); empty means every page.</summary>
    internal static class PageRange
    {
        public static List<int> ToIndexes(string range, int pageCount)
        {
            List<int> indexes = new List<int>();
            if (string.IsNullOrWhiteSpace(range))
            {
                for (int i = 0; i < pageCount; i++)
                    indexes.Add(i);
                return indexes;
            }
            foreach (string part in range.Split(','))
            {
                string[] ends = part.Split('-');
                int first = int.Parse(ends[0].Trim());
                int last = ends.Length > 1 ? int.Parse(ends[1].Trim()) : first;
                for (int page = first; page <= last; page++)
                {
                    if (page >= 1 && page <= pageCount)
                        indexes.Add(page - 1);
                }
            }
            return indexes;
        }
    }

    public partial class HpdfMarkerProxy
    {
        /// <summary>Writes the pages of the open document that the range names to a new PDF; nothing when cancelled.</summary>
        public void ExtractPages(string path, string range)
        {
            extractCanceled = false;
            PdfDocument source = frame.DocumentProxy.ImportCopy();
            PdfDocument target = new PdfDocument();
            foreach (int pageIndex in PageRange.ToIndexes(range, source.PageCount))
            {
                if (extractCanceled)
                    return;
                target.AddPage(source.Pages[pageIndex]);
            }
            target.Save(path);
        }

        public void CancelExtractPages()
        {
            extractCanceled = true;
        }

        private volatile bool extractCanceled;
    }
}
