/*
 * Drives the annotation property workspace. Each update first checks that the workspace is shown
 * and that the current frame's window exists and is not update-locked. It then enables or disables
 * the IDC_AnnotProperty section according to whether any annotations are selected. When some are
 * selected, the section's current tab goes to InitShapeTabItem, which records per tab id that the
 * tab was initialized, so each known tab is handled only once.
 */
using static Talretec.Controls.AttrType;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Dialogs;
using Hpdf;

namespace Hpdf.Workspace
{
    public class HpdfAnnotPropertyWS : WorkspaceItem
    {
        //------------------------------------------------------------
        // 속성
        //------------------------------------------------------------
        private HpdfFrame Frame
        {
            // Reads the application's current frame on every access, so the value can change
            // between calls.
            get { return HpdfApp.Instance.Current; }
        }
        /// <summary>
        /// Set the first time the matching tab is seen; nothing in this class resets them.
        /// </summary>
        private bool IsInitDrawProperty { get; set; }
        private bool IsInitGeneralProperty { get; set; }

        //------------------------------------------------------------
        // 생성자
        //------------------------------------------------------------
        public HpdfAnnotPropertyWS() : base(HpdfApp.ControlEngine)
        {
            Initialized += new System.EventHandler(OnInitialized);
        }

        private void OnInitialized(object sender, System.EventArgs e)
        {
        }

        //------------------------------------------------------------
        // 함수
        //------------------------------------------------------------
        /// <summary>
        /// WorkspaceItem 클래스(부모)의 Display()를 호출하여 Workspace를 업데이트 한다.
        /// </summary>
        /// <param name="flag">RedrawFlag.RedrawAll이 기본값</param>
        public override void Update(int flag)
        {
            // 워크스페이스가 활성화되어 있지 않다면..
            if (Visibility != Talretec.Controls.AttrType.Visibility.Show)
            {
                return;
            }

            // Each guard returns before the base update, so a hidden workspace, a missing frame or
            // window, or a locked window leaves the display untouched.
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }

            if (curFrame.FrameWindow == null)
            {
                return;
            }

            // 잠금상태라면...
            if ( curFrame.FrameWindow.IsUpdateLock )
            {
                return;
            }
            
            // The frame's selected annotation count decides the section's state before the base
            // class redraws.
            UpdateItem(Frame.MarkerProxy.GetSelectedAnnotCount());
            base.Update(flag);
        }

        public void UpdateItem(int selectShapeCount)
        {
            if (VisibilityStatus != Talretec.Controls.AttrType.Visibility.Show)
            {
                return;
            }

            // 도형 속성 Tab의 부모는 IDC_AnnotProperty임
            IView parentItem = Find("IDC_AnnotProperty", false);

            // The parent section is made visible whenever it is found, regardless of the
            // selection.
            if (parentItem != null)
            {
                if (parentItem.Visibility != Talretec.Controls.AttrType.Visibility.Show)
                {
                    parentItem.Visibility = Talretec.Controls.AttrType.Visibility.Show;
                }
            }

            // With a selection, the section is enabled and its current tab initialized; with none,
            // it is disabled. Both paths stop early when there is no workspace, though visibility
            // has already been set.
            if (selectShapeCount > 0)
            {
                // 도형 선택이 없는 경우에 Expand도 업데이트 되지 않음
                if (Workspace == null)
                {
                    return;
                }

                // Only a Tab parent has a selected item to initialize; any other type skips this
                // step.
                Tab tab = parentItem as Tab;
                if (tab != null)
                {
                    InitShapeTabItem(tab.SelectedTabItem);
                }

                if( parentItem != null && !parentItem.IsEnabled )
                {
                    parentItem.IsEnabled = true;
                }
            }
            else
            {
                // 도형 선택이 없는 경우에 Expand도 업데이트 되지 않음
                if (Workspace == null)
                {
                    return;
                }

                if( parentItem != null && parentItem.IsEnabled)
                {
                    parentItem.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The Initialized handler is detached only when disposing explicitly.
                Initialized -= OnInitialized;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 도형 속성(배치,정렬) 워크스페이스의 Tab 컨트롤의 Tab 아이템들이 초기화되면 발생함
        /// </summary>
        /// <param name="tabItem">도형 속성의 Tab 컨트롤의 Tab 아이템</param>
        private void InitShapeTabItem(TabItem tabItem)
        {
            if (tabItem == null)
                return;

            // Tab ids other than these two pass through with no effect.
            switch (tabItem.Id)
            {
            case "IDC_DrawingProperty":
                // Returning early keeps each tab's one-time setup from running again.
                if (IsInitDrawProperty == true)
                {
                    return;
                }
                IsInitDrawProperty = true;

                break;
            case "IDC_GeneralProperty":
                if (IsInitGeneralProperty == true)
                {
                    return;
                }
                IsInitGeneralProperty = true;

                break;
            }
        }
    }
}
