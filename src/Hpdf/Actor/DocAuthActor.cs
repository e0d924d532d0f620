/*
 * Declares four bodiless actor types; one extends HpdfActor, three extend HpdfDlgActor.
 */
namespace Hpdf.Actor
{
	class DocAuthBlockchainActor : HpdfActor
	{
	}

	class DocAuthRegisterDlgActor : HpdfDlgActor
	{
	}

	class DocAuthUpdateDlgActor : HpdfDlgActor
	{
	}

	class DocAuthHistoryDlgActor : HpdfDlgActor
	{
	}
}
