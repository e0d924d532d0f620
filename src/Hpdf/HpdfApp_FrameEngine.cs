/*
 * Gives the app's view layout, zoom and rotation settings names that map to the engine's set, item
 * and action ids. It also defines zoom and message types and creates the frame engine once, on
 * first request.
 */
using Hpdf.Define;

namespace Hpdf
{
	sealed partial class HpdfApp
	{
        #region Constants
        public const int PSID_RENDER_OPTION = (int)HpdfSetId.HPDFSETID.HPDFSETID_VIEW_LAYOUT;
        public const int PARAM_RENDER_METHOD = (int)HpdfSetId.HPDFSETID_VIEW_LAYOUT.HPDFITID_VIEW_LAYOUT_STATE;
        public const int PARAM_DOCUMENT_ZOOM_KIND = (int)HpdfSetId.HPDFSETID_VIEW_ZOOM.HPDFITID_VIEW_ZOOM_TYPE;
        public const int PARAM_DOCUMENT_ZOOM_VALUE = (int)HpdfSetId.HPDFSETID_VIEW_ZOOM.HPDFITID_VIEW_ZOOM_SIZE;

        public static class HpdfActionId
        {
            public const int AID_ROTATE_LEFT = (int)HpdfActionID.HPDFAID_VIEW_ROTATE_LEFT;
            public const int AID_ROTATE_RIGHT = (int)HpdfActionID.HPDFAID_VIEW_ROTATE_RIGHT;
            public const int AID_SET_RENDER_METHOD = (int)HpdfActionID.HPDFAID_VIEW_VIEW_LAYOUT;
        }

        /// <summary>
        /// Values are 0, 1 and 2 in declaration order.
        /// </summary>
        public enum DocumentZoomType
        {
            DZT_ZOOM_SCALE = 0,
            DZT_ZOOM_FITWIDTH,
            DZT_ZOOM_FITPAGE,
        }

        public enum MessageType
        {
            MT_WARNING_YESNO = 4,
            MT_WARNING_RESULT_YES = 6,
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 프레임 엔진을 만든다. FrameEngine.Init 전에 한 번 불린다.
        /// </summary>
        public void InitializeFrameEngineComponents()
        {
            // Later calls keep the existing engine.
            if (FrameEngine == null)
                FrameEngine = new HpdfFrameEngine();
        }
        #endregion
	}
}
