namespace Hpdf.Updater
{
    /// <summary>
    /// 더티 전료 핸들러 팩토리 클래스
    /// </summary>
    public class HpdfUpdaterFactory : Talretec.Controls.UpdaterFactory
    {
        /// <summary>
        /// 업데이터 이름으로 업데이터 객체를 구한다
        /// </summary>
        public override Talretec.Controls.IUpdater Create(string updaterName)
        {
            // Falls back to HpdfDefaultUpdater, so callers never get null for an unknown updater
            // name.
            Talretec.Controls.IUpdater updater = base.Create(updaterName);

            if(updater != null)
            {
                return updater;
            }
            else
            {
                return new HpdfDefaultUpdater();
            }
        }
    }
}
