/*
 * Declares a cut actor with an empty body, so whatever it does when the framework runs it comes
 * from HpdfActor.
 */
using Talretec.Controls;
using Hpdf.Define;
using Talretec.Controls.ViewStyle;
using Microsoft.Win32;
using Hpdf.ProcessManager;
using Talretec.Controls.Setting;
using Hpdf.Util;
using Talretec.Controls.Framework.JobLib;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.LogCollector;
using Vml.Office.Drawing;
using TalretecWrap;

namespace Hpdf.Actor
{
	class CutActor : HpdfActor
	{
	}
}
