using System.Collections.Generic;

namespace Hpdf.Updater
{
    class TransitionListUpdater : HpdfUpdater
    {
        const string BASIC_ID = "IDC_Basic";
        const string ACTIVE_ID = "IDC_Active";
        const string UNUSUAL_ID = "IDC_Unusual";

        const int BASIC_GROUP_INDEX = 0;
        const int ACTIVE_GROUP_INDEX = 1;
        const int UNUSUAL_GROUP_INDEX = 2;

        Dictionary<string, int> transitionListMap = new Dictionary<string, int>();

        public TransitionListUpdater()
        {
            CreateTransitionListMap();
        }

        protected void CreateTransitionListMap()
        {
            transitionListMap.Add(BASIC_ID, BASIC_GROUP_INDEX);
            transitionListMap.Add(ACTIVE_ID, ACTIVE_GROUP_INDEX);
            transitionListMap.Add(UNUSUAL_ID, UNUSUAL_GROUP_INDEX);
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (!(widget is Talretec.Controls.Widgets.ISelectEditable))
            {
                return;
            }
            HpdfFrame curFrame = HpdfApp.Instance.Current;
            if (curFrame == null)
            {
                return;
            }
            widget.IsEnabled = false;
            if (curFrame.DocumentProxy.IsOpened() && 
                HpdfApp.Instance.CoreApp.GetTransitionManager().ExistTransitionModule())
            {
                widget.IsEnabled = true;
            }
            Talretec.Controls.Widgets.List list = widget as Talretec.Controls.Widgets.List;
            if (list == null || list.Id == null)
            {
                return;
            }
            int groupIndex = -1;
            if (!(transitionListMap.TryGetValue(list.Id, out groupIndex)))
            {
                return;
            }
            int transitionType = HpdfApp.Instance.CoreApp.GetTransitionManager().GetTransitionType();
            if (transitionType <= 0)
            {
                if (groupIndex == BASIC_GROUP_INDEX)
                {
                    list.SelectedIndex = 0;
                }
                else
                {
                    list.SelectedIndex = -1;
                }
                return;
            }
            int itemIndex = GetTransitionItemIndex(groupIndex, transitionType);
            if (itemIndex < 0)
            {
                list.SelectedIndex = -1;
                return;
            }
            list.SelectedIndex = itemIndex;
        }

        int GetTransitionItemIndex(int listGroupIndex, int transitionID)
        {
            int index = -1;
            switch (transitionID)
            {
                case 0:
                    if (listGroupIndex == 0)
                    {
                        index = 0;
                    }
                    break;
                case 4:
                    if (listGroupIndex == 0)
                    {
                        index = 1;
                    }
                    break;
                case 1:
                    if (listGroupIndex == 0)
                    {
                        index = 2;
                    }
                    break;
                case 5:
                    if (listGroupIndex == 0)
                    {
                        index = 3;
                    }
                    break;
                case 6:
                    if (listGroupIndex == 0)
                    {
                        index = 4;
                    }
                    break;
                case 19:
                    if (listGroupIndex == 0)
                    {
                        index = 5;
                    }
                    break;
                case 17:
                    if (listGroupIndex == 0)
                    {
                        index = 6;
                    }
                    break;
                case 15:
                case 16:
                    if (listGroupIndex == 0)
                    {
                        index = 7;
                    }
                    break;
                case 12:
                case 13:
                    if (listGroupIndex == 0)
                    {
                        index = 8;
                    }
                    break;
                case 4116:
                    if (listGroupIndex == 0)
                    {
                        index = 9;
                    }
                    break;
                case 7:
                case 8:
                    if (listGroupIndex == 0)
                    {
                        index = 10;
                    }
                    break;
                case 4141:
                    if (listGroupIndex == 0)
                    {
                        index = 11;
                    }
                    break;
                case 9:
                case 20:
                case 21:
                case 24:
                    if (listGroupIndex == 0)
                    {
                        index = 12;
                    }
                    break;
                case 4099:
                    if (listGroupIndex == 0)
                    {
                        index = 13;
                    }
                    break;
                case 4100:
                    if (listGroupIndex == 0)
                    {
                        index = 14;
                    }
                    break;
                case 22:
                case 23:
                case 4140:
                    if (listGroupIndex == 0)
                    {
                        index = 15;
                    }
                    break;
                case 11:
                    if (listGroupIndex == 0)
                    {
                        index = 16;
                    }
                    break;
                case 10:
                    if (listGroupIndex == 0)
                    {
                        index = 17;
                    }
                    break;
                case 14:
                    if (listGroupIndex == 0)
                    {
                        index = 18;
                    }
                    break;
                case 4097:
                    if (listGroupIndex == 0)
                    {
                        index = 19;
                    }
                    break;
                case 4142:
                    if (listGroupIndex == 0)
                    {
                        index = 20;
                    }
                    break;
                case 4098:
                    if (listGroupIndex == 0)
                    {
                        index = 21;
                    }
                    break;
                case 100:
                    if (listGroupIndex == 0)
                    {
                        index = 22;
                    }
                    break;
                case 4119:
                    if (listGroupIndex == 2)
                    {
                        index = 0;
                    }
                    break;
                case 2:
                    if (listGroupIndex == 1)
                    {
                        index = 0;
                    }
                    break;
                case 4120:
                    if (listGroupIndex == 2)
                    {
                        index = 1;
                    }
                    break;
                case 3:
                    if (listGroupIndex == 1)
                    {
                        index = 1;
                    }
                    break;
                case 4121:
                    if (listGroupIndex == 2)
                    {
                        index = 2;
                    }
                    break;
                case 4102:
                    if (listGroupIndex == 1)
                    {
                        index = 2;
                    }
                    break;
                case 4110:
                    if (listGroupIndex == 1)
                    {
                        index = 3;
                    }
                    break;
                case 4103:
                    if (listGroupIndex == 1)
                    {
                        index = 4;
                    }
                    break;
                case 4131:
                    if (listGroupIndex == 1)
                    {
                        index = 5;
                    }
                    break;
                case 4122:
                    if (listGroupIndex == 2)
                    {
                        index = 3;
                    }
                    break;
                case 18:
                    if (listGroupIndex == 1)
                    {
                        index = 6;
                    }
                    break;
                case 4104:
                    if (listGroupIndex == 1)
                    {
                        index = 7;
                    }
                    break;
                case 4117:
                    if (listGroupIndex == 2)
                    {
                        index = 4;
                    }
                    break;
                case 4134:
                    if (listGroupIndex == 1)
                    {
                        index = 8;
                    }
                    break;
                case 4123:
                    if (listGroupIndex == 2)
                    {
                        index = 5;
                    }
                    break;
                case 4108:
                    if (listGroupIndex == 1)
                    {
                        index = 9;
                    }
                    break;
                case 4101:
                    if (listGroupIndex == 1)
                    {
                        index = 10;
                    }
                    break;
                case 4111:
                    if (listGroupIndex == 1)
                    {
                        index = 11;
                    }
                    break;
                case 4124:
                    if (listGroupIndex == 2)
                    {
                        index = 6;
                    }
                    break;
                case 4112:
                    if (listGroupIndex == 1)
                    {
                        index = 12;
                    }
                    break;
                case 4125:
                    if (listGroupIndex == 2)
                    {
                        index = 7;
                    }
                    break;
                case 4129:
                    if (listGroupIndex == 1)
                    {
                        index = 13;
                    }
                    break;
                case 4107:
                    if (listGroupIndex == 1)
                    {
                        index = 14;
                    }
                    break;
                case 4106:
                    if (listGroupIndex == 1)
                    {
                        index = 15;
                    }
                    break;
                case 4126:
                    if (listGroupIndex == 2)
                    {
                        index = 8;
                    }
                    break;
                case 4127:
                    if (listGroupIndex == 2)
                    {
                        index = 9;
                    }
                    break;
                case 4135:
                    if (listGroupIndex == 2)
                    {
                        index = 10;
                    }
                    break;
                case 4113:
                    if (listGroupIndex == 2)
                    {
                        index = 11;
                    }
                    break;
                case 4105:
                    if (listGroupIndex == 1)
                    {
                        index = 16;
                    }
                    break;
                case 4109:
                    if (listGroupIndex == 1)
                    {
                        index = 17;
                    }
                    break;
                case 4128:
                    if (listGroupIndex == 1)
                    {
                        index = 18;
                    }
                    break;
                case 4130:
                    if (listGroupIndex == 1)
                    {
                        index = 19;
                    }
                    break;
                case 4114:
                    if (listGroupIndex == 2)
                    {
                        index = 12;
                    }
                    break;
                case 4133:
                    if (listGroupIndex == 1)
                    {
                        index = 20;
                    }
                    break;
                case 4132:
                    if (listGroupIndex == 2)
                    {
                        index = 13;
                    }
                    break;
                case 4143:
                    if (listGroupIndex == 1)
                    {
                        index = 21;
                    }
                    break;
                case 4136:
                    if (listGroupIndex == 1)
                    {
                        index = 22;
                    }
                    break;
                default:
                    return -1;
            }
            return index;
        }
    }
}
