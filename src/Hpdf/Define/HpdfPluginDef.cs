using System;

/*
 * 플러그인 X Core , 플러그인 X 플러그인 간 공통 정의
 */
namespace Hpdf.Define
{
    [Flags]
    public enum HpdfDrmAuthority
    {
        HPDFDRM_AUTHORITY_VIEW = (0x0001), // 읽기 
        HPDFDRM_AUTHORITY_EDIT = (0x0002), // 수정
        HPDFDRM_AUTHORITY_PRINT = (0x0004), // 인쇄
        HPDFDRM_AUTHORITY_EXTRACT = (0x0008), // 추출 
        /// <summary>
        /// NORMAL grants all four rights at once: 0x1|0x2|0x4|0x8 = 0x000F.
        /// </summary>
        HPDFDRM_AUTHORITY_NORMAL = (HPDFDRM_AUTHORITY_VIEW | HPDFDRM_AUTHORITY_EDIT | HPDFDRM_AUTHORITY_PRINT | HPDFDRM_AUTHORITY_EXTRACT)
    }
}
