namespace Hpdf.ProcessManager
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The command line of an Hpdf process.
    /// </summary>
    internal class CommandLine
    {
        #region Fields

        /// <summary>
        /// The prefetch switch, without its '/' or '-' prefix.
        /// </summary>
        private const string kPrefetchSwitch = "prefetch";

        /// <summary>
        /// The arguments without the exe path and the prefetch switch.
        /// </summary>
        private string[] arguments;

        /// <summary>
        /// Whether the prefetch switch is present.
        /// </summary>
        private bool needPrefetch;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLine"/> class.
        /// </summary>
        /// <param name="arguments">The document arguments.</param>
        /// <param name="needPrefetch">If set to <c>true</c> [need prefetch].</param>
        private CommandLine(string[] arguments, bool needPrefetch)
        {
            this.arguments = arguments;
            this.needPrefetch = needPrefetch;
        }

        #region public methods

        /// <summary>
        /// Parses the process arguments; args[0] is the exe path.
        /// </summary>
        /// <param name="args">The arguments of Environment.GetCommandLineArgs().</param>
        /// <returns>The command line.</returns>
        public static CommandLine Parse(string[] args)
        {
            List<string> arguments = new List<string>();
            bool needPrefetch = false;

            for (int i = 1; i < args.Length; i++)
            {
                if (IsPrefetchSwitch(args[i]))
                {
                    needPrefetch = true;
                }
                else
                {
                    arguments.Add(args[i]);
                }
            }

            return new CommandLine(arguments.ToArray(), needPrefetch);
        }

        /// <summary>
        /// Gets whether this is a prefetch start.
        /// </summary>
        /// <returns>True if the prefetch switch is present.</returns>
        public bool GetNeedPrefetch()
        {
            return this.needPrefetch;
        }

        /// <summary>
        /// Gets whether no Hpdf instance serves under the server key yet.
        /// </summary>
        /// <returns>True if this is the first app.</returns>
        public bool GetIsFirstApp()
        {
            return !CommandFetcher.GetInstance().IsServerRunning();
        }

        /// <summary>
        /// Gets the arguments without the exe path and the prefetch switch.
        /// </summary>
        /// <returns>The document arguments.</returns>
        public string[] GetArguments()
        {
            return this.arguments;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Determines whether the argument is the prefetch switch.
        /// </summary>
        /// <param name="arg">The argument.</param>
        /// <returns>True for /prefetch or -prefetch, in any case.</returns>
        private static bool IsPrefetchSwitch(string arg)
        {
            return arg.Length > 1
                && (arg[0] == '/' || arg[0] == '-')
                && string.Equals(arg.Substring(1), kPrefetchSwitch, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
