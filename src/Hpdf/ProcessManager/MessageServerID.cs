namespace Hpdf.ProcessManager
{
    using System;

    /// <summary>
    /// Represents the message server id class.
    /// </summary>
    internal class MessageServerID
    {
        /// <summary>
        /// The handle.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageServerID"/> class.
        /// </summary>
        /// <param name="serverHandle">The server handle.</param>
        public MessageServerID(IntPtr serverHandle)
        {
            // A handle of IntPtr.Zero is stored as given, so callers of GetHandle may receive
            // zero.
            this.handle = serverHandle;
        }

        #region public methods

        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <returns>The window handle.</returns>
        public IntPtr GetHandle()
        {
            return this.handle;
        }
        #endregion
    }
}
