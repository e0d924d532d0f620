/*
 * Controls the enabled state, visibility, captions and contents of the online translation controls
 * in the workspace. Most classes override OnIsEnabled, OnUpdate or OnVisible of HpdfUpdater. Most
 * enable checks first call the base check and then require a current frame from HpdfApp.Instance,
 * sometimes along with further proxies, returning false at the first one that is missing. On each
 * call the code reads state from the frame's translate manager proxy. The translate state picks
 * the start button's caption and image, the remaining-count label's text and the reset button's
 * enabled state. The translation list and progress value rebuild the result area found under
 * IDC_ResultLinear.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Hpdf.Controls;
using HpdfAppModule;
using TalretecOfficeModule;
using Visibility = Talretec.Controls.AttrType.Visibility;

namespace Hpdf.Updater
{
    /// <summary>
    /// Base for the online translation updaters: when the framework option "DisableOnlineService"
    /// is set, every subclass that chains to this check reports disabled.
    /// </summary>
    class TranslateOnlineUpdater : HpdfUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (HpdfApp.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Adds nothing, so only the base check and the online-service option decide whether it is
    /// enabled.
    /// </summary>
    class TranslateButtonUpdater : TranslateOnlineUpdater
    {
    }

    /// <summary>
    /// Besides the online-service option, it needs a current frame that has a marker proxy.
    /// </summary>
    class TranslateTextUpdater : TranslateOnlineUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            HpdfMarkerProxy markerProxy = frame.MarkerProxy;
            if (markerProxy == null)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Has the same requirements as the text updater, plus a UI helper from the frame.
    /// </summary>
    class TranslateSlideUpdater : TranslateOnlineUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            HpdfMarkerProxy markerProxy = frame.MarkerProxy;
            if (markerProxy == null)
                return false;

            HpdfUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Like the button updater, it relies only on the inherited online-service check.
    /// </summary>
    class SelectTranslationLanguageUpdater : TranslateOnlineUpdater
    {
        
    }

    /// <summary>
    /// Keeps the document-language combo enabled only while it holds items.
    /// </summary>
    class TranslateWSDocLangChangeUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
                return;

            // Re-enabled first on every update, so a combo that was empty and later gains items
            // becomes enabled again.
            combo.IsEnabled = true;
            if (combo.ItemsCount == 0)
            {
                combo.IsEnabled = false;
            }
        }
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            return true;
        }

    }

    /// <summary>
    /// Uses the same rule as the document-language combo, applied to the target-language combo.
    /// </summary>
    class TranslateWSTranslateLangChangeUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo combo = widget as Combo;
            if (combo == null)
                return;

            combo.IsEnabled = true;
            if (combo.ItemsCount == 0)
            {
                combo.IsEnabled = false;
            }
        }
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Enabled only for an opened document whose current selection is text, and only outside the
    /// two translate states checked below.
    /// </summary>
    class TranslateWSStartUpdater : HpdfUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;
            if (!frame.DocumentProxy.IsOpened())
                return false;
            if (frame.MarkerProxy.GetCurrentSelectedSectionType() != HpdfSelectedSectionType.Text)
                return false;
            var translateState = frame.FrameProxy.GetTranslateManager().GetTranslateState();
            // The proxy returns the state as an int, so each enum value is cast before comparison.
            if (translateState == (int)TranslateState.WSTranslateStart || translateState == (int)TranslateState.NotTranslationStart)
                return false;

            return true;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Button))
                return;

            Button button = widget as Button;
            if (button == null)
                return;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            // While a translation is in progress the button shows the cancel caption and the stop
            // image; in every other state it shows the translate caption and image.
            if (frame.FrameProxy.GetTranslateManager().GetTranslateState() == (int)TranslateState.TranslateInProgress)
            {
                button.Caption = HpdfApp.StringManager.GetString("IDS_CancelTranslate");
                button.Image = HpdfApp.ImageManager.GetImage("ws_translate_stop.png", ImageCategory.Image);
            }
            else
            {
                button.Caption = HpdfApp.StringManager.GetString("IDS_TranslateCaption");
                button.Image = HpdfApp.ImageManager.GetImage("ws_translate_translation.png", ImageCategory.Image);
            }
        }
    }

    /// <summary>
    /// Writes the translation amount into a label: only the total before a translation runs or once
    /// nothing is left, and remaining with total while a translation is partway through.
    /// </summary>
    class TranslateWSRemainUpdater : HpdfUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label == null)
                return;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            int transState = frame.FrameProxy.GetTranslateManager().GetTranslateState();
            int total = frame.FrameProxy.GetTranslateManager().GetTranslateTotalAmount();
            int remain = frame.FrameProxy.GetTranslateManager().GetTranslateRemainAmount();
            // In the two not-yet-running states only the total is shown. With the "TFOffice"
            // option a different format string is used.
            if (transState == (int)TranslateState.NotTranslationStart || transState == (int)TranslateState.WSTranslateStart)
            {
                string strTotal = HpdfApp.StringManager.GetFormatString("IDS_TranslateTotalRemainFormat", ContainerType.HomeTab);
                if (HpdfApp.ControlEngine.Framework.IsOption("TFOffice"))
                {
                    strTotal = HpdfApp.StringManager.GetFormatString("IDS_TranslateTotalRemainTFOffice", ContainerType.HomeTab);
                }

                // A null format falls back to the bare number; for example, a total of 120 gives
                // "120".
                if (strTotal != null)
                {
                    label.Caption = string.Format(strTotal, total);
					return;
                }
                label.Caption = total.ToString();
                return;
            }

            // Partway through a translation; for example, remain 40 and total 120 with no format
            // string give "40/120".
            if (remain < total)
            {
                string strRemain = HpdfApp.StringManager.GetFormatString("IDS_TraslateRemainFormat", ContainerType.HomeTab);
               
                if (strRemain != null)
                {
                    label.Caption = string.Format(strRemain, remain, total);
					return;
                }
                label.Caption = string.Format("{0}/{1}", remain, total);
                return;
            }

            // When remain is not below total, the label gets the same total-only text as the
            // not-started branch.
            string strTotalLable = HpdfApp.StringManager.GetFormatString("IDS_TranslateTotalRemainFormat", ContainerType.HomeTab);
            if (HpdfApp.ControlEngine.Framework.IsOption("TFOffice"))
            {
                strTotalLable = HpdfApp.StringManager.GetFormatString("IDS_TranslateTotalRemainTFOffice", ContainerType.HomeTab);
            }

            if (strTotalLable != null)
            {
                label.Caption = string.Format(strTotalLable, total);
				return;
            }
            label.Caption = total.ToString();
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Rebuilds the translation result area, progress bar and reset button. The nested updaters use
    /// its FindControl helper for their own enable checks.
    /// </summary>
    class TranslateWSResultUpdater : HpdfUpdater
    {
        /// <summary>
        /// Value assigned to the Width and Height of the result edit that UpdateResult creates.
        /// </summary>
        private const double AutoSizeLength = -2;

        // Find a control.
        private static Widget FindControl(string id, bool descendant)
        {
            // Searches the current frame's workspace manager, passing descendant through; a result
            // that is not a Widget comes back as null.
            return HpdfApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id, descendant) as Widget; ;
        }

        /// <summary>
        /// Does not call the base check; a current frame is the only requirement.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return false;

            return true;
        }

        /// <summary>
        /// Enabled only when the result container has at least one child and the frame's translate
        /// manager is available.
        /// </summary>
        class TranslateInsertAllUpdater : HpdfUpdater
        {
            protected override bool OnIsEnabled()
            {
                if (!base.OnIsEnabled())
                    return false;

                Linear linear = FindControl("IDC_ResultLinear", true) as Linear;
                if (linear == null)
                    return false;

                if (linear.Children.Count <= 0)
                    return false;

                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                HpdfTranslateManagerProxy tranMng = frame.FrameProxy.GetTranslateManager();
                if (tranMng == null)
                    return false;

                return true;
            }
            /// <summary>
            /// Applied after the base behaviour, so the Visibility set here replaces whatever the
            /// base set.
            /// </summary>
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                widget.Visibility = Visibility.Enabled;
            }
        }

        /// <summary>
        /// Skips the base check and needs only a frame and a translate manager.
        /// </summary>
        class TranslateInsertUpdater : HpdfUpdater
        {
            protected override bool OnIsEnabled()
            {
                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                HpdfTranslateManagerProxy tranMng = frame.FrameProxy.GetTranslateManager();
                if (tranMng == null)
                    return false;

                return true;
            }
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                widget.Visibility = Visibility.Enabled;
            }
        }

        /// <summary>
        /// Inherits the enable rules of TranslateInsertAllUpdater, so it also needs a non-empty
        /// result container.
        /// </summary>
        class TranslateWSAllApplyOverwriteUpdater : TranslateInsertAllUpdater
        {
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                widget.Visibility = Visibility.Enabled;
            }

        }
        /// <summary>
        /// Inherits the enable rules of TranslateInsertUpdater: a frame and a translate manager.
        /// </summary>
        class TranslateWSOverwriteUpdater : TranslateInsertUpdater
        {
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                widget.Visibility = Visibility.Enabled;
            }
        }

        /// <summary>
        /// Enabled only when the result container has children. OnUpdate then also sets the
        /// button's own IsEnabled from the translate state.
        /// </summary>
        class TranslateWSResetUpdater : HpdfUpdater
        {
            protected override bool OnIsEnabled()
            {
                if (!base.OnIsEnabled())
                    return false;

                Linear linear = FindControl("IDC_ResultLinear", true) as Linear;
                if (linear == null)
                    return false;

                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                if (linear.Children.Count == 0)
                    return false;

                return true;
            }

            protected override void OnUpdate(Widget widget, int flag)
            {
                if (!(widget is Button))
                    return;

                Button button = widget as Button;
                if (button == null)
                    return;

                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return;

                Button btn = widget as Button;
                if (btn == null)
                    return;

                // Depends on the numeric order of TranslateState: any state whose value is below
                // TranslateInProgress disables the button.
                if (frame.FrameProxy.GetTranslateManager().GetTranslateState() < (int)TranslateState.TranslateInProgress)
                {
                    btn.IsEnabled = false;
                }
                else
                {
                    btn.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Sets Visibility from the "TFOffice" framework option: Enabled when the option is set,
        /// Normal otherwise.
        /// </summary>
        class TranslateWSHelpUpdater : HpdfUpdater
        {
            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    widget.Visibility = Visibility.Enabled;
                }
                else
                {
                    widget.Visibility = Visibility.Normal;
                }
            }

            protected override bool OnIsEnabled()
            {
                if (!base.OnIsEnabled())
                    return false;

                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Switches the account button between a plain login command and a drop-down menu for a
        /// logged-in user.
        /// </summary>
        class TranslateUserAccountUpdater : HpdfUpdater
        {
            /// <summary>
            /// Holds the button's original command, captured on the first update. The menu mode
            /// sets CommandRef to null, so the saved value is what brings the login command back.
            /// </summary>
            private Command commandRef = null;
            protected override bool OnIsEnabled()
            {
                if (!base.OnIsEnabled())
                    return false;

                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                return true;

            }

            protected override void OnVisible(Widget widget)
            {
                base.OnVisible(widget);
                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return;
                
                //check payment flag
                widget.Visibility = (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)TranslateCommandId.TranslateLogIn) == true && !widget.Engine.Framework.IsOption("TFOffice")) ? Visibility.Normal : Visibility.Enabled;
            }

            protected override void OnUpdate(Widget widget, int flag)
            {
                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    return;
                }
                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return;

                HpdfTranslateManagerProxy translateManagerProxy = frame.FrameProxy.GetTranslateManager();
                if (  null == translateManagerProxy)
                    return;

                // A new session proxy is created on every update; the null check after it can
                // never fail for a value returned by new.
                TalretecTranslatorSessionUIProxy sessionUIProxy = new TalretecTranslatorSessionUIProxy();
                if (null == sessionUIProxy)
                    return;

                Button button = widget as Button;
                if (button != null)
                {
                    string userCaption = String.Empty;
                    if (commandRef == null)
                    {
                        commandRef = button.CommandRef;
                    }


                    // Three cases: logged in with a valid session gives the menu with the user id
                    // as tooltip; logged in with an invalid session goes back to login mode,
                    // clears the flag and warns; not logged in gives login mode.
                    if (translateManagerProxy.GetLogin())
                    {
                        if (translateManagerProxy.GetValidSession())
                        {
                            userCaption = sessionUIProxy.GetLoginUserId();
                            button.CommandRef = null;
                            button.ButtonStyle = ButtonStyle.Menu;
                            // Menu items are added only while the button has no children, so later
                            // updates keep the existing items and the payment flag is read only
                            // when the menu is first built.
                            if (button.Children.Count < 1)
                            {
                                button.Add("TranslateUserInfo", "TranslateUserInfo");

                                button.Add(HpdfApp.StringManager.GetString("IDS_TranslateAccountManagement"), "TranslateAccountManagement", null, "A");
                                button.Add(new Separator(HpdfApp.ControlEngine));
                                //check payment flag
                                if (frame.FrameProxy.GetTranslateManager().GetIsPaymentFlag((int)TranslateCommandId.TranslateRefresh) == true)
                                {
                                    button.Add(HpdfApp.StringManager.GetString("IDS_TranslateExpert"), "TranslateExpert", null, "E");
                                    button.Add(new Separator(HpdfApp.ControlEngine));
                                }

                                button.Add(HpdfApp.StringManager.GetString("IDS_TranslateRefresh"), "TranslateRefresh", null, "R");
                                button.Add(new Separator(HpdfApp.ControlEngine));

                                button.Add(HpdfApp.StringManager.GetString("IDS_Logout"), "TranslateLogOut", null, "L");
                            }
                        }
                        else
                        {
                            userCaption = HpdfApp.StringManager.GetString("IDS_Login");
                            button.ButtonStyle = ButtonStyle.Normal;
                            // Clear removes the menu items, so the next valid session builds them
                            // again.
                            button.Clear();

                            if (button.CommandRef == null)
                            {
                                button.CommandRef = commandRef;
                            }
                            // Clears the proxy's login flag, then shows the invalid-token warning.
                            translateManagerProxy.SetLogin(false);

                            HpdfApp.Framework.WarningMessage(HpdfApp.StringManager.GetString("IDS_TRANS_STATUS_INVALID_USER_TOKEN"));
                        }
                    }
                    else
                    {
                        userCaption = HpdfApp.StringManager.GetString("IDS_Login");
                        button.ButtonStyle = ButtonStyle.Normal;
                        button.Clear();

                        if (button.CommandRef == null)
                        {
                            button.CommandRef = commandRef;
                        }
                    }
                    // The tooltip is either the logged-in user id or the login string.
                    button.ToolTip = userCaption;
                }
            }
        }

        /// <summary>
        /// Enabled only when the result container's first child is an Expander holding a List whose
        /// first item has a non-empty caption.
        /// </summary>
        class TranslateWSCopyUpdater : HpdfUpdater
        {
            protected override bool OnIsEnabled()
            {
                if (!base.OnIsEnabled())
                    return false;

                Linear linear = FindControl("IDC_ResultLinear", true) as Linear;
                if (linear == null)
                    return false;

                if (linear.Children.Count == 0)
                    return false;

                Expander expander = linear.Children[0] as Expander;
                if (expander == null)
                    return false;

                List list = expander.Child as List;
                if (list == null)
                    return false;

                if (list.ItemsCount == 0)
                    return false;

                Data item = list.GetItemAt(0);
                if (item == null)
                    return false;

                return !string.IsNullOrEmpty(item.Caption);
            }
        }

        /// <summary>
        /// Shows the logged-in user id as a disabled caption. When nobody is logged in, or the
        /// "TFOffice" option is set, it returns without changing the button.
        /// </summary>
        class TranslateUserInfoUpdater : HpdfUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                if (widget.Engine.Framework.IsOption("TFOffice"))
                {
                    return;
                }

                TalretecTranslatorSessionUIProxy proxy = new TalretecTranslatorSessionUIProxy();
                Button buttonRef = widget as Button;
                if (proxy != null && buttonRef != null)
                {
                    string userCaption = string.Empty;
                    if (proxy.IsLogined())
                    {
                        userCaption = proxy.GetLoginUserId();
                    }
                    else
                    {
                        return;
                    }

                    buttonRef.IsEnabled = false;
                    buttonRef.Caption = userCaption;
                    // Draws the caption in a partly transparent dark grey.
                    buttonRef.SetTextColor(System.Windows.Media.Color.FromArgb(183, 51, 51, 51));
                }

            }

            protected override bool OnIsEnabled()
            {
                if (!base.OnIsEnabled())
                    return false;

                HpdfFrame frame = HpdfApp.Instance.Current;
                if (frame == null)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Keeps one selection across the result lists. The sender must be a List inside an
        /// Expander inside a Linear; every other List in that Linear gets its selection cleared.
        /// </summary>
        private void list_Commanding(object sender, EventArgs e)
        {
            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            HpdfMarkerProxy markerProxy = frame.MarkerProxy;
            if (markerProxy == null)
                return;

            HpdfTranslateManagerProxy tranMng = frame.FrameProxy.GetTranslateManager();
            if (tranMng == null)
                return;

            List listRef = sender as List;
            if (listRef == null)
                return;

            Expander expanderRef = listRef.Parent as Expander;
            if (expanderRef == null)
                return;

            Linear linear = expanderRef.Parent as Linear;
            if (linear == null)
                return;

            foreach (Widget child in linear.Children)
            {
                var expander = child as Expander;
                if (expander != null)
                {
                    List list = expander.Child as List;
                    if (list != null)
                    {
                        if (list != listRef)
                        {
                            list.SelectedIndex = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the IDC_WSTranslateMenu context menu over the sender, but only if the list has an
        /// item at its ExecuteIndex.
        /// </summary>
        private void list_ExecuteContextMenu(object sender, EventArgs e)
        {
            ContextMenu contextMenuRef = HpdfApp.ContextMenuManager.Load("IDC_WSTranslateMenu", true);
            if (contextMenuRef == null)
                return;

            Widget widget = sender as Widget;
            if (widget == null)
                return;

            List list = sender as List;
            if (list == null)
                return;

            Data item = list.GetItemAt(list.ExecuteIndex);
            if (item == null)
                return;

            HpdfApp.ContextMenuManager.Open(contextMenuRef, widget, widget);
        }

        /// <summary>
        /// Each of the four workspace controls, plus the marker and translate manager proxies, must
        /// be present. If any is missing the method returns before anything changes.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {

            HpdfFrame frame = HpdfApp.Instance.Current;
            if (frame == null)
                return;

            Linear linear = FindControl("IDC_ResultLinear", true) as Linear;
            if (linear == null)
                return;

            Progress progress = FindControl("IDC_Translate_ProgressBar", true) as Progress;
            if (progress == null)
                return;

            Label progressLabel = FindControl("IDC_Translate_ProgressLabel", true) as Label;
            if (progressLabel == null)
                return;

            Button resetButton = FindControl("IDC_BUTTON_RESET_TRANSLATE", true) as Button;
            if (resetButton == null)
                return;

            HpdfMarkerProxy marker = frame.MarkerProxy;
            if (marker == null)
                return;

            HpdfTranslateManagerProxy translateManagerProxy = frame.FrameProxy.GetTranslateManager();
            if (translateManagerProxy == null)
                return;

            List<TranslateData> dataList = new List<TranslateData>();
            if (dataList == null)
                return;

            // The proxy fills the list through the ref parameter.
            translateManagerProxy.GetTranslateList(ref dataList);

            
            // No data
            if (dataList.Count == 0)
            {
                // With no data the results are cleared, the progress bar and label are set to
                // Disabled, and reset is turned off before returning.
                linear.Clear();

                progress.Visibility = Visibility.Disabled;
                progressLabel.Visibility = Visibility.Disabled;
                resetButton.IsEnabled = false;
                return;
            }

            int nTranslateState = translateManagerProxy.GetTranslateState();
            // Udpate result
            if (nTranslateState == (int)TranslateState.GetResultCompleted)
            {
                if (translateManagerProxy.IsUpdateResult())
                {
                    UpdateResult(marker, linear, dataList);
                }
                else
                {
                    UpdatColorChange(linear, dataList);
                }
            }
            else
            {
                UpdateResult(marker, linear, dataList);
            }

            // Update progressbar
            double progressValue = frame.FrameProxy.GetTranslateManager().GetProgressValue();
            UpdateProgressBar(progress, progressLabel, resetButton, progressValue);

            // Called after both paths, so each update uses up the proxy's update-result request.
            translateManagerProxy.ResetUpdateResult();

        }

        /// <summary>
        /// Replaces the container's contents with one read-only multiline Edit. Each translatedText
        /// is followed by CRLF; for example, entries "A" and "B" give "A\r\nB\r\n".
        /// </summary>
        void UpdateResult(HpdfMarkerProxy marker, Linear linear, List<TranslateData> dataList)
        {
            linear.Clear();
            Edit edit = new Edit(HpdfApp.ControlEngine);

            edit.IsEditable = false;
            edit.Width = AutoSizeLength;
            edit.Height = AutoSizeLength;
            edit.Multiline = true;
            linear.Add(edit);
            for (int i = 0; i < dataList.Count; ++i)
            {
                edit.Text += dataList[i].translatedText;
                edit.Text += "\r\n";
            }
        }

        /// <summary>
        /// Walks the Expander lists in order, with dataIdx running across all of them. Lists of 2
        /// and 3 items map to data entries 0-1 and 2-4. Items whose data has isModify get a red
        /// caption; other captions are left as they are.
        /// </summary>
        void UpdatColorChange(Linear linear, List<TranslateData> dataList)
        {
            int dataIdx = 0;
            for (int idx = 0; idx < linear.Count; idx++)
            {
                Expander expander = linear.GetAt(idx) as Expander;
                if (expander != null)
                {
                    List list = expander.Child as List;
                    if (list != null)
                    {
                        for (int i = 0; i < list.ItemsCount; ++i)
                        {
                            if (dataList[dataIdx].isModify)
                            {
                                list.GetItemAt(i).CaptionColor = System.Windows.Media.Brushes.Red;
                            }
                            dataIdx++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A value of -1 means no progress: the bar and label are set to Disabled and reset is
        /// turned off. Any other value shows both controls and enables reset.
        /// </summary>
        void UpdateProgressBar(Progress progress, Label progressLabel, Button resetButton, double progressValue)
        {
            progress.Cur = progressValue;

            if (progressValue != -1)
            {
                progress.Visibility = Visibility.Normal;
                progressLabel.Visibility = Visibility.Normal;
                // The label reads back progress.Cur rather than the argument; if Cur holds 45, the
                // label shows "45%".
                progressLabel.Caption = string.Format("{0}%", (progress.Cur).ToString());
                resetButton.IsEnabled = true;
            }
            else
            {
                progress.Visibility = Visibility.Disabled;
                progressLabel.Visibility = Visibility.Disabled;
                resetButton.IsEnabled = false;
            }
        }
    }
}
