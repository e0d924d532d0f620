/*
 * Sets each widget's enabled state from the current frame, and for the view layout button also its
 * icon. The four conversion updaters share one rule: the widget is enabled only when the frame's
 * document is open and the core app reports a valid license. When there is no current frame, every
 * updater here returns without touching the widget, so it keeps the state it had before.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

namespace Hpdf.Updater
{
	internal class ConvertCurrentPageToOfficeUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			// A missing frame leaves the widget as it was instead of disabling it.
			if (frame == null)
			{
				return;
			}

			// Both conditions must hold, so an open document with an invalid license still
			// disables the widget.
			if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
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
	/// Uses the same check as ConvertCurrentPageToOfficeUpdater.
	/// </summary>
	internal class ConvertCurrentPageToImageUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class ConvertSelectedToOfficeUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}

	internal class ConvertSelectedToImageUpdater : HpdfUpdater
	{
		protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			if (frame.DocumentProxy.IsOpened() == true && HpdfApp.Instance.CoreApp.IsLicenseValid() == true)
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
	/// Implements IUpdater directly instead of deriving from HpdfUpdater, and checks no license: an
	/// open document alone enables the widget.
	/// </summary>
	internal class ViewLayoutComboBoxUpdater : Talretec.Controls.IUpdater
	{
		public void Update(Talretec.Controls.Widgets.Widget widget, int flag)
		{
			// Any widget that is not a Button is ignored, because the icon is set through
			// Button.Image.
			Button comboBox = widget as Button;

			if (comboBox == null)
			{
				return;
			}

			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			if (frame.DocumentProxy.IsOpened() == true)
			{
				widget.IsEnabled = true;
				// The raw layout value is cast to Define.ViewLayoutType, and a value that matches
				// none of the four cases leaves the current icon in place.
				switch ((Define.ViewLayoutType)frame.MarkerProxy.GetViewLayout())
				{
					case Define.ViewLayoutType.TwoPageScrolling:
						comboBox.Image = HpdfApp.ImageManager.GetImage("lg_viewlayouttwopagescrolling.png", ImageCategory.UI);
						break;
					case Define.ViewLayoutType.OnePageView:
						comboBox.Image = HpdfApp.ImageManager.GetImage("lg_viewlayoutonepageview.png", ImageCategory.UI);
						break;
					case Define.ViewLayoutType.TwoPageView:
						comboBox.Image = HpdfApp.ImageManager.GetImage("lg_viewlayouttwopageview.png", ImageCategory.UI);
						break;
					case Define.ViewLayoutType.OnePageScrolling:
						comboBox.Image = HpdfApp.ImageManager.GetImage("lg_viewlayoutonepagescrolling.png", ImageCategory.UI);
						break;
					default:
						break;
				}
			}
			else
			{
				// With no open document the button is disabled and shows the one-page-scrolling
				// icon.
				widget.IsEnabled = false;
				comboBox.Image = HpdfApp.ImageManager.GetImage("lg_viewlayoutonepagescrolling.png", ImageCategory.UI);
			}
		}
	}
}
