/*
 * Declares no members, so all update behaviour comes from HpdfUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using HpdfAppModule;
using Talretec.Controls.Core;

namespace Hpdf.Updater
{
    class ShowCurrentPageUpdater : HpdfUpdater
    {
    }
}
