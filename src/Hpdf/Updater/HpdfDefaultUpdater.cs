namespace Hpdf.Updater
{
    /// <summary>
    /// 이름으로 찾은 업데이터가 없는 명령의 업데이터: 명령의 사용 가능 상태만 반영한다.
    /// </summary>
    public class HpdfDefaultUpdater : HpdfUpdater
    {
    }
}
