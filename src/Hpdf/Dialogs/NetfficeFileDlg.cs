/*
 * Picks a starting file-type combo index from the dialog type and applies it at init. Word gets
 * index 1 and every other type gets 0.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hpdf.Dialogs
{
    public class NetfficeFileDlg : CommonNetfficeFileDlg
    {
        public NetfficeFileDlg(Engine engine, NetfficeDlgType type)
            : base(engine, type)
        {
            if (type == NetfficeDlgType.Word)
            {
                defaultFileTypeIndex = 1;
            }
            else
            {
                defaultFileTypeIndex = 0;
            }
        }

        public override void OnInit()
        {
            base.OnInit();

            // This runs after base.OnInit, so the base setup is done before the selection is set.
            SetFileTypeComboSelectedIndex(defaultFileTypeIndex);
        }
    }
}
