/*
 * Binds test handlers by control ID and event name through the frame manager; each handler shows a
 * message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hpdf
{
    internal class HpdfEventHandlers
    {
        /// <summary>
        /// Each registration is keyed by a control ID and an event name.
        /// </summary>
        public static void RegisterHandlers()
        {
            //Event handler 등록
            HpdfApp.FrameManager.RegisterEventHandler("IDC_SpinComboTest", "GotFocused", spinCombo_GotFocused);
            // Bound to the GotFocused event of IDC_SpinTest, not to a button click.
            HpdfApp.FrameManager.RegisterEventHandler("IDC_SpinTest", "GotFocused", spin_ButtonClick);
            HpdfApp.FrameManager.RegisterEventHandler("IDC_New", "PopupOpened", new_PopupOpened);
            HpdfApp.FrameManager.RegisterEventHandler("IDC_EditTest", "TextChanged", edit_TextChanged);
        }

        private static void spinCombo_GotFocused(object sender, EventArgs eventArgs)
        {
            MessageBox.Show("spinCombo_GotFocused");
        }

        private static void spin_ButtonClick(object sender, EventArgs eventArgs)
        {
            MessageBox.Show("spin_ButtonClick");
        }

        private static void new_PopupOpened(object sender, EventArgs eventArgs)
        {
            MessageBox.Show("new_PopupOpened");
        }

        private static void edit_TextChanged(object sender, EventArgs eventArgs)
        {
            // The caller is cast to Edit, and its current text is shown.
            Edit caller = sender as Edit;
            MessageBox.Show(caller.Text);
        }
    }
}
