/*
 * Declares three actor types whose behaviour comes entirely from HpdfActor.
 */
namespace Hpdf.Actor
{
	class DictionaryExecuteDlgActor : HpdfActor
	{
	}

	class SmartDictionarySetupDlgActor : HpdfActor
	{
	}

	class SmartDictionarySearchesForSelectTextActor : HpdfActor
	{
	}
}
