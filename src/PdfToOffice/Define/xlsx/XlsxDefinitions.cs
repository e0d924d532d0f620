namespace PdfToOffice.Define.xlsx
{
	public enum DocumentType
	{
		xls,   
		xlsx,
	}
	public enum ExcelTablesOnSheet
	{
		PlaceEachTableOnOwnSheet,		//Place each table on own sheet.
        PlaceAllTablesOnSingleSheet,	//Place all tables on single sheet.
        PlaceTablesForEachPageOnSingleSheet	//Place tables for each page on single sheet.
	}
	/// <summary>
	/// disable is 0 and thus the default.
	/// </summary>
	public enum TablesFromContent
	{
		disable,
		enable
	}
}
