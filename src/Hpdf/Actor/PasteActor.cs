/*
 * Declares a paste actor with an empty body, so whatever it does when the framework runs it comes
 * from HpdfActor.
 */
using Talretec.Controls;
using Hpdf.Define;
using Talretec.Controls.ViewStyle;
using Microsoft.Win32;
using Hpdf.ProcessManager;
using Talretec.Controls.Setting;
using Hpdf.Util;
using Talretec.Controls.LogCollector;
using Talretec.Controls.Framework.BufferLib;
using Talretec.Controls.Framework.JobLib;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hpdf.Actor
{
    class PasteActor : HpdfActor
    {
    }
}
