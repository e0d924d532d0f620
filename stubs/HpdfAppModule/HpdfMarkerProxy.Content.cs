// Stand-in for the native PDF engine wrapper (HpdfAppModule): the marker's view of the document's
// content: its outline (bookmarks), its attachments (embedded files) and text search. The outline
// and the attachments are read through PDFsharp from the open document; the pages' text is read
// through PdfPig from the document's file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using UglyToad.PdfPig.Exceptions;
using PigDocument = UglyToad.PdfPig.PdfDocument;

namespace HpdfAppModule
{
    /// <summary>An output file could not be opened for writing.</summary>
    public class HpdfOutputFileOpenError : Exception
    {
        /// <summary>Creates the error with its message.</summary>
        public HpdfOutputFileOpenError(string message) : base(message)
        {
        }
    }

    // The document's outline, attachments and text search. A handle is the index + 1 of an item in
    // the marker's list of its kind (IntPtr.Zero: none), valid until that list is read again.
    public partial class HpdfMarkerProxy
    {
        private const int ContextBefore = 15;
        private const int ContextLength = 40;

        private sealed class OutlineItem
        {
            public string Title;
            public int PageIndex;
            public int FirstChild;
            public int NextSibling;
        }

        private sealed class Attachment
        {
            public string Name;
            public PdfDictionary File;
            public int Location;
        }

        private sealed class SearchResult
        {
            public int PageIndex;
            public int Position;
            public int Length;
            public string Context;
        }

        private List<OutlineItem> outline = new List<OutlineItem>();
        private List<Attachment> attachments = new List<Attachment>();
        private string attachmentPath;
        private volatile bool attachmentLoadCanceled;
        private List<SearchResult> searchResults = new List<SearchResult>();
        private List<string> pageTexts = new List<string>();
        private string pageTextPath;
        private int findPage = -1;
        private int findPosition;
        private int findLength;

        /// <summary>
        /// The first child of an outline item; IntPtr.Zero reads the outline of the open document again
        /// and gives its first top-level item. IntPtr.Zero when there is none.
        /// </summary>
        public IntPtr GetOutlineFirstChild(IntPtr item)
        {
            if (item != IntPtr.Zero)
                return Handle(At(outline, item)?.FirstChild ?? 0);

            outline = new List<OutlineItem>();
            PdfDocument document = frame.DocumentProxy.Document;
            PdfDictionary root = document?.Internals.Catalog.Elements.GetDictionary("/Outlines");
            if (root == null)
                return IntPtr.Zero;
            Dictionary<string, PdfItem> destinations = new Dictionary<string, PdfItem>();
            foreach (KeyValuePair<string, PdfItem> entry in ReadNameTree(NameTree(document, "/Dests")))
                destinations[entry.Key] = entry.Value;
            return Handle(ReadOutline(document, destinations, root.Elements.GetDictionary("/First")));
        }

        /// <summary>The next item on the same level of the outline; IntPtr.Zero when there is none.</summary>
        public IntPtr GetOutlineNextSibling(IntPtr item)
        {
            return Handle(At(outline, item)?.NextSibling ?? 0);
        }

        /// <summary>The title of an outline item.</summary>
        public string GetOutlineTitle(IntPtr item)
        {
            return At(outline, item)?.Title ?? "";
        }

        /// <summary>Goes to the page of an outline item; nothing when it has none.</summary>
        public void GotoOutlineItem(IntPtr item)
        {
            OutlineItem outlineItem = At(outline, item);
            if (outlineItem != null && outlineItem.PageIndex >= 0)
                frame.GoToWhatNumber(outlineItem.PageIndex + 1, (int)PDV_GOTO.kPageNumber);
        }

        /// <summary>Adds the items from the first one on and their children to the outline list; gives the handle of the first one.</summary>
        private int ReadOutline(PdfDocument document, Dictionary<string, PdfItem> destinations, PdfDictionary first)
        {
            int firstHandle = 0, previous = 0;
            for (PdfDictionary item = first; item != null; item = item.Elements.GetDictionary("/Next"))
            {
                OutlineItem outlineItem = new OutlineItem
                {
                    Title = item.Elements.GetString("/Title"),
                    PageIndex = GetDestinationPage(document, destinations, item),
                };
                outline.Add(outlineItem);
                if (previous == 0)
                    firstHandle = outline.Count;
                else
                    outline[previous - 1].NextSibling = outline.Count;
                previous = outline.Count;
                outlineItem.FirstChild = ReadOutline(document, destinations, item.Elements.GetDictionary("/First"));
            }
            return firstHandle;
        }

        /// <summary>
        /// The page index of an outline item's destination (/Dest, or /D of a GoTo action /A; a named
        /// destination is looked up in the catalog's /Dests or the /Dests name tree); -1 when it has none.
        /// </summary>
        private static int GetDestinationPage(PdfDocument document, Dictionary<string, PdfItem> destinations, PdfDictionary item)
        {
            PdfItem destination = Resolve(item.Elements["/Dest"]);
            PdfDictionary action = item.Elements.GetDictionary("/A");
            if (destination == null && action != null && action.Elements.GetName("/S") == "/GoTo")
                destination = Resolve(action.Elements["/D"]);
            if (destination is PdfName name)
                destination = Resolve(document.Internals.Catalog.Elements.GetDictionary("/Dests")?.Elements[name.Value]);
            else if (destination is PdfString key)
                destinations.TryGetValue(key.Value, out destination);
            if (destination is PdfDictionary named)
                destination = Resolve(named.Elements["/D"]);

            PdfReference page = destination is PdfArray array && array.Elements.Count > 0 ? array.Elements[0] as PdfReference : null;
            for (int i = 0; page != null && i < document.PageCount; i++)
            {
                if (document.Pages[i].Reference.ObjectID == page.ObjectID)
                    return i;
            }
            return -1;
        }

        /// <summary>Reads the embedded files of the open document: its /EmbeddedFiles name tree, then its pages' file attachment annotations.</summary>
        public void LoadAttachmentInfo()
        {
            attachmentLoadCanceled = false;
            attachmentPath = null;
            List<Attachment> loaded = new List<Attachment>();
            PdfDocument document = frame.DocumentProxy.Document;
            if (document == null)
            {
                attachments = loaded;
                return;
            }
            foreach (KeyValuePair<string, PdfItem> entry in ReadNameTree(NameTree(document, "/EmbeddedFiles")))
                AddAttachment(loaded, entry.Value as PdfDictionary, entry.Key, -1);
            for (int i = 0; i < document.PageCount && !attachmentLoadCanceled; i++)
            {
                PdfArray annotations = document.Pages[i].Elements.GetArray("/Annots");
                for (int j = 0; annotations != null && j < annotations.Elements.Count; j++)
                {
                    PdfDictionary annotation = annotations.Elements.GetDictionary(j);
                    if (annotation != null && annotation.Elements.GetName("/Subtype") == "/FileAttachment")
                        AddAttachment(loaded, annotation.Elements.GetDictionary("/FS"), "", i);
                }
            }
            if (attachmentLoadCanceled)
            {
                attachments = new List<Attachment>();
                return;
            }
            attachments = loaded;
            attachmentPath = frame.DocumentProxy.GetFilePath();
        }

        /// <summary>Stops a load of the attachments in progress: then no list is loaded.</summary>
        public void CancelLoadAttachmentInfo()
        {
            attachmentLoadCanceled = true;
        }

        /// <summary>A list of the attachments has been loaded for the open document.</summary>
        public bool IsLoadedAttachmentInfo()
        {
            return attachmentPath != null && attachmentPath == frame.DocumentProxy.GetFilePath();
        }

        /// <summary>The number of attachments loaded for the open document.</summary>
        public int GetAttachmentCount()
        {
            return Attachments().Count;
        }

        /// <summary>The handle of the attachment at the index; IntPtr.Zero when there is none.</summary>
        public IntPtr GetAttachment(int index)
        {
            return index >= 0 && index < Attachments().Count ? Handle(index + 1) : IntPtr.Zero;
        }

        /// <summary>The file name of the attachment: its /UF, else its /F, else its key in the name tree.</summary>
        public string GetAttachmentName(IntPtr attachment)
        {
            return At(Attachments(), attachment)?.Name ?? "";
        }

        /// <summary>The size of the attachment's file in bytes: its /Params /Size when given, else the length of its decoded data.</summary>
        public uint GetAttachmentSize(IntPtr attachment)
        {
            Attachment item = At(Attachments(), attachment);
            if (item == null)
                return 0;
            PdfDictionary parameters = item.File.Elements.GetDictionary("/Params");
            if (parameters != null && parameters.Elements.ContainsKey("/Size"))
                return (uint)parameters.Elements.GetInteger("/Size");
            return (uint)item.File.Stream.UnfilteredValue.Length;
        }

        /// <summary>Where the attachment is: -1 for a file of the document, else the index of the page of its annotation.</summary>
        public int GetAttachmentLocation(IntPtr attachment)
        {
            return At(Attachments(), attachment)?.Location ?? -1;
        }

        /// <summary>Writes the attachment's decoded file to the path; false when the handle is not valid.</summary>
        /// <exception cref="HpdfOutputFileOpenError">The file at the path cannot be written.</exception>
        public bool SaveAttachment(IntPtr attachment, string path)
        {
            Attachment item = At(Attachments(), attachment);
            if (item == null)
                return false;
            byte[] data = item.File.Stream.UnfilteredValue;
            try
            {
                File.WriteAllBytes(path, data);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                throw new HpdfOutputFileOpenError(e.Message);
            }
            return true;
        }

        /// <summary>The loaded attachments when they are of the open document; else the list is reset.</summary>
        private List<Attachment> Attachments()
        {
            if (attachmentPath != frame.DocumentProxy.GetFilePath())
            {
                attachments = new List<Attachment>();
                attachmentPath = null;
            }
            return attachments;
        }

        /// <summary>Adds the file of a file specification when it has an embedded file stream (/EF /F).</summary>
        private static void AddAttachment(List<Attachment> list, PdfDictionary specification, string key, int location)
        {
            PdfDictionary file = specification?.Elements.GetDictionary("/EF")?.Elements.GetDictionary("/F");
            if (file?.Stream == null)
                return;
            string name = specification.Elements.GetString("/UF");
            if (name.Length == 0)
                name = specification.Elements.GetString("/F");
            list.Add(new Attachment { Name = name.Length > 0 ? name : key, File = file, Location = location });
        }

        /// <summary>Finds every occurrence of the keyword in the document's file, page by page; the results replace the previous ones.</summary>
        public List<IntPtr> Search(string keyword, bool matchCase)
        {
            searchResults = new List<SearchResult>();
            List<IntPtr> handles = new List<IntPtr>();
            List<string> texts = GetPageTexts(true);
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int page = 0; !string.IsNullOrEmpty(keyword) && page < texts.Count; page++)
            {
                string text = texts[page];
                for (int position = text.IndexOf(keyword, comparison); position >= 0; position = text.IndexOf(keyword, position + keyword.Length, comparison))
                {
                    searchResults.Add(new SearchResult
                    {
                        PageIndex = page,
                        Position = position,
                        Length = keyword.Length,
                        Context = GetContext(text, position, keyword.Length),
                    });
                    handles.Add(Handle(searchResults.Count));
                }
            }
            return handles;
        }

        /// <summary>The caption of a search result: its page number, then the text around the match.</summary>
        public string GetSearchResultText(IntPtr result)
        {
            SearchResult item = At(searchResults, result);
            return item == null ? "" : (item.PageIndex + 1) + ": " + item.Context;
        }

        /// <summary>Goes to the page of a search result and makes it the current find position.</summary>
        public void SearchSelect(IntPtr result)
        {
            SearchResult item = At(searchResults, result);
            if (item == null)
                return;
            SetFindPosition(item.PageIndex, item.Position, item.Length);
        }

        /// <summary>
        /// Finds the next occurrence of the text (the previous one when up) from the current find position,
        /// or from the start (end when up) of the current page when there is none or the page changed since;
        /// goes to its page and makes it the current position. False when there is none; no wrap-around.
        /// </summary>
        public bool FindNext(string text, bool matchCase, bool up)
        {
            List<string> texts = GetPageTexts(false);
            if (string.IsNullOrEmpty(text))
                return false;
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int page = frame.CurrentPageIndex;
            // Down: where a match may start at the earliest; up: where it must end at the latest.
            int limit = findPage != page ? (up ? int.MaxValue : 0) : up ? findPosition : findPosition + findLength;
            for (; page >= 0 && page < texts.Count; page += up ? -1 : 1)
            {
                string pageText = texts[page];
                int end = Math.Min(limit, pageText.Length);
                int position = !up ? pageText.IndexOf(text, end, comparison)
                    : end >= text.Length ? pageText.LastIndexOf(text, end - 1, comparison) : -1;
                if (position >= 0)
                {
                    SetFindPosition(page, position, text.Length);
                    return true;
                }
                limit = up ? int.MaxValue : 0;
            }
            return false;
        }

        private void SetFindPosition(int page, int position, int length)
        {
            frame.GoToWhatNumber(page + 1, (int)PDV_GOTO.kPageNumber);
            findPage = page;
            findPosition = position;
            findLength = length;
        }

        /// <summary>
        /// The text of each page of the open document's file, read through PdfPig when asked to or when
        /// the document changed (which resets the find position), else the one read before.
        /// </summary>
        private List<string> GetPageTexts(bool reread)
        {
            string path = frame.DocumentProxy.GetFilePath();
            if (path != pageTextPath)
                findPage = -1;
            if (reread || path != pageTextPath)
            {
                pageTexts = ReadPageTexts(path, frame.DocumentProxy.GetPassword());
                pageTextPath = path;
            }
            return pageTexts;
        }

        /// <summary>The pages' text in content order, whitespace collapsed; the pages read before an error when the file cannot be read further.</summary>
        private static List<string> ReadPageTexts(string path, string password)
        {
            List<string> texts = new List<string>();
            if (path == null)
                return texts;
            try
            {
                using (PigDocument document = PigDocument.Open(TalretecOfficeModule.NetfficeDrive.ToLocalPath(path), new UglyToad.PdfPig.ParsingOptions { Password = password }))
                {
                    for (int page = 1; page <= document.NumberOfPages; page++)
                        texts.Add(Regex.Replace(ContentOrderTextExtractor.GetText(document.GetPage(page)), @"\s+", " ").Trim());
                }
            }
            catch (Exception e) when (e is PdfDocumentFormatException || e is PdfDocumentEncryptedException || e is IOException
                || e is UnauthorizedAccessException || e is InvalidOperationException || e is NotSupportedException)
            {
            }
            return texts;
        }

        /// <summary>About ContextLength characters of the text around a match, with an ellipsis where the text goes on.</summary>
        private static string GetContext(string text, int position, int length)
        {
            int start = Math.Max(0, position - ContextBefore);
            int end = Math.Min(text.Length, Math.Max(start + ContextLength, position + length));
            return (start > 0 ? "\u2026" : "") + text.Substring(start, end - start) + (end < text.Length ? "\u2026" : "");
        }

        /// <summary>The root of a name tree of the catalog's /Names (/Dests, /EmbeddedFiles); null when there is none.</summary>
        private static PdfDictionary NameTree(PdfDocument document, string key)
        {
            return document.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary(key);
        }

        /// <summary>The keys and values of a name tree, in order (its /Names pairs, then its /Kids).</summary>
        private static List<KeyValuePair<string, PdfItem>> ReadNameTree(PdfDictionary node)
        {
            List<KeyValuePair<string, PdfItem>> entries = new List<KeyValuePair<string, PdfItem>>();
            if (node == null)
                return entries;
            PdfArray names = node.Elements.GetArray("/Names");
            for (int i = 0; names != null && i + 1 < names.Elements.Count; i += 2)
                entries.Add(new KeyValuePair<string, PdfItem>(names.Elements.GetString(i), Resolve(names.Elements[i + 1])));
            PdfArray kids = node.Elements.GetArray("/Kids");
            for (int i = 0; kids != null && i < kids.Elements.Count; i++)
                entries.AddRange(ReadNameTree(kids.Elements.GetDictionary(i)));
            return entries;
        }

        private static PdfItem Resolve(PdfItem item)
        {
            return item is PdfReference reference ? reference.Value : item;
        }

        private static IntPtr Handle(int handle)
        {
            return new IntPtr(handle);
        }

        /// <summary>The item of a handle in the list; null when the handle is not one of the list.</summary>
        private static T At<T>(List<T> list, IntPtr handle) where T : class
        {
            long index = handle.ToInt64() - 1;
            return index >= 0 && index < list.Count ? list[(int)index] : null;
        }
    }
}
