/*
 * Declares three actor types that add nothing to their base classes.
 */
namespace Hpdf.Actor
{
	class MergePdfDlgActor : HpdfDlgActor
	{
	}

	class MergePdfActor : HpdfActor
	{
	}

	class MergePdfDlgAddFileActor : HpdfActor
	{
	}
}
