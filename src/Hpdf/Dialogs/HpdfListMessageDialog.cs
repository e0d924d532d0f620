/*
 * Shows a message box with an optional caption, a message and a list of Data items, using the
 * layout in hpdf_list_message_dlg.xml. Callers fill Title, Message and DataList before the dialog
 * initializes, because OnInitDialog reads them once to fill the controls. The list is hidden when
 * there are no items. The dialog owns the items: Dispose disposes each one and empties the list.
 * Pressing OK closes the dialog.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Attrs;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hpdf.Dialogs
{
    public class HpdfListMessageDialog : Dialog
    {
        #region Fields

        public string Title;
        public string Message;
        /// <summary>
        /// Created in the constructor, so it starts empty rather than null; its items are disposed
        /// together with this dialog.
        /// </summary>
        public List<Data> DataList;

        private Label IconImage;
        private Label MessageLabel;
        private List MessageList;
        private DialogButton OkButton;

        private bool disposed;

        #endregion


        #region Properties

        private HpdfFrame Frame { get { return HpdfApp.Instance.Current; } }
	
        #endregion

        
        #region Constructors & Destructure

        public HpdfListMessageDialog(Engine engine) : base(engine, "hpdf_list_message_dlg.xml")
		{
			DataList = new List<Data>();
		}

		protected override void Dispose(bool disposing)
		{
			// Repeated Dispose calls return early, so items and base resources are released only
			// once.
			if (disposed)
			{
				return;
			}

			if (disposing)
            {
                // After disposal the caller must not use the Data objects it added, because they
                // have been disposed here.
                foreach (var data in DataList)
                {
                    data.Dispose();
                }
                DataList.Clear();

				UnregisterEvent();
			}

			base.Dispose(disposing);

			this.disposed = true;
		}
		#endregion
		

		#region Methods

        private void UnregisterEvent()
		{
		}

		protected override void OnInitDialog()
		{
			base.OnInitDialog();

            IconImage = this.Find("IDC_IconImage", true) as Label;
			if (null != IconImage && !string.IsNullOrEmpty(Title))
			{
			  this.Caption = Title;
            }

            MessageLabel = this.Find("IDC_Message", true) as Label;
			if (null != MessageLabel && !string.IsNullOrEmpty(Message))
			{
                MessageLabel.Caption = Message;
            }

           MessageList = this.Find("IDC_MessageList", true) as List;
			if (null != MessageList)
			{
                // Caps the list height so that a long list does not stretch the dialog.
                MessageList.MaxHeight = 120;

                // Example: with zero items the list is collapsed so that no empty box takes up
                // space; with three items it is shown and filled in order.
                if (DataList.Count > 0)
                {
                    MessageList.Visibility = Talretec.Controls.AttrType.Visibility.Visible;
                    foreach (var data in DataList)
                    {
                        MessageList.AddItem(data);
                    }
                }
                else
                {
                    MessageList.Visibility = Talretec.Controls.AttrType.Visibility.Collapsed;
                }
			}

			OkButton = this.Find("IDC_Ok", true) as DialogButton;
			if (null != OkButton)
			{
				// The handler closes the dialog directly.
				OkButton.Commanding += OkButton_Commanding;
				OkButton.Focus();
			}
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();

			if (null != OkButton)
			{
				// Focus is requested again after loading, in addition to the request made during
				// init.
				OkButton.Focus();
			}
		}

        private void OkButton_Commanding(object sender, EventArgs e)
        {
            this.Close();
        }
		#endregion

    }
}
