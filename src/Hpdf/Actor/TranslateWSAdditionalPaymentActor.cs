/*
 * Two translation panel commands. The payment actor opens the user payment page when the session
 * is valid. With an expired session it warns, logs out through the protocol module and the session
 * proxy, and refreshes the frame. When no one is logged in it runs the TranslateLogIn command and
 * refreshes the remaining paid amount. The history actor asks the translate manager to step back
 * and sets the sender button's enabled state from the result.
 */
namespace Hpdf.Actor
{
	using Talretec.Controls;
	using Talretec.Controls.Actors;
	using Talretec.Controls.Widgets;
	using Talretec.Controls.Views;
	using Talretec.Office.Dlg;

	class TranslateWSAdditionalPaymentActor : HpdfActor
	{
		protected override bool OnExecute(TalretecParameterSetModule.TalretecParameterSet set)
		{
			TalretecOfficeModule.TalretecTranslatorSessionUIProxy translateUI = new TalretecOfficeModule.TalretecTranslatorSessionUIProxy();
            
			if(translateUI != null)
			{
				if (translateUI.IsLogined())
				{
					if (translateUI.CheckValidSession() == true)
					{
						TranslateUtil.ShellExecute(translateUI.GetUserPaymentUrl());
					}
					else
					{
						HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_TRANS_STATUS_INVALID_USER_TOKEN", false));

						TalretecOfficeModule.NetfficeUtilProxy utilNetffice = new TalretecOfficeModule.NetfficeUtilProxy();
						// If the protocol module cannot start, the method returns false before
						// logging out, so the session stays as it was and the final UI update is
						// skipped.
						if (false == utilNetffice.InitProtocolModule())
						{
							return false;
						}

						//로그아웃 
						utilNetffice.NetfficeLogout();

						translateUI.Logout();

						HpdfApp.Instance.Current.Update(-1);						
					}
				}
				else
				{
					Command command = HpdfApp.CommandManager.GetCommand("TranslateLogIn");
					HpdfApp.ActorManager.Run(command, null);
					HpdfFrame frame = HpdfApp.Instance.Current;
					if (frame != null && frame.FrameProxy.GetTranslateManager() != null)
					{
						frame.FrameProxy.GetTranslateManager().RefreshPaidRemainAmount();
					}
				}
			}

			HpdfApp.Framework.Update(Talretec.Controls.UpdateFlag.UT_ENABLE_ALL);

			return true;
		}
	}

	class TranslateWSPreviousHistoryActor : HpdfFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HpdfFrame frame = HpdfApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}

			if (frame.FrameProxy.GetTranslateManager() == null)
			{
				return false;
			}

			Talretec.Controls.Widgets.Button button = args.Sender as Talretec.Controls.Widgets.Button;
			if (button != null)
			{
				// The button stays enabled only while this call returns true; a sender that is not
				// a Button skips the call entirely yet the method still returns true.
				if (frame.FrameProxy.GetTranslateManager().OnTranslatePreviousHistory())
				{
					button.IsEnabled = true;
				}
				else
				{
					button.IsEnabled = false;
				}
			}

			return true;
		}
	};

}
