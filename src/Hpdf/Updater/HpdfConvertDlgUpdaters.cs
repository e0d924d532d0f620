/*
 * Updaters that set the visibility, enabled state or caption of conversion-related and
 * online-service menu widgets. The four conversion updaters share one pair of rules. They are
 * shown only when the product profile needs PDF-to-office, and enabled only while the current
 * frame has an open document and the license is valid. PdfToXSeparatorUpdater applies just the
 * visibility rule. LoadNetfficeDlgMenuUpdater and HomepageUpdater decide visibility from framework
 * options through IsVisible, which their OnVisible calls.
 */
using System.Text;


using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hpdf.Dialogs;
using Hpdf.Util;

using TalretecOfficeModule;

using Talretec.Controls.Views; // Manager Class
using Talretec.Controls.Native; // NativeImpl Implementation Class.
using Talretec.Controls.Manager; // Impl Managers. TextStringManager, Keyboard Manager

namespace Hpdf.Updater
{
    class LoadNetfficeDlgMenuUpdater : HpdfUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Hidden when online service is disabled, or when TFOffice and LightSize are both set;
        /// TFOffice on its own keeps the widget visible.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            // Option에 따라 보일 기능.
            if (widget.Engine.Framework.IsOption("DisableOnlineService") == true ||
                (widget.Engine.Framework.IsOption("TFOffice") == true && widget.Engine.Framework.IsOption("LightSize") == true) )
                return false;

            return true;
        }

        protected override void OnVisible(Widget widget) 
        {
            if (this.IsVisible(widget) == false)
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }

        /// <summary>
        /// Only Button widgets are handled; any other widget is left unchanged. A new
        /// NetfficeUtilProxy is created on each update, and IsCustomNetffice picks between the two
        /// caption strings.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button menuItemWidget = widget as Button;

            if (menuItemWidget == null)
                return;

            NetfficeUtilProxy netUtil = new NetfficeUtilProxy();

            if (netUtil.IsCustomNetffice() == true)
                menuItemWidget.Caption = HpdfApp.ControlEngine.StringManager.GetString("IDS_NETFFICE_EDU");
            else
                menuItemWidget.Caption = HpdfApp.ControlEngine.StringManager.GetString("IDS_NetfficeDlg");
        }
    }

    /// <summary>
    /// Upadter control for loading application about HPDF PDF to file conversion.
    /// </summary>
    class ConvertCurrentPageToOfficeDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (HpdfApp.ProductProfile.NeedPdfToOffice() == false)
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }

        /// <summary>
        /// With no current frame, the enabled state is left as it was. Otherwise the widget needs
        /// both an open document and a valid license to be enabled.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }

    class ConvertCurrentPageToImageDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (HpdfApp.ProductProfile.NeedPdfToOffice() == false)
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }

        /// <summary>
        /// Same rule as ConvertCurrentPageToOfficeDlgUpdater.OnUpdate: enabled only with an open
        /// document and a valid license, and untouched when there is no frame.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }

    class ConvertSelectedToOfficeDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (HpdfApp.ProductProfile.NeedPdfToOffice() == false)
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }

        /// <summary>
        /// Same open-document and license check as the other conversion updaters.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }

    class ConvertSelectedToImageDlgUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (HpdfApp.ProductProfile.NeedPdfToOffice() == false)
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }

        /// <summary>
        /// Same open-document and license check as the other conversion updaters.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }

    /// <summary>
    /// Applies the shared visibility rule and has no update step.
    /// </summary>
    class PdfToXSeparatorUpdater : HpdfUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (HpdfApp.ProductProfile.NeedPdfToOffice() == false)
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            else
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
        }
    }

    class HomepageUpdater : HpdfUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            // Option에 따라 보일 기능.
            if (widget.Engine.Framework.IsOption("DisableOnlineService") == true)
                return false;

            return true;
        }

        /// <summary>
        /// Looks up the separator among the parent's direct children by ID, and it follows this
        /// widget's visibility. If the separator is missing, only the widget itself changes.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            // Help - Separator.
            IView separatorView = widget.Parent.Find("IDC_HelpSeparator", false);

            if (this.IsVisible(widget) == false)
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Hide;

                if (separatorView != null)
                    separatorView.Visibility = Talretec.Controls.AttrType.Visibility.Hide;
            }
            else
            {
                widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;

                if (separatorView != null)
                    separatorView.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
            }
        }
    }
}
