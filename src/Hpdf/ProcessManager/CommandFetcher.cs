namespace Hpdf.ProcessManager
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Hpdf.Define;
    using Talretec.Static;

    /// <summary>
    /// Coordinates the Hpdf processes over message-only windows.
    /// The first app's window has the server key as caption and answers licence queries;
    /// the other apps' windows have the key + <see cref="kInstanceSuffix"/>, a prefetch process
    /// the key + <see cref="kPrefetchSuffix"/>.
    /// </summary>
    internal class CommandFetcher
    {
        #region Fields

        /// <summary>
        /// The parent of message-only windows.
        /// </summary>
        private const int HWND_MESSAGE = -3;

        /// <summary>
        /// Asks the server window for the certification flags.
        /// </summary>
        private const int WM_USER_QUERY_CERTI_FLAG = HpdfDef.WM_USER + 4;

        /// <summary>
        /// The SendMessageTimeout timeout in milliseconds.
        /// </summary>
        private const int kSendTimeout = 3000;

        /// <summary>
        /// The caption suffix of the other apps' windows.
        /// </summary>
        private const string kInstanceSuffix = "#Instance";

        /// <summary>
        /// The caption suffix of the prefetch process's window.
        /// </summary>
        private const string kPrefetchSuffix = "#Prefetch";

        /// <summary>
        /// The instance.
        /// </summary>
        private static CommandFetcher instance;

        /// <summary>
        /// The server key.
        /// </summary>
        private string serverKey = string.Empty;

        /// <summary>
        /// The certification flags answered to queries.
        /// </summary>
        private ProductCertificate.CertiFlag certiFlag;

        /// <summary>
        /// This process's window.
        /// </summary>
        private MessageWindow window;
        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="CommandFetcher"/> class from being created.
        /// </summary>
        private CommandFetcher()
        {
        }

        #region public methods

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>The command fetcher.</returns>
        public static CommandFetcher GetInstance()
        {
            if (instance == null)
            {
                instance = new CommandFetcher();
            }

            return instance;
        }

        /// <summary>
        /// Sets the server key.
        /// </summary>
        /// <param name="key">The server key.</param>
        public void SetServerKey(string key)
        {
            this.serverKey = key;
        }

        /// <summary>
        /// Prefetch start: hands the arguments to a running Hpdf or becomes the prefetch server.
        /// </summary>
        /// <param name="cmdLine">The command line.</param>
        /// <returns>True if this process must stay alive as the prefetch server.</returns>
        public bool Open(CommandLine cmdLine)
        {
            MessageServerID server = FindServer(this.serverKey) ?? FindServer(this.serverKey + kPrefetchSuffix);
            if (server != null && SendArguments(server, cmdLine.GetArguments()))
            {
                return false;
            }

            StartupOptimization.ActivateMultiCoreJit(this.serverKey.Replace('\\', '.'));
            this.Register(this.serverKey + kPrefetchSuffix);
            if (cmdLine.GetArguments().Length > 0)
            {
                StartProcess(cmdLine.GetArguments());
            }

            return true;
        }

        /// <summary>
        /// Registers the first app as the server answering with the certificate's flags.
        /// </summary>
        /// <param name="cert">The product certificate.</param>
        public void NotifyCertiFlag(ProductCertificate cert)
        {
            this.certiFlag = cert.GetFlags();
            this.Register(this.serverKey);
        }

        /// <summary>
        /// Asks the server for the certification flags and registers this app.
        /// </summary>
        /// <returns>The server's flags; 0 when no server answers.</returns>
        public int QueryCertiFlag()
        {
            int flag = 0;
            MessageServerID server = FindServer(this.serverKey);
            if (server != null)
            {
                for (int i = 0; i < HpdfDef.MAX_TRY_COUNT; i++)
                {
                    IntPtr result;
                    if (NativeMethods.SendMessageTimeout(server.GetHandle(), WM_USER_QUERY_CERTI_FLAG, IntPtr.Zero, IntPtr.Zero, HpdfDef.SMTO_ABORTIFHUNG, kSendTimeout, out result) != IntPtr.Zero)
                    {
                        flag = result.ToInt32();
                        break;
                    }

                    Thread.Sleep(100);
                }
            }

            this.Register(this.serverKey + kInstanceSuffix);
            return flag;
        }

        /// <summary>
        /// Unregisters this process's window.
        /// </summary>
        public void NotifyClosed()
        {
            if (this.window != null)
            {
                this.window.DestroyHandle();
                this.window = null;
            }
        }

        /// <summary>
        /// Closes every Hpdf app, this one included.
        /// </summary>
        public void CloseAllApps()
        {
            foreach (IntPtr handle in this.FindAppWindows())
            {
                NativeMethods.PostMessage(handle, HpdfDef.WM_USER_CLOSE_APP, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Closes this app unless it is the only running Hpdf app.
        /// </summary>
        public void CloseAppExceptOnlyChild()
        {
            if (this.window != null && this.FindAppWindows().Count > 1)
            {
                NativeMethods.PostMessage(this.window.Handle, HpdfDef.WM_USER_CLOSE_APP, IntPtr.Zero, IntPtr.Zero);
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Determines whether a first app serves under the server key.
        /// </summary>
        /// <returns>True if the server window exists.</returns>
        internal bool IsServerRunning()
        {
            return FindServer(this.serverKey) != null;
        }

        /// <summary>
        /// Encodes the arguments as the hand-over payload.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>Each argument followed by a NUL character.</returns>
        internal static string EncodeArguments(string[] args)
        {
            return string.Concat(args.Select(arg => arg + "\0"));
        }

        /// <summary>
        /// Decodes a hand-over payload.
        /// </summary>
        /// <param name="payload">The payload.</param>
        /// <returns>The arguments.</returns>
        internal static string[] DecodeArguments(string payload)
        {
            string[] parts = payload.Split('\0');
            return parts.Take(parts.Length - 1).ToArray();
        }

        /// <summary>
        /// Quotes the arguments into a process command line.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>The command line.</returns>
        internal static string QuoteArguments(string[] args)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string arg in args)
            {
                if (builder.Length > 0)
                {
                    builder.Append(' ');
                }

                if (arg.Length > 0 && arg.IndexOfAny(new char[] { ' ', '\t', '"' }) < 0)
                {
                    builder.Append(arg);
                    continue;
                }

                int backslashes = 0;
                builder.Append('"');
                foreach (char c in arg)
                {
                    if (c == '\\')
                    {
                        backslashes++;
                        continue;
                    }

                    builder.Append('\\', c == '"' ? (backslashes * 2) + 1 : backslashes);
                    builder.Append(c);
                    backslashes = 0;
                }

                builder.Append('\\', backslashes * 2);
                builder.Append('"');
            }

            return builder.ToString();
        }
        #endregion

        #region private methods

        /// <summary>
        /// Finds the window with the caption.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <returns>The server id, or null.</returns>
        private static MessageServerID FindServer(string caption)
        {
            IntPtr handle = NativeMethods.FindWindowEx(new IntPtr(HWND_MESSAGE), IntPtr.Zero, null, caption);
            return handle == IntPtr.Zero ? null : new MessageServerID(handle);
        }

        /// <summary>
        /// Finds the windows of all running Hpdf apps.
        /// </summary>
        /// <returns>The window handles.</returns>
        private List<IntPtr> FindAppWindows()
        {
            List<IntPtr> handles = new List<IntPtr>();
            foreach (string caption in new string[] { this.serverKey, this.serverKey + kInstanceSuffix })
            {
                IntPtr handle = IntPtr.Zero;
                while ((handle = NativeMethods.FindWindowEx(new IntPtr(HWND_MESSAGE), handle, null, caption)) != IntPtr.Zero)
                {
                    handles.Add(handle);
                }
            }

            return handles;
        }

        /// <summary>
        /// Creates this process's window.
        /// </summary>
        /// <param name="caption">The caption.</param>
        private void Register(string caption)
        {
            this.NotifyClosed();
            this.window = new MessageWindow(this, caption);
        }

        /// <summary>
        /// Hands the arguments to the server with WM_COPYDATA.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="args">The arguments.</param>
        /// <returns>True if the server received them.</returns>
        private static bool SendArguments(MessageServerID server, string[] args)
        {
            string payload = EncodeArguments(args);
            NativeMethods.COPYDATASTRUCT data = new NativeMethods.COPYDATASTRUCT();
            data.cbData = payload.Length * 2;
            data.lpData = Marshal.StringToHGlobalUni(payload);
            IntPtr dataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            try
            {
                Marshal.StructureToPtr(data, dataPtr, false);
                IntPtr result;
                return NativeMethods.SendMessageTimeout(server.GetHandle(), HpdfDef.WM_COPYDATA, IntPtr.Zero, dataPtr, HpdfDef.SMTO_ABORTIFHUNG, kSendTimeout, out result) != IntPtr.Zero;
            }
            finally
            {
                Marshal.FreeHGlobal(dataPtr);
                Marshal.FreeHGlobal(data.lpData);
            }
        }

        /// <summary>
        /// Executes handed-over arguments: in the current frame, or in a new process when prefetching.
        /// </summary>
        /// <param name="args">The arguments.</param>
        private static void ExecuteArguments(string[] args)
        {
            HpdfFrame frame = HpdfApp.Instance.FrameEngine == null ? null : HpdfApp.Instance.Current;
            if (frame == null)
            {
                StartProcess(args);
                return;
            }

            CommandParser parser = new CommandParser();
            parser.ExecuteParsing(args);
            frame.CmdLineHandler = parser;
            frame.ExecCmdLine();
        }

        /// <summary>
        /// Starts a new Hpdf process.
        /// </summary>
        /// <param name="args">The arguments.</param>
        private static void StartProcess(string[] args)
        {
            Process.Start(Assembly.GetEntryAssembly().Location, QuoteArguments(args));
        }

        /// <summary>
        /// Shuts the current application down.
        /// </summary>
        private static void ShutdownApplication()
        {
            System.Windows.Application.Current?.Shutdown();
        }

        /// <summary>
        /// Runs the method after the current message on the dispatcher.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="args">The arguments.</param>
        private static void Defer(Delegate method, params object[] args)
        {
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(method, args);
        }
        #endregion

        #region nested types

        /// <summary>
        /// The message-only window of an Hpdf process.
        /// </summary>
        private sealed class MessageWindow : NativeWindow
        {
            /// <summary>
            /// The owner.
            /// </summary>
            private CommandFetcher owner;

            /// <summary>
            /// Initializes a new instance of the <see cref="MessageWindow"/> class.
            /// </summary>
            /// <param name="owner">The owner.</param>
            /// <param name="caption">The caption.</param>
            public MessageWindow(CommandFetcher owner, string caption)
            {
                this.owner = owner;
                CreateParams createParams = new CreateParams();
                createParams.Caption = caption;
                createParams.Parent = new IntPtr(HWND_MESSAGE);
                this.CreateHandle(createParams);
            }

            /// <summary>
            /// Answers queries, close requests and handed-over arguments.
            /// </summary>
            /// <param name="m">The message.</param>
            protected override void WndProc(ref Message m)
            {
                switch (m.Msg)
                {
                    case WM_USER_QUERY_CERTI_FLAG:
                        m.Result = new IntPtr((int)this.owner.certiFlag);
                        return;
                    case HpdfDef.WM_USER_CLOSE_APP:
                        Defer(new Action(ShutdownApplication));
                        return;
                    case HpdfDef.WM_COPYDATA:
                        NativeMethods.COPYDATASTRUCT data = (NativeMethods.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(NativeMethods.COPYDATASTRUCT));
                        string payload = data.cbData > 0 ? Marshal.PtrToStringUni(data.lpData, data.cbData / 2) : string.Empty;
                        Defer(new Action<string[]>(ExecuteArguments), (object)DecodeArguments(payload));
                        m.Result = new IntPtr(1);
                        return;
                }

                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The user32 functions.
        /// </summary>
        private static class NativeMethods
        {
            /// <summary>
            /// Finds a child window, here of HWND_MESSAGE, by caption.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

            /// <summary>
            /// Sends a message and waits for the answer at most uTimeout milliseconds.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Unicode)]
            public static extern IntPtr SendMessageTimeout(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, int fuFlags, int uTimeout, out IntPtr lpdwResult);

            /// <summary>
            /// Posts a message without waiting.
            /// </summary>
            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// The WM_COPYDATA data.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct COPYDATASTRUCT
            {
                public IntPtr dwData;
                public int cbData;
                public IntPtr lpData;
            }
        }
        #endregion
    }
}
