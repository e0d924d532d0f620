namespace Hpdf.Actor
{
	using Talretec.Controls.Native;

	/// <summary>
	/// Helpers of the translate actors.
	/// </summary>
	internal static class TranslateUtil
	{
		/// <summary>
		/// Opens a page of the translation service in the user's browser.
		/// </summary>
		public static void ShellExecute(string url)
		{
			// A null or empty URL is ignored: nothing opens and nothing is reported.
			if (string.IsNullOrEmpty(url))
			{
				return;
			}

			// A zero handle gives the shell call no owner window.
			NativeMethods.ShellExecute(System.IntPtr.Zero, "open", url, null, null, NativeMethods.ShowCommands.SW_SHOWNORMAL);
		}
	}
}
