namespace Hpdf.Actor
{
	using System.Diagnostics;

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
			if (string.IsNullOrEmpty(url))
			{
				return;
			}

			Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
		}
	}
}
