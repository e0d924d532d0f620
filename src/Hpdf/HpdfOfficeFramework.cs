using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Frame;

namespace Hpdf
{
    /// <summary>
    /// Hpdf의 프레임워크: 엔진(HpdfAppProxy)을 초기화할 때 넘겨지는 사이트.
    /// </summary>
    sealed class HpdfOfficeFramework : Framework, IOfficeFrameworkSiteCli
    {
        /// <summary>
        /// Adds no members; this instance is assigned as the Framework of the same engine passed
        /// here.
        /// </summary>
        public HpdfOfficeFramework(Engine engine)
            : base(engine)
        {
        }
    }
}
