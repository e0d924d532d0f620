using Talretec.Controls.CppWrapper;
using Talretec.Controls.TaskPane;

namespace Hpdf.Define
{
	/// <summary>
	/// Members after UNKNOWN take consecutive values (SUCCESS is 1), so inserting a member
	/// renumbers every later code.
	/// </summary>
	public enum HPDF_RESULT_CODE
	{
		HPDF_RESULT_CODE_UNKNOWN = 0,                       // 알 수 없음.
		HPDF_RESULT_CODE_SUCCESS,											// 정상 동작.
		HPDF_RESULT_CODE_CANCEL,											// 사용자 의지로 취소됨.
		HPDF_RESULT_CODE_INTERNAL_ERROR,                     // 내부 오류.
		HPDF_RESULT_CODE_PASSWORD_ERROR,                     // 비밀번호 잘못됨.
		HPDF_RESULT_CODE_SECURITY_SCHEME_ERROR,              // 보안 방식 오류.
		HPDF_RESULT_CODE_IO_ERROR,                           // 문서를 불러오다가 전송이나 디코딩에서 에러.
		HPDF_RESULT_CODE_FORMAT_ERROR,                       // 문서 포맷이 이상함.
		HPDF_RESULT_CODE_DOWNLOAD_TALRETEC_CLOUD_ERROR,           // 클라우드 드라이브에서 다운로드 실패
		HPDF_RESULT_CODE_DOWNLOAD_EXTERNAL_ERROR,            // 외부 다운로드 실패
		HPDF_RESULT_CODE_NOT_SUPPORT,						// 지원하지 않는 기능이거나, 컨버팅중인 경우 처리를 하지 않은 경우.
        HPDF_RESULT_CODE_BAD_ALLOC,                                     // 메모리 할당 실패
        HPDF_RESULT_CODE_PATH_TOO_LONG,                                     // 파일 경로가 너무 길어 실패
    };

	/// <summary>
	/// Values count clockwise quarter turns. ROTATE_CW_270 (3) gives a left turn, and the
	/// rotate-left actor relies on it.
	/// </summary>
	enum PageRotateState
	{
		ROTATE_NONE = 0,
		ROTATE_CW_90 = 1,
		ROTATE_CW_180 = 2,
		ROTATE_CW_270 = 3
	};

	public enum UNDO_TYPE
	{
		NONE,
		ANNOT,
		ROTATE
	}

	/// <summary>
	/// 마커(뷰)의 도구 모드 (MarkerProxy.GetToolMode)
	/// </summary>
	public static class HpdfMarkerProxyType
	{
		public enum ToolMode
		{
			TEXTSELECT,
			SCROLLVIEW,
			SCREENSHOT,
			SELECTAREA
		}
	}

	/// <summary>
	/// 사용 권한 종류 (DocumentProxy.GetUserAccessPermission): 화면 캡처는 내용 복사 권한을 따른다.
	/// </summary>
	public enum HpdfUserAccessPermission
	{
		SCREENSHOT = PermissionCategory.PERMISSION_COPY_CONTENTS
	}
}
