/*
 * Declares an updater whose behavior comes entirely from HpdfUpdater.
 */
using Vml.Office.Drawing;
using Talretec.Controls.Widgets;

namespace Hpdf.Updater
{
	class RotateRightSelUpdater : HpdfUpdater
	{
	}
}
