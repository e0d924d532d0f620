/*
 * Declares an underline actor whose behavior comes entirely from HpdfActor.
 */
using Talretec.Controls;
using Talretec.Controls.ViewStyle;

namespace Hpdf.Actor
{
	class CreateAnnotUnderlineActor : HpdfActor
	{
	}
}
