/*
 * Hands a fixed board address and the control engine to OfficeUtil.DoBugBoard, then reports
 * success whatever happens.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hpdf.Actor
{
    class BugBoardActor :HpdfFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            string url = "https://groupware.example/ekp/scr/board/boardMain?brdId=BOARD_ID_PLACEHOLDER";
            OfficeUtil.DoBugBoard(HpdfApp.ControlEngine, url);

            return true;
        }
    }
}
