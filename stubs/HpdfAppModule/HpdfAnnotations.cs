// Stand-in for the native PDF engine wrapper (HpdfAppModule): the annotations of the open document,
// their creation tools, the selected annotation and its properties, its memo text, removal, and undo
// and redo. The annotations are PDF annotation dictionaries in the pages' /Annots, made and changed
// through PDFsharp, so they are saved with the document; drawing them is the renderer's, which is plain.
using System;
using System.Collections.Generic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using TalretecParameterSetModule;

namespace HpdfAppModule
{
    /// <summary>The sets of the selected annotation that the property panel reads.</summary>
    public enum ParameterType
    {
        Color_Fill,
        Color_Stroke,
        LINEENDINGSTYLESTART,
        LINEENDINGSTYLEEND,
        Brush,
        Pen,
    }

    /// <summary>The properties of an annotation that the property panel offers.</summary>
    public enum HpdfShapeProperty
    {
        SHAPE_PROP_FILL = 0,
        SHAPE_PROP_FILL_NOCOLOR = 1,
        SHAPE_PROP_LINE = 2,
        SHAPE_PROP_LINE_NOCOLOR = 3,
        SHAPE_PROP_LINE_WIDTH = 4,
        SHAPE_PROP_LINE_DASH = 5,
        SHAPE_PROP_LINE_ARROW = 6,
        SHAPE_PROP_OPACITY = 7,
    }

    // The annotation tools, the selected annotation and the undo and redo of the changes made here.
    public partial class HpdfFrameProxy
    {
        internal const int kColorSetId = 32772, kLineStartSetId = 40967, kLineEndSetId = 40969;
        internal const int kColorItem = 512, kColorTypeItem = 513, kStrokeModeItem = 514, kAlphaItem = 515, kDashItem = 516,
            kWidthItem = 517, kStartEndingItem = 518, kEndEndingItem = 519, kOwnerItem = 520, kSubjectItem = 521, kMemoItem = 523;
        private const int kEditAnnotsPermission = 4;
        private const double kHitMargin = 6;

        /// <summary>The annotation subtype each tool mode creates (index: the mode).</summary>
        private static readonly string[] kToolSubtypes = { null, "/Square", "/Circle", "/Line", "/Line", "/Ink", "/Text" };
        /// <summary>The subtypes drawn with a line: they have the line, width, dash and opacity properties.</summary>
        private static readonly string[] kShapeSubtypes = { "/Square", "/Circle", "/Line", "/Ink", "/Polygon", "/PolyLine" };
        /// <summary>The dash patterns of the border styles (index: the style; 0 is a solid line).</summary>
        internal static readonly double[][] kDashes = { null, new double[] { 3, 3 }, new double[] { 6, 3 }, new double[] { 9, 3, 3, 3 },
            new double[] { 1, 2 }, new double[] { 6, 3, 1, 3, 1, 3 }, new double[] { 12, 3 } };
        /// <summary>The line endings (index: the ending).</summary>
        internal static readonly string[] kEndings = { "/None", "/OpenArrow", "/ClosedArrow" };

        /// <summary>
        /// The state of one annotation on the other side of a change: its position in its page's /Annots
        /// (-1: not there) and the value of the one entry the change sets (Key null: none; Value null: absent).
        /// </summary>
        private sealed class AnnotChange
        {
            public PdfPage Page;
            public PdfDictionary Annot;
            public int Index;
            public string Key;
            public PdfItem Value;
        }

        private PdfDocument annotDocument;
        private PdfPage selectedPage;
        private PdfDictionary selectedAnnot;
        private Stack<AnnotChange> undoChanges = new Stack<AnnotChange>();
        private Stack<AnnotChange> redoChanges = new Stack<AnnotChange>();
        private Dictionary<PdfDictionary, double> hiddenStrokeWidths = new Dictionary<PdfDictionary, double>();

        /// <summary>The annotation tool: 0 none, 1 rectangle, 2 circle, 3 line, 4 arrow, 5 ink, 6 text note.</summary>
        public int AnnotToolMode { get; private set; }

        /// <summary>The selected annotation of the open document; null when there is none.</summary>
        internal PdfDictionary SelectedAnnot
        {
            get
            {
                SyncAnnotDocument();
                return selectedAnnot;
            }
        }

        /// <summary>
        /// A click on a page (x, y in points from its lower-left corner): with a tool, creates the tool's
        /// annotation there and selects it; without one, selects the topmost annotation there, or none.
        /// </summary>
        public void ClickAt(int pageIndex, double x, double y)
        {
            SyncAnnotDocument();
            if (annotDocument == null || pageIndex < 0 || pageIndex >= annotDocument.PageCount)
                return;
            PdfPage page = annotDocument.Pages[pageIndex];
            x += page.MediaBox.X1;
            y += page.MediaBox.Y1;
            if (AnnotToolMode == 0)
                SelectAt(page, x, y);
            else if (DocumentProxy.GetUserAccessPermission(kEditAnnotsPermission))
                CreateAnnot(page, x, y);
        }

        /// <summary>The edit-text set: the selected annotation's owner and memo text; false when none is selected.</summary>
        private bool GetAnnotDefault(int actionId, TalretecParameterSet set)
        {
            if (actionId != 55816)
                return true;
            if (SelectedAnnot == null)
                return false;
            set.SetString(kOwnerItem, selectedAnnot.Elements.GetString("/T"));
            set.SetString(kMemoItem, selectedAnnot.Elements.GetString("/Contents"));
            return true;
        }

        /// <summary>The annotation actions: tools, memo text, removal, undo, redo and the properties of the selected annotation.</summary>
        private bool ExecuteAnnotAction(int actionId, TalretecParameterSet set)
        {
            SyncAnnotDocument();
            switch (actionId)
            {
                case 55809:     // exit the tool; line, arrow, rectangle, circle, ink, text note
                    AnnotToolMode = 0;
                    return true;
                case 55810:
                case 55811:
                    AnnotToolMode = actionId == 55810 ? 3 : 4;
                    return true;
                case 55812:
                case 55813:
                    AnnotToolMode = actionId == 55812 ? 1 : 2;
                    return true;
                case 55814:
                case 55815:
                    AnnotToolMode = actionId == 55814 ? 5 : 6;
                    return true;
                case 55816:     // memo text
                    return ChangeSelected(-1, "/Contents", Text(set.GetString(kMemoItem)));
                case 55817:     // remove
                    if (selectedAnnot == null || !DocumentProxy.GetUserAccessPermission(kEditAnnotsPermission))
                        return false;
                    AnnotChange removal = Record(selectedPage, selectedAnnot, null);
                    removal.Index = -1;
                    Commit(Restore(removal));
                    Select(null, null);
                    return true;
                case 55818:     // undo, redo
                    return StepHistory(undoChanges, redoChanges);
                case 55819:
                    return StepHistory(redoChanges, undoChanges);
                case 54539:     // fill colour, no fill
                case 54541:
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_FILL, "/IC", ColorArray(set));
                case 54540:
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_FILL, "/IC", null);
                case 54542:     // line colour (an empty /C: no colour)
                case 54543:
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_LINE, "/C", ColorArray(set) ?? new PdfArray(annotDocument));
                case 54544:     // line or no line
                    return SetStrokeMode(set.GetInt(kStrokeModeItem));
                case 54545:     // transparency
                    int alpha = Math.Max(0, Math.Min(set.GetInt(kAlphaItem), 255));
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_OPACITY, "/CA", new PdfReal(alpha / 255.0));
                case 54546:     // border style
                    int dash = set.GetInt(kDashItem);
                    if (selectedAnnot == null || dash < 0 || dash >= kDashes.Length)
                        return false;
                    PdfDictionary dashStyle = CopyBorderStyle(selectedAnnot);
                    dashStyle.Elements.SetName("/S", dash == 0 ? "/S" : "/D");
                    if (dash == 0)
                        dashStyle.Elements.Remove("/D");
                    else
                        dashStyle.Elements["/D"] = Numbers(kDashes[dash]);
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_LINE_DASH, "/BS", dashStyle);
                case 54547:     // line width
                    float width = set.GetFloat(kWidthItem);
                    if (selectedAnnot == null || width < 0)
                        return false;
                    PdfDictionary widthStyle = CopyBorderStyle(selectedAnnot);
                    widthStyle.Elements.SetReal("/W", width);
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_LINE_WIDTH, "/BS", widthStyle);
                case 54549:     // line start and end endings
                case 54550:
                    int ending = set.GetInt(actionId == 54549 ? kStartEndingItem : kEndEndingItem);
                    if (selectedAnnot == null || ending < 0 || ending >= kEndings.Length)
                        return false;
                    string[] endings = { EndingName(selectedAnnot, 0), EndingName(selectedAnnot, 1) };
                    endings[actionId - 54549] = kEndings[ending];
                    return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_LINE_ARROW, "/LE",
                        new PdfArray(annotDocument, new PdfName(endings[0]), new PdfName(endings[1])));
                case 54551:     // owner, subject
                    return ChangeSelected(-1, "/T", Text(set.GetString(kOwnerItem)));
                case 54552:
                    return ChangeSelected(-1, "/Subj", Text(set.GetString(kSubjectItem)));
                default:
                    return false;
            }
        }

        /// <summary>Drops the selection and the history of a document that is no longer the open one.</summary>
        private void SyncAnnotDocument()
        {
            if (annotDocument == DocumentProxy.Document)
                return;
            annotDocument = DocumentProxy.Document;
            Select(null, null);
            undoChanges.Clear();
            redoChanges.Clear();
            hiddenStrokeWidths.Clear();
        }

        private void Select(PdfPage page, PdfDictionary annot)
        {
            selectedPage = page;
            selectedAnnot = annot;
        }

        /// <summary>Selects the topmost annotation whose /Rect holds the point (links, form fields and popups are not annotations to edit).</summary>
        private void SelectAt(PdfPage page, double x, double y)
        {
            Select(null, null);
            PdfArray annots = GetAnnots(page, false);
            for (int i = annots == null ? -1 : annots.Elements.Count - 1; i >= 0; i--)
            {
                PdfDictionary annot = annots.Elements.GetDictionary(i);
                string subtype = annot == null ? "" : annot.Elements.GetName("/Subtype");
                if (subtype == "" || subtype == "/Link" || subtype == "/Widget" || subtype == "/Popup")
                    continue;
                PdfRectangle rect = annot.Elements.GetRectangle("/Rect");
                if (Math.Min(rect.X1, rect.X2) <= x && x <= Math.Max(rect.X1, rect.X2) && Math.Min(rect.Y1, rect.Y2) <= y && y <= Math.Max(rect.Y1, rect.Y2))
                {
                    Select(page, annot);
                    return;
                }
            }
        }

        /// <summary>Creates the tool's annotation with the point as its top-left (a line's start): black, 1 pt, opaque.</summary>
        private void CreateAnnot(PdfPage page, double x, double y)
        {
            PdfDictionary annot = new PdfDictionary(annotDocument);
            annot.Elements.SetName("/Type", "/Annot");
            annot.Elements.SetName("/Subtype", kToolSubtypes[AnnotToolMode]);
            switch (AnnotToolMode)
            {
                case 1:
                case 2:
                    SetRect(annot, x, y - 60, x + 100, y);
                    break;
                case 3:
                case 4:
                    SetRect(annot, x - kHitMargin, y - kHitMargin, x + 100 + kHitMargin, y + kHitMargin);
                    annot.Elements["/L"] = Numbers(x, y, x + 100, y);
                    if (AnnotToolMode == 4)
                        annot.Elements["/LE"] = new PdfArray(annotDocument, new PdfName("/None"), new PdfName("/OpenArrow"));
                    break;
                case 5:
                    SetRect(annot, x - kHitMargin, y - 10 - kHitMargin, x + 60 + kHitMargin, y + 10 + kHitMargin);
                    annot.Elements["/InkList"] = new PdfArray(annotDocument, Numbers(x, y, x + 20, y + 10, x + 40, y - 10, x + 60, y));
                    break;
                default:
                    SetRect(annot, x, y - 24, x + 24, y);
                    annot.Elements["/Contents"] = Text("");
                    break;
            }
            annot.Elements["/C"] = Numbers(0, 0, 0);
            PdfDictionary style = new PdfDictionary(annotDocument);
            style.Elements.SetReal("/W", 1);
            style.Elements.SetName("/S", "/S");
            annot.Elements["/BS"] = style;
            annot.Elements.SetReal("/CA", 1);
            annot.Elements["/T"] = Text(Environment.UserName);
            annot.Elements.SetInteger("/F", 4);     // printed
            annotDocument.Internals.AddObject(annot);
            Commit(Restore(new AnnotChange { Page = page, Annot = annot, Index = GetAnnots(page, true).Elements.Count }));
            Select(page, annot);
        }

        /// <summary>Hides the line (width 0, the width kept) or shows it again with the kept width (1 pt when none is kept).</summary>
        private bool SetStrokeMode(int mode)
        {
            if (selectedAnnot == null || mode < 0 || mode > 1)
                return false;
            double width = GetBorderWidth(selectedAnnot);
            if (mode == 1 && width > 0)
                hiddenStrokeWidths[selectedAnnot] = width;
            if (mode == 1)
                width = 0;
            else if (width == 0 && !hiddenStrokeWidths.TryGetValue(selectedAnnot, out width))
                width = 1;
            PdfDictionary style = CopyBorderStyle(selectedAnnot);
            style.Elements.SetReal("/W", width);
            return ChangeSelected((int)HpdfShapeProperty.SHAPE_PROP_LINE, "/BS", style);
        }

        /// <summary>
        /// Sets (a null value: removes) an entry of the selected annotation as an undoable change; false when
        /// none is selected, its kind lacks the property (-1: any kind has it) or annotations may not be edited.
        /// </summary>
        private bool ChangeSelected(int property, string key, PdfItem value)
        {
            if (selectedAnnot == null || (property >= 0 && !HasAnnotProperty(selectedAnnot, property))
                || !DocumentProxy.GetUserAccessPermission(kEditAnnotsPermission))
                return false;
            AnnotChange change = Record(selectedPage, selectedAnnot, key);
            change.Value = value;
            Commit(Restore(change));
            return true;
        }

        /// <summary>Keeps the record that undoes a change just made; a new change ends what could be redone.</summary>
        private void Commit(AnnotChange undo)
        {
            undoChanges.Push(undo);
            redoChanges.Clear();
            DocumentProxy.SetModified();
        }

        /// <summary>Undoes (or redoes) the last change; the annotation it touched is then selected if it is on its page.</summary>
        private bool StepHistory(Stack<AnnotChange> from, Stack<AnnotChange> to)
        {
            if (from.Count == 0)
                return false;
            AnnotChange change = from.Pop();
            to.Push(Restore(change));
            bool onPage = IndexOfAnnot(GetAnnots(change.Page, false), change.Annot) >= 0;
            Select(onPage ? change.Page : null, onPage ? change.Annot : null);
            DocumentProxy.SetModified();
            return true;
        }

        /// <summary>The annotation's present state: its position in /Annots and the entry's value.</summary>
        private static AnnotChange Record(PdfPage page, PdfDictionary annot, string key)
        {
            return new AnnotChange
            {
                Page = page,
                Annot = annot,
                Index = IndexOfAnnot(GetAnnots(page, false), annot),
                Key = key,
                Value = key == null ? null : annot.Elements[key],
            };
        }

        /// <summary>Puts the annotation into the recorded state; returns the record of the state it leaves.</summary>
        private static AnnotChange Restore(AnnotChange change)
        {
            AnnotChange left = Record(change.Page, change.Annot, change.Key);
            PdfArray annots = GetAnnots(change.Page, true);
            if (left.Index >= 0 && change.Index < 0)
                annots.Elements.RemoveAt(left.Index);
            else if (left.Index < 0 && change.Index >= 0)
                annots.Elements.Insert(Math.Min(change.Index, annots.Elements.Count), (PdfItem)change.Annot.Reference ?? change.Annot);
            if (change.Key != null && change.Value == null)
                change.Annot.Elements.Remove(change.Key);
            else if (change.Key != null)
                change.Annot.Elements[change.Key] = change.Value;
            return left;
        }

        /// <summary>The page's /Annots; a new empty one when asked to create it and it has none.</summary>
        private static PdfArray GetAnnots(PdfPage page, bool create)
        {
            PdfArray annots = page.Elements.GetArray("/Annots");
            if (annots == null && create)
            {
                annots = new PdfArray(page.Owner);
                page.Elements["/Annots"] = annots;
            }
            return annots;
        }

        private static int IndexOfAnnot(PdfArray annots, PdfDictionary annot)
        {
            for (int i = 0; annots != null && i < annots.Elements.Count; i++)
            {
                if (annots.Elements.GetDictionary(i) == annot)
                    return i;
            }
            return -1;
        }

        /// <summary>A new border style (/BS) with the annotation's entries (its width when it has none), to change and set.</summary>
        private PdfDictionary CopyBorderStyle(PdfDictionary annot)
        {
            PdfDictionary style = new PdfDictionary(annotDocument);
            PdfDictionary old = annot.Elements.GetDictionary("/BS");
            if (old != null)
            {
                foreach (KeyValuePair<string, PdfItem> entry in old.Elements)
                    style.Elements[entry.Key] = entry.Value;
            }
            if (!style.Elements.ContainsKey("/W"))
                style.Elements.SetReal("/W", GetBorderWidth(annot));
            return style;
        }

        /// <summary>The colour of a colour set as /C or /IC components; null for no colour (type 0).</summary>
        private PdfArray ColorArray(TalretecParameterSet set)
        {
            if (set.GetInt(kColorTypeItem) == 0)
                return null;
            int rgb = set.GetInt(kColorItem);
            return Numbers(((rgb >> 16) & 0xFF) / 255.0, ((rgb >> 8) & 0xFF) / 255.0, (rgb & 0xFF) / 255.0);
        }

        private static void SetRect(PdfDictionary annot, double x1, double y1, double x2, double y2)
        {
            annot.Elements.SetRectangle("/Rect", new PdfRectangle(new XPoint(x1, y1), new XPoint(x2, y2)));
        }

        private PdfArray Numbers(params double[] values)
        {
            PdfArray array = new PdfArray(annotDocument);
            foreach (double value in values)
                array.Elements.Add(new PdfReal(value));
            return array;
        }

        private static PdfString Text(string text)
        {
            return new PdfString(text ?? "", PdfStringEncoding.Unicode);
        }

        /// <summary>Whether the annotation's kind has the property (HpdfShapeProperty; 8 owner and 9 subject: every kind).</summary>
        internal static bool HasAnnotProperty(PdfDictionary annot, int property)
        {
            if (annot == null)
                return false;
            string subtype = annot.Elements.GetName("/Subtype");
            switch ((HpdfShapeProperty)property)
            {
                case HpdfShapeProperty.SHAPE_PROP_FILL:
                case HpdfShapeProperty.SHAPE_PROP_FILL_NOCOLOR:
                    return subtype == "/Square" || subtype == "/Circle";
                case HpdfShapeProperty.SHAPE_PROP_LINE_ARROW:
                    return subtype == "/Line";
                case HpdfShapeProperty.SHAPE_PROP_LINE:
                case HpdfShapeProperty.SHAPE_PROP_LINE_NOCOLOR:
                case HpdfShapeProperty.SHAPE_PROP_LINE_WIDTH:
                case HpdfShapeProperty.SHAPE_PROP_LINE_DASH:
                case HpdfShapeProperty.SHAPE_PROP_OPACITY:
                    return Array.IndexOf(kShapeSubtypes, subtype) >= 0;
                default:
                    return property == 8 || property == 9;
            }
        }

        /// <summary>The line width: /BS /W, else the /Border width, else 1.</summary>
        internal static double GetBorderWidth(PdfDictionary annot)
        {
            PdfDictionary style = annot.Elements.GetDictionary("/BS");
            if (style != null && style.Elements.ContainsKey("/W"))
                return style.Elements.GetReal("/W");
            PdfArray border = annot.Elements.GetArray("/Border");
            return border != null && border.Elements.Count >= 3 ? border.Elements.GetReal(2) : 1;
        }

        /// <summary>The border style's index in kDashes: 0 for a line not dashed, -1 for a dash pattern not there.</summary>
        internal static int GetDashIndex(PdfDictionary annot)
        {
            PdfDictionary style = annot.Elements.GetDictionary("/BS");
            if (style == null || style.Elements.GetName("/S") != "/D")
                return 0;
            PdfArray dash = style.Elements.GetArray("/D");
            for (int i = 1; i < kDashes.Length; i++)
            {
                bool same = dash != null && dash.Elements.Count == kDashes[i].Length;
                for (int j = 0; same && j < kDashes[i].Length; j++)
                    same = dash.Elements.GetReal(j) == kDashes[i][j];
                if (same)
                    return i;
            }
            return -1;
        }

        /// <summary>The name of the start (0) or end (1) line ending; /None when there is none.</summary>
        internal static string EndingName(PdfDictionary annot, int end)
        {
            PdfArray endings = annot.Elements.GetArray("/LE");
            return endings != null && endings.Elements.Count > end ? endings.Elements.GetName(end) : "/None";
        }

        /// <summary>A colour set (type 513: 0 none, 1 solid; ARGB 512) of /C or /IC components (gray, RGB or CMYK).</summary>
        internal static TalretecParameterSet ColorSet(PdfArray color)
        {
            TalretecParameterSet set = new TalretecParameterSet(kColorSetId);
            int count = color == null ? 0 : color.Elements.Count;
            double[] c = new double[Math.Max(count, 1)];
            for (int i = 0; i < count; i++)
                c[i] = color.Elements.GetReal(i);
            double r = count >= 4 ? (1 - c[0]) * (1 - c[3]) : c[0];
            double g = count >= 4 ? (1 - c[1]) * (1 - c[3]) : count >= 3 ? c[1] : c[0];
            double b = count >= 4 ? (1 - c[2]) * (1 - c[3]) : count >= 3 ? c[2] : c[0];
            int rgb = (ToByte(r) << 16) | (ToByte(g) << 8) | ToByte(b);
            set.SetInt(kColorTypeItem, (int)ASC_TYPE.INT32, count == 0 ? 0 : 1);
            set.SetInt(kColorItem, (int)ASC_TYPE.INT32, count == 0 ? 0 : unchecked((int)0xFF000000) | rgb);
            return set;
        }

        internal static int ToByte(double value)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(value, 1)) * 255);
        }
    }

    // The selected annotation, for the marker's callers.
    public partial class HpdfMarkerProxy
    {
        /// <summary>The annotation tool (HpdfFrameProxy.AnnotToolMode).</summary>
        public int GetAnnotToolMode()
        {
            return frame.AnnotToolMode;
        }

        /// <summary>How many annotations are selected: 0 or 1.</summary>
        public int GetSelectedAnnotCount()
        {
            return frame.SelectedAnnot == null ? 0 : 1;
        }
    }

    // The properties of the selected annotation, for the property panel.
    public partial class HpdfUIHelper
    {
        /// <summary>
        /// A colour set of the fill (Color_Fill, Brush: /IC) or the line (Color_Stroke, Pen: /C), or a set
        /// with the start (item 518) or end (519) line ending; null when no annotation is selected.
        /// </summary>
        public TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            PdfDictionary annot = frame.SelectedAnnot;
            if (annot == null)
                return null;
            switch (type)
            {
                case ParameterType.Color_Fill:
                case ParameterType.Brush:
                    return HpdfFrameProxy.ColorSet(annot.Elements.GetArray("/IC"));
                case ParameterType.Color_Stroke:
                case ParameterType.Pen:
                    return HpdfFrameProxy.ColorSet(annot.Elements.GetArray("/C"));
                case ParameterType.LINEENDINGSTYLESTART:
                    TalretecParameterSet start = new TalretecParameterSet(HpdfFrameProxy.kLineStartSetId);
                    start.SetInt(HpdfFrameProxy.kStartEndingItem, (int)ASC_TYPE.INT32, GetLineStartEnding());
                    return start;
                default:
                    TalretecParameterSet end = new TalretecParameterSet(HpdfFrameProxy.kLineEndSetId);
                    end.SetInt(HpdfFrameProxy.kEndEndingItem, (int)ASC_TYPE.INT32, GetLineEndEnding());
                    return end;
            }
        }

        /// <summary>The set of the selected annotation's property (see the overload with indexes).</summary>
        public TalretecParameterSet GetParameterSet(ParameterType type)
        {
            return GetParameterSet(type, -1, -1);
        }

        /// <summary>0 a line, 1 no line (width 0); -1 when no annotation is selected.</summary>
        public int GetStrokeMode()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? -1 : HpdfFrameProxy.GetBorderWidth(annot) == 0 ? 1 : 0;
        }

        /// <summary>The opacity (/CA) as alpha 0-255; -1 when no annotation is selected.</summary>
        public int GetTransparency()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            if (annot == null)
                return -1;
            return annot.Elements.ContainsKey("/CA") ? HpdfFrameProxy.ToByte(annot.Elements.GetReal("/CA")) : 255;
        }

        /// <summary>The owner (/T); "" when no annotation is selected.</summary>
        public string GetOwner()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? "" : annot.Elements.GetString("/T");
        }

        /// <summary>The subject (/Subj); "" when no annotation is selected.</summary>
        public string GetSubject()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? "" : annot.Elements.GetString("/Subj");
        }

        /// <summary>The border style (0 solid, 1-6 dashes); -1 when no annotation is selected or its dash is none of them.</summary>
        public int GetLineStyle()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? -1 : HpdfFrameProxy.GetDashIndex(annot);
        }

        /// <summary>The start line ending (0 none, 1 open arrow, 2 closed arrow); -1 when no annotation is selected or it is another ending.</summary>
        public int GetLineStartEnding()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? -1 : Array.IndexOf(HpdfFrameProxy.kEndings, HpdfFrameProxy.EndingName(annot, 0));
        }

        /// <summary>The end line ending (0 none, 1 open arrow, 2 closed arrow); -1 when no annotation is selected or it is another ending.</summary>
        public int GetLineEndEnding()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? -1 : Array.IndexOf(HpdfFrameProxy.kEndings, HpdfFrameProxy.EndingName(annot, 1));
        }

        /// <summary>The line width in points; -1 when no annotation is selected.</summary>
        public float GetStrokeWidth()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            return annot == null ? -1 : (float)HpdfFrameProxy.GetBorderWidth(annot);
        }

        /// <summary>0 no fill, 1 a solid fill (/IC); -1 when no annotation is selected.</summary>
        public int GetFillMode()
        {
            PdfDictionary annot = frame.SelectedAnnot;
            if (annot == null)
                return -1;
            PdfArray fill = annot.Elements.GetArray("/IC");
            return fill != null && fill.Elements.Count > 0 ? 1 : 0;
        }

        /// <summary>Whether the selected annotation's kind has the property; false when none is selected.</summary>
        public bool IsAvailableProperty(HpdfShapeProperty property)
        {
            return IsAvailableProperty((int)property);
        }

        /// <summary>Whether the selected annotation's kind has the property (HpdfShapeProperty; 8 owner, 9 subject).</summary>
        public bool IsAvailableProperty(int property)
        {
            return HpdfFrameProxy.HasAnnotProperty(frame.SelectedAnnot, property);
        }
    }
}
