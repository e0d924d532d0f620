using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Hpdf.ProcessManager
{
    internal delegate IntPtr WndProc(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
}

namespace Hpdf
{
    /// <summary>
    /// 이 프로그램의 새 프로세스 (한 프로세스에 창 하나).
    /// </summary>
    internal static class HpdfProcess
    {
        /// <summary>
        /// 파일들을 새 프로세스에서 연다.
        /// </summary>
        public static void Start(List<string> paths)
        {
            // Each path is wrapped in double quotes so paths with spaces reach the new process as
            // single arguments. An empty list starts it with no files.
            string arguments = string.Join(" ", paths.Select(path => "\"" + path + "\""));
            using (Process current = Process.GetCurrentProcess())
                Process.Start(current.MainModule.FileName, arguments)?.Dispose();
        }
    }
}
