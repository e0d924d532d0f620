using System.Windows.Controls.Primitives;
using Hpdf.Define;

namespace Hpdf.Util
{
    /// <summary>   WPF 스크롤 이벤트를 Win32 스크롤 명령(SB_*)으로 바꾸는 클래스  </summary>
    public static class HpdfScrollUtil
    {
        public static int ConvertScrollCommandType(ScrollEventType type)
        {
            switch (type)
            {
                case ScrollEventType.SmallDecrement: return HpdfDef.SB_LINEUP;
                case ScrollEventType.SmallIncrement: return HpdfDef.SB_LINEDOWN;
                case ScrollEventType.LargeDecrement: return HpdfDef.SB_PAGEUP;
                case ScrollEventType.LargeIncrement: return HpdfDef.SB_PAGEDOWN;
                case ScrollEventType.ThumbPosition: return HpdfDef.SB_THUMBPOSITION;
                case ScrollEventType.ThumbTrack: return HpdfDef.SB_THUMBTRACK;
                case ScrollEventType.First: return HpdfDef.SB_TOP;
                case ScrollEventType.Last: return HpdfDef.SB_BOTTOM;
                default: return HpdfDef.SB_ENDSCROLL;
            }
        }
    }
}
