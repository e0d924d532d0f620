/*
 * Contract for a dialog showing progress as a value against a maximum.
 */
namespace Hpdf.Dialogs
{
    public interface IHpdfProgressDialog
    {
        void SetProgressValue(int value);
        void SetProgressMaxValue(int value);
    }
}
