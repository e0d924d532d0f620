/*
 * Declares the highlight actor as a color-button actor. Its only customization is the string
 * resource key it passes to the base constructor.
 */
using Talretec.Controls;
using Hpdf.Define;
using Talretec.Controls.ViewStyle;
using Microsoft.Win32;
using TalretecModule;
using TalretecUIModule;
using Hpdf.ProcessManager;
using Talretec.Controls.Setting;
using Talretec.Office.Dlg;
using Hpdf.Util;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Hpdf.Actor
{
	class CreateAnnotHighlightActor : HpdfColorButtonActor
	{
		public CreateAnnotHighlightActor() : base("IDS_VBEDITOR_HIGHLIGHT_TEXT")
	   { }
	}
}
