/*
 * Decides the visibility and enabled state of save-image and PDF conversion widgets.
 * SaveImageAsUpdater depends on the current frame, an open document, the license and a user access
 * permission. The other updaters ignore the frame and document and check only the license.
 * PdfToHwpUpdater also shows or hides its widget by whether two executables exist in the
 * application base directory.
 */
using Talretec.Controls;

namespace Hpdf.Updater
{
	internal class SaveImageAsUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			// Without a current frame the widget keeps its previous state.
			if (frame == null)
			{
				return;
			}

			// The widget is enabled only when all three hold: the document is open, the license is
			// valid and GetUserAccessPermission(2) returns true.
			if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true
				  && frame.DocumentProxy.GetUserAccessPermission(2))
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class PdfToHwpUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			// BaseDirectory is joined directly with each file name, so both executables must sit
			// in that folder; if either is missing, the widget is hidden.
			if (System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "HpdfHwpConverter.exe") == false ||
				 System.IO.File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "Hwp.exe") == false)
			{
				widget.Visibility = Talretec.Controls.AttrType.Visibility.Hidden;
			}
			else
			{
				widget.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
			}

			// The enabled state is set separately from visibility, so a hidden widget is still
			// enabled when the license is valid.
			if (HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class PdfToDocxUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			// Depends only on the license; no document needs to be open.
			if (HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class PdfToPptxUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			if (HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class PdfToXlsxUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			if (HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class PdfToImageUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			if (HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}
}
