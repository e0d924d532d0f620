/*
 * Declares four tool actors; none of them adds anything to HpdfActor.
 */
namespace Hpdf.Actor
{
	class SelectToolActor : HpdfActor
	{
	}

	class HandToolActor : HpdfActor
	{
	}

	class SnapShotToolActor : HpdfActor
	{
	}

	class ExportSelectedAreaToolActor : HpdfActor
	{
	}
}
