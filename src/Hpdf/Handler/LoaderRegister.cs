using Hpdf.Updater;

namespace Hpdf.Handler
{
    /// <summary>
    /// Hpdf의 업데이터 팩토리와 컨텍스트 메뉴 관리자를 엔진에 등록한다.
    /// </summary>
    static class LoaderRegister
    {
        public static void Register(HpdfFrameEngine frameEngine)
        {
            frameEngine.ControlEngine.UpdaterManager.Factory = new HpdfUpdaterFactory();
            frameEngine.ControlEngine.ContextMenuManager = new HpdfContextMenuManager(frameEngine.ControlEngine);
        }
    }
}
