/*
 * Decides, for each command widget of the editing, conversion and dictionary UI, whether it is
 * shown and whether it is enabled. Each class overrides OnUpdate(widget, flag) to set IsEnabled
 * from the current frame's open document, the licence check and the document's access permissions.
 * Some classes also override OnVisible to collapse the widget when the product profile lacks a
 * feature. Where OnUpdate starts by fetching HpdfApp.Instance.Current, a null frame returns early
 * and the widget keeps its previous state. The empty subclasses reuse a parent's rules under their
 * own class name, and none of these overrides reads flag.
 */
using System.Windows.Resources;

using Talretec.Controls.Widgets;
using static Talretec.Controls.AttrType;
using Talretec.Controls;
using Hpdf.Define;

namespace Hpdf.Updater
{
    internal class CopyUpdater : HpdfUpdater
    {
        /// <summary>
        /// 복사가 가능한 상황에서 활성화 한다.
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            // The && chain runs in order, so the permission and selection queries are made only
            // for an open document. An empty selection alone disables copy, even when the
            // copy-contents permission is granted.
            if (xFrame.DocumentProxy.IsOpened() && xFrame.DocumentProxy.GetUserAccessPermission((int)PermissionCategory.PERMISSION_COPY_CONTENTS)
                && xFrame.MarkerProxy.GetCurrentSelectedSectionType() != (int)SelectionType.SELECTION_NONE)
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    /// <summary>
    /// Select All and the find dialog below use the same rule: the widget is enabled exactly when
    /// the current frame has an open document.
    /// </summary>
    internal class SelectAllUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            if (xFrame.DocumentProxy.IsOpened())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class FindDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            if (xFrame.DocumentProxy.IsOpened())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }


    /// <summary>
    /// Enabled only when a document is open, the licence is valid and GetUserAccessPermission(2) is
    /// granted. If any one of the three fails, the widget is disabled.
    /// </summary>
    internal class SaveImageAsDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            if (xFrame.DocumentProxy.IsOpened() && HpdfApp.Instance.CoreApp.IsLicenseValid() && xFrame.DocumentProxy.GetUserAccessPermission(2))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    /// <summary>
    /// Base for the PDF-to-office conversion commands. Visibility follows the profile's
    /// NeedPdfToOffice flag, and enablement depends only on the licence, not on an open document.
    /// The empty subclasses below inherit both rules unchanged.
    /// </summary>
    internal class PdfToFileDlgUpdater : HpdfUpdater
    {
        /// <summary>
        /// Reads HpdfApp.Instance.Current on every access, so each use sees the frame that is
        /// current at that moment, which may be null.
        /// </summary>
        protected HpdfFrame AppFrame
        {
            get { return HpdfApp.Instance.Current; }
        }

        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedPdfToOffice())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class PdfToHwpDlgUpdater : PdfToFileDlgUpdater
    {
    }

    internal class PdfToDocxDlgUpdater : PdfToFileDlgUpdater
    {
    }

    internal class PdfToPptxDlgUpdater : PdfToFileDlgUpdater
    {
    }

    internal class PdfToXlsxDlgUpdater : PdfToFileDlgUpdater
    {
    }

    internal class PdfToImageDlgUpdater : PdfToFileDlgUpdater
    {
    }

    /// <summary>
    /// The current-page and selected-page conversions add a document edit-authority check to the
    /// licence check. The three empty subclasses below inherit this stricter rule together with the
    /// base visibility rule.
    /// </summary>
    internal class PdfCurPageToFileDlgUpdater : PdfToFileDlgUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // HasEditAuth is called only when the licence is valid, because && stops at the first
            // false operand.
            if (HpdfApp.Instance.CoreApp.IsLicenseValid() && HasEditAuth())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }

        /// <summary>
        /// 문서에 편집 권한이 있는가에 대한 체크
        /// </summary>
        /// <returns></returns>
        private bool HasEditAuth()
        {
            // A missing frame or a closed document counts as no authority. Unlike the early
            // returns elsewhere in this file, the widget is then disabled rather than left
            // unchanged.
            if (AppFrame == null || !AppFrame.DocumentProxy.IsOpened())
            {
                return false;
            }

            uint n_DrmAth = HpdfApp.Instance.Current.DocumentProxy.GetDrmAuthority();
            // Only the bit with value 2 of the DRM authority mask is tested, and other bits are
            // ignored. For example, a mask of 3 gives 3 & 2 = 2 and passes, while a mask of 1
            // gives 0 and fails.
            if ((n_DrmAth & 2u) == 0)
            {
                return false;
            }
            return true;
        }
    }

    internal class PdfCurPageToImageDlgUpdater : PdfCurPageToFileDlgUpdater
    {
    }

    internal class PdfSelPageToFileDlgUpdater : PdfCurPageToFileDlgUpdater
    {
    }

    internal class PdfSelPageToImageDlgUpdater : PdfCurPageToFileDlgUpdater
    {
    }

    internal class ExtractPagesDlgUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            // Requires a valid licence, an open document and owner permission. HasOwnerPermission
            // is queried only after IsOpened has returned true.
            if (HpdfApp.Instance.CoreApp.IsLicenseValid() && xFrame.DocumentProxy.IsOpened() && xFrame.DocumentProxy.HasOwnerPermission())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    /// <summary>
    /// Shown only when the profile needs the dictionary. Once a frame exists, enablement depends on
    /// the licence alone, not on whether a document is open.
    /// </summary>
    internal class DictionaryExecuteDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedDictionary())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            if (HpdfApp.Instance.CoreApp.IsLicenseValid())
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class SmartDictionarySetupDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedDictionary())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            // The setup command is stricter than the execute command above: besides the licence,
            // it needs an open document and GetUserAccessPermission(2).
            if (HpdfApp.Instance.CoreApp.IsLicenseValid() && xFrame.DocumentProxy.IsOpened() && xFrame.DocumentProxy.GetUserAccessPermission(2))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }
        }
    }

    internal class SmartDictionarySearchesForSelectTextUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedDictionary())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            // A hidden widget returns before any frame or service query. A collapsed button
            // therefore keeps the enabled and checked state it had when it was last visible.
            if (widget.Visibility != Visibility.Visible)
            {
                return;
            }
            
            HpdfFrame xFrame = HpdfApp.Instance.Current;
            if (xFrame == null)
            {
                return;
            }

            // Only a Button has IsChecked, so any other widget type is left untouched.
            Button button = widget as Button;
            if (button == null)
            {
                return;
            }
            
            if (HpdfApp.Instance.CoreApp.IsLicenseValid() && xFrame.DocumentProxy.IsOpened() && xFrame.DocumentProxy.GetUserAccessPermission(2))
            {
                button.IsEnabled = true;
                // The checked state mirrors the dictionary service's search-on-select-text setting
                // on every update. When the command is unavailable, the button is shown unchecked
                // whatever that setting is.
                button.IsChecked = HpdfApp.Instance.CoreApp.GetDictionaryServiceManager().GetSmartDictionarySearchesForSelectText();
            }
            else
            {
                button.IsEnabled = false;
                button.IsChecked = false;
            }
        }
    }

    /// <summary>
    /// The two separator updaters only need visibility, so they override OnVisible and keep the
    /// inherited OnUpdate behaviour.
    /// </summary>
    internal class DictionarySeparatorUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedDictionary())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }
    }

    internal class DictionarySearcherSeparatorUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (!HpdfApp.ProductProfile.NeedDictionary())
            {
                widget.Visibility = Visibility.Collapsed;
            }
            else
            {
                widget.Visibility = Visibility.Visible;
            }
        }
    }
}
