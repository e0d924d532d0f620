/*
 * Declares an updater whose behavior comes entirely from HpdfUpdater.
 */
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
	class RotateSelPagesDlgUpdater : HpdfUpdater
	{
	}
}
