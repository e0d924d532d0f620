// Stand-in for the Talretec UI framework: dialogs (Talretec.Controls.Views.Dialog,
// Talretec.Office.Dlg). A dialog of the program shows the widgets of its layout file in a WPF
// window, and so do the framework's find, document-information, about and zoom dialogs; the
// framework's other dialogs are plain: they hold what the code sets, raise the events it
// subscribes to, and ShowDialog answers as a user who presses OK.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;

namespace Talretec.Controls.Views
{
    /// <summary>A dialog built from a layout file of the resource folder; IDC_Ok and IDC_Cancel close it.</summary>
    public class Dialog : IDisposable
    {
        public Dialog(Engine engine, string xmlName)
        {
            Engine = engine;
            widgets = Talretec.Frame.Loader.UxXmlLoader.BuildFile(engine, Path.Combine(engine.PathManager.ResourceDir, xmlName));
            okOrCancel = delegate (object sender, EventArgs e)
            {
                if (((Widget)sender).Id == "IDC_Ok")
                    OnOK();
                else
                    OnCancel();
            };
            foreach (string id in new[] { "IDC_Ok", "IDC_Cancel" })
            {
                DialogButton button = Find(id) as DialogButton;
                if (button != null)
                    button.Commanding += okOrCancel;
            }
        }

        public Engine Engine { get; private set; }
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (impl != null)
                    impl.Window.Title = value;
            }
        }

        public CancelEventHandler Closing { get; set; }
        public bool IsCacheable { get { return false; } }
        public bool IsDisposed { get; private set; }
        public bool IsModeless { get; set; }

        /// <summary>Visible while the dialog is shown.</summary>
        public AttrType.Visibility Visibility
        {
            get { return impl != null && impl.Window.IsVisible ? AttrType.Visibility.Visible : AttrType.Visibility.Hidden; }
        }

        public bool IsShow
        {
            get { return Visibility == AttrType.Visibility.Visible; }
        }


        public Widget Find(string id)
        {
            return Find(id, true);
        }

        public Widget Find(string id, bool recursive)
        {
            return Widget.Find(widgets, id, recursive);
        }

        protected virtual void OnInitDialog() { }
        protected virtual void OnLoaded() { }
        protected virtual void OnClosed() { }

        public virtual void Update(int flag) { }

        /// <summary>Updates every part of the dialog.</summary>
        public void Update()
        {
            Update(-1);
        }

        protected virtual void OnOK()
        {
            result = true;
            Close();
        }

        protected virtual void OnCancel()
        {
            result = false;
            Close();
        }

        /// <summary>Whether the dialog can open; a dialog that answers false is not shown.</summary>
        protected virtual bool OnCheck()
        {
            return true;
        }

        public virtual bool? ShowDialog()
        {
            result = false;
            if (!OnCheck())
                return false;
            GetImpl().Window.ShowDialog();
            return result;
        }

        public void Show()
        {
            GetImpl().Window.Show();
        }

        public void Hide()
        {
            if (impl != null)
                impl.Window.Hide();
        }

        public void Focus()
        {
            if (impl != null)
                impl.Window.Activate();
        }

        public void Close()
        {
            if (impl != null)
                impl.Window.Close();
        }

        /// <summary>Forgets the OK and Cancel buttons: they no longer close the dialog.</summary>
        public void ClearDialogButton()
        {
            foreach (string id in new[] { "IDC_Ok", "IDC_Cancel" })
            {
                DialogButton button = Find(id) as DialogButton;
                if (button != null)
                    button.Commanding -= okOrCancel;
            }
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            foreach (Widget widget in widgets)
                widget.Dispose();
            IsDisposed = true;
        }

        /// <summary>The dialog's window, made when the dialog is shown: the widgets, initialised and updated.</summary>
        private DialogImpl GetImpl()
        {
            if (impl != null)
                return impl;

            System.Windows.Controls.StackPanel content = new System.Windows.Controls.StackPanel() { Margin = new Thickness(12) };
            foreach (Widget widget in widgets)
                content.Children.Add(widget.GetNativeImpl());
            OnInitDialog();
            Update(-1);

            impl = new DialogImpl(Caption, content);
            impl.Window.Loaded += delegate { OnLoaded(); };
            impl.Window.Closing += delegate (object sender, CancelEventArgs e) { if (Closing != null) Closing(sender, e); };
            impl.Window.Closed += delegate
            {
                impl = null;
                OnClosed();
            };
            return impl;
        }

        private List<Widget> widgets;
        private EventHandler okOrCancel;
        private string caption;
        private DialogImpl impl;
        private bool result;
    }
}

namespace Talretec.Controls.Native
{
    /// <summary>The WPF window of a dialog.</summary>
    public class DialogImpl
    {
        public DialogImpl(string caption, UIElement content)
        {
            Window = new Window() { Title = caption, Content = content, SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize };
        }

        public Window Window { get; private set; }
    }
}

namespace Talretec.Office.Dlg
{
    using Talretec.Controls;
    using Talretec.Controls.Views;

    public interface IParameterSetConverter
    {
        TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet);
        TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet);
    }

    /// <summary>A dialog over a parameter set.</summary>
    /// <summary>Names the id a parameter-set dialog is known by.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ParameterSetDlgAttribute : Attribute
    {
        public ParameterSetDlgAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }

    public class ParameterSetDlg : Dialog
    {
        public ParameterSetDlg(Engine engine, string xmlName)
            : base(engine, xmlName)
        {
        }

        public TalretecParameterSet Set { get; set; }

        /// <summary>Shows the items first to last of the set, read-only, in the layout's widgets named IDC_Item&lt;item&gt;:
        /// an edit shows the text, a check whether the number is not 0, a list its entry tagged with the number, a
        /// label the image at the address.</summary>
        protected void ShowItems(int first, int last)
        {
            for (int item = first; item <= last; item++)
            {
                Widget widget = Find("IDC_Item" + item);
                Edit edit = widget as Edit;
                Combo combo = widget as Combo;
                Label label = widget as Label;
                string text = Set.GetString(item);
                if (edit != null)
                {
                    edit.IsEditable = false;
                    edit.Text = text;
                }
                if (widget is Check)
                    ((Check)widget).IsChecked = Set.GetInt(item) != 0;
                if (combo != null)
                    combo.SelectedIndex = combo.ItemsSource.IndexOf(combo.ItemsSource.FirstOrDefault(data => (string)data.Tag == Set.GetInt(item).ToString()));
                if (label != null && !string.IsNullOrEmpty(text))
                    label.Image = new Talretec.Controls.Image(Engine, new System.Windows.Media.Imaging.BitmapImage(new Uri(text)));
                if (widget is Check || combo != null)
                    widget.IsEnabled = false;
            }
        }
    }

    /// <summary>Maps items of a dialog set to items of an engine set (type 1: string, others: number).</summary>
    public class ParameterSetConverter : IParameterSetConverter
    {
        /// <summary>Both: copied each way. toEngineSetOnly: the engine set alone holds the item, so it is
        /// shown in the dialog and not written back.</summary>
        public enum ConvertDir
        {
            Both,
            toEngineSetOnly,
        }

        public ParameterSetConverter(int dlgSetId, int engineSetId)
        {
            this.dlgSetId = dlgSetId;
            this.engineSetId = engineSetId;
        }

        public void Add(int dlgItem, int dlgType, int engineItem, int engineType, bool isOptional, ConvertDir dir)
        {
            maps.Add(new Map() { DlgItem = dlgItem, EngineItem = engineItem, Type = engineType, Dir = dir });
        }

        public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
        {
            TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
            foreach (Map map in maps)
                Copy(engineSet, map.EngineItem, dlgSet, map.DlgItem, map.Type);
            return dlgSet;
        }

        public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
            foreach (Map map in maps)
            {
                if (map.Dir == ConvertDir.Both)
                    Copy(dlgSet, map.DlgItem, engineSet, map.EngineItem, map.Type);
            }
            return engineSet;
        }

        private static void Copy(TalretecParameterSet from, int fromItem, TalretecParameterSet to, int toItem, int type)
        {
            if (!from.ItemExist(fromItem))
                return;
            if (type == (int)TalretecParameterSet.ItemType.String)
                to.SetString(toItem, from.GetString(fromItem));
            else
                to.SetInt(toItem, type, from.GetInt(fromItem));
        }

        private class Map
        {
            public int DlgItem;
            public int EngineItem;
            public int Type;
            public ConvertDir Dir;
        }

        private int dlgSetId;
        private int engineSetId;
        private List<Map> maps = new List<Map>();
    }

    /// <summary>The framework's document-information dialog, built from its layout: it shows the items the program
    /// fills (paths 2 and 3, information 7-14, encryption 15, permissions 16-22) read-only; OK closes it.</summary>
    public class DocInfoDlg_Hpdf : ParameterSetDlg
    {
        public DocInfoDlg_Hpdf(Engine engine)
            : base(engine, "DocInfoDlg_Hpdf.xml")
        {
            Caption = engine.StringManager.GetString("IDS_DocInfo", true);
        }

        public override bool? ShowDialog()
        {
            ShowItems(2, 22);
            return base.ShowDialog();
        }
    }

    public enum PrinterStatusFlag
    {
        Ready = 0,
    }

    public enum PageRangeMode
    {
        PRM_All = 0,
        PRM_BasedOnNone = 2,
    }

    /// <summary>The framework's print dialog: plain. ShowDialog asks the program, through the dialog's
    /// events, for what the dialog shows (printer state, pages, paper, preview), checks the page range
    /// it holds, and answers as a user who presses OK when the range is valid.</summary>
    public class PrintDlg_Hpdf : ParameterSetDlg
    {
        public enum PaperLandscapeType
        {
            portrait = 0,
            landscape = 1,
        }

        public class ExecuteSettingEventArgs : RoutedEventArgs
        {
            public IntPtr dlgHwnd;
        }

        public class CheckPrintRangeEventArgs : RoutedEventArgs
        {
            public string Range;
            public int TotalPageCount;
            public bool Result;
        }

        public class GetMaxCopiesEventArgs : RoutedEventArgs
        {
            public int maxCopies;
        }

        public class PrinterInfo
        {
            public string Name;
            public PrinterStatusFlag Status;
        }

        public class PageRanges
        {
            public int RealTotalPageCount;

            /// <summary>The page (1-based) shown at a preview position: every page is in the preview.</summary>
            public int GetRealPage(int index)
            {
                return Math.Max(1, Math.Min(index + 1, RealTotalPageCount));
            }
        }

        public class PrintPreviewInfo
        {
            public PaperLandscapeType paperLandscape;
            public int pageWidth;
            public int pageHeight;
            public int currentVisiblePageIndex;
            public int currentPageIndex;
            public int totalPageCount;
            public int controlWidth = 200;
            public int controlHeight = 280;
            public bool fitPaper = true;
            public bool annotation = true;
            public PageRanges pageRanges = new PageRanges();
            public Talretec.Controls.Image PreviewImage;
        }

        public PrintDlg_Hpdf(Engine engine)
            : base(engine, "PrintDlg_Hpdf.xml")
        {
            SelectedPrinter = new PrinterInfo() { Name = new System.Drawing.Printing.PrinterSettings().PrinterName };
            PreviewInfo = new PrintPreviewInfo();
        }

        public event EventHandler<ExecuteSettingEventArgs> ExecuteSetting;
        public event RoutedEventHandler ExecutePrinterList;
        public event RoutedEventHandler GetPageSizeNLandscape;
        public event RoutedEventHandler GetCurrentVisiblePageIndex;
        public event RoutedEventHandler GetTotalPage;
        public event RoutedEventHandler GetPreviewImage;
        public event RoutedEventHandler SetPaperLandscape;
        public event EventHandler<CheckPrintRangeEventArgs> CheckPrintRange;
        public event RoutedEventHandler GetDefaultDirection;
        public event EventHandler<GetMaxCopiesEventArgs> GetMaxCopies;

        public PrinterInfo SelectedPrinter { get; private set; }
        public PrintPreviewInfo PreviewInfo { get; private set; }

        public override bool? ShowDialog()
        {
            RoutedEventArgs args = new RoutedEventArgs();
            Raise(ExecutePrinterList, args);
            Raise(GetTotalPage, args);
            Raise(GetCurrentVisiblePageIndex, args);
            Raise(GetDefaultDirection, args);
            Raise(GetPageSizeNLandscape, args);
            Raise(GetPreviewImage, args);
            if (GetMaxCopies != null)
                GetMaxCopies(this, new GetMaxCopiesEventArgs());

            string range = Set == null ? null : Set.GetString((int)ASCPropertyDialog.PRINT_DLG_STRING_RANGE);
            if (string.IsNullOrEmpty(range) || CheckPrintRange == null)
                return true;
            CheckPrintRangeEventArgs check = new CheckPrintRangeEventArgs() { Range = range, TotalPageCount = PreviewInfo.totalPageCount };
            CheckPrintRange(this, check);
            return check.Result;
        }

        private void Raise(RoutedEventHandler handler, RoutedEventArgs args)
        {
            if (handler != null)
                handler(this, args);
        }
    }

    /// <summary>The framework's zoom dialog, built from its layout: it offers the kinds (fit width, fit page, a
    /// scale) and the scale, showing the zoom it holds; OK hands back the chosen kind and scale, a fit kind's
    /// scale asked of its site.</summary>
    public class ZoomDlg_Hpdf : ParameterSetDlg
    {
        public const int PARAM_DLG_ZOOM_KIND = 1;
        public const int PARAM_DLG_ZOOM_VALUE = 2;

        /// <summary>The kind the dialog shows; a custom scale has none (-1).</summary>
        public enum ZoomType
        {
            ZT_FIT_WIDTH = 0,
            ZT_FIT_HEIGHT = 1,
        }

        public interface IZoomDlgSite
        {
            int ComputeZoomFit(int zoomType);
        }

        public ZoomDlg_Hpdf(Engine engine)
            : base(engine, "ZoomDlg_Hpdf.xml")
        {
            Caption = engine.StringManager.GetString("IDS_ZoomDlg", true);
            zoomKind = Find("IDC_ZoomKind") as Radio;
            zoomValue = Find("IDC_ZoomValue") as Edit;
        }

        public IZoomDlgSite DlgSite { get; set; }

        /// <summary>Shows the kind the set holds (a custom scale as the last option) and the scale.</summary>
        public override bool? ShowDialog()
        {
            int kind = Set.GetInt(PARAM_DLG_ZOOM_KIND);
            zoomKind.SelectedIndex = kind == (int)ZoomType.ZT_FIT_WIDTH || kind == (int)ZoomType.ZT_FIT_HEIGHT ? kind : kScaleOption;
            zoomValue.Text = Set.GetInt(PARAM_DLG_ZOOM_VALUE).ToString();
            return base.ShowDialog();
        }

        /// <summary>Hands back the chosen kind (-1 for a scale) and its scale; a scale that is no number keeps the dialog open.</summary>
        protected override void OnOK()
        {
            int kind = zoomKind.SelectedIndex == kScaleOption ? -1 : zoomKind.SelectedIndex;
            int scale;
            if (kind != -1 && DlgSite != null)
                scale = DlgSite.ComputeZoomFit(kind);
            else if (!int.TryParse(zoomValue.Text, out scale))
                return;
            Set.SetUInt(PARAM_DLG_ZOOM_KIND, 4, kind);
            Set.SetInt(PARAM_DLG_ZOOM_VALUE, (int)ASC_TYPE.INT32, scale);
            base.OnOK();
        }

        private const int kScaleOption = 2;

        private Radio zoomKind;
        private Edit zoomValue;
    }

    /// <summary>The framework's find dialog (modeless), built from its layout: the text to find, match case,
    /// search up; its Find button raises ExecuteFind, and the text joins the recent find strings.</summary>
    public class FindDlg_Hpdf : ParameterSetDlg
    {
        public FindDlg_Hpdf(Engine engine)
            : base(engine, "FindDlg_Hpdf.xml")
        {
            findString = Find("IDC_FindString") as Edit;
            matchCase = Find("IDC_MatchCase") as Check;
            findDirectionUp = Find("IDC_FindDirectionUp") as Check;
            Button findNext = Find("IDC_FindNext") as Button;
            findNext.Commanding += delegate
            {
                if (string.IsNullOrEmpty(findString.Text))
                    return;
                engine.RecentManager.AddFindString(engine.PathManager.AppName, findString.Text);
                if (ExecuteFind != null)
                    ExecuteFind(this, new RoutedEventArgs());
            };
        }

        public event RoutedEventHandler ExecuteFind;

        public Edit findString;
        public Check matchCase;
        public Check findDirectionUp;
    }

    /// <summary>Binds widgets of a dialog to items of its parameter set.</summary>
    public static class Binder
    {
        /// <summary>The label shows the item's text.</summary>
        public static void BindText(Label label, TalretecParameterSet set, int itemId)
        {
            label.Caption = set.GetString(itemId);
        }

        /// <summary>The edit shows the item's text, and each change of the text is written to the item.</summary>
        public static void BindEdit(Edit edit, TalretecParameterSet set, int itemId, bool isReadOnly)
        {
            edit.Text = set.GetString(itemId);
            if (isReadOnly)
                return;
            edit.TextChanged += delegate { set.SetString(itemId, edit.Text); };
        }
    }
}

namespace TalretecBaseModule
{
    /// <summary>The framework's folder picker (only the folder kind is used).</summary>
    public class ExplorerStyleFileDlg : IDisposable
    {
        public enum DIALOG_TYPE
        {
            DIALOG_TYPE_FOLDER,
        }

        public ExplorerStyleFileDlg(DIALOG_TYPE type, Talretec.Controls.Manager.Framework framework)
        {
        }

        public void SetTitle(string title)
        {
            dialog.Description = title;
        }

        public void SetFolder(string folder)
        {
            dialog.SelectedPath = folder;
        }

        public bool ShowDialog(IntPtr owner)
        {
            return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }

        public string GetPathName()
        {
            return dialog.SelectedPath;
        }

        public void Dispose()
        {
            dialog.Dispose();
        }

        private System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
    }
}
