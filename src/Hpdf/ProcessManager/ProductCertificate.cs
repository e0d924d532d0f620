namespace Hpdf.ProcessManager
{
    /// <summary>
    /// The product certificate.
    /// </summary>
    internal class ProductCertificate
    {
        /// <summary>
        /// The flag set.
        /// </summary>
        private CertiFlag flagSet;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductCertificate"/> class.
        /// </summary>
        /// <param name="isCertified">If set to <c>true</c> [is certified].</param>
        /// <param name="isTrialProduct">If set to <c>true</c> [is trial product].</param>
        /// <param name="isTrialDaysOver">If set to <c>true</c> [is trial days over].</param>
        /// <param name="isNetffice">If set to <c>true</c> [is netffice].</param>
        /// <param name="isNetfficeExpired">If set to <c>true</c> [is netffice expired].</param>
        public ProductCertificate(bool isCertified, bool isTrialProduct, bool isTrialDaysOver, bool isNetffice, bool isNetfficeExpired)
        {
            // Each flag is added on its own, so any combination is kept, including ones such as
            // TrialDaysOver without TrialProduct. With every argument false, flagSet stays zero.
            if (isCertified)
            {
                this.flagSet |= CertiFlag.Certified;
            }
            if (isTrialProduct)
            {
                this.flagSet |= CertiFlag.TrialProduct;
            }
            if (isTrialDaysOver)
            {
                this.flagSet |= CertiFlag.TrialDaysOver;
            }
            if (isNetffice)
            {
                this.flagSet |= CertiFlag.Netffice;
            }
            if (isNetfficeExpired)
            {
                this.flagSet |= CertiFlag.NetfficeExpired;
            }
        }

        #region Using unused constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductCertificate" /> class.
        /// </summary>
        /// <param name="flags">The flags.</param>
        public ProductCertificate(CertiFlag flags)
        {
            // The value is stored unchanged, including bits outside the defined CertiFlag values.
            // The Is* methods test only their own bit.
            this.flagSet = flags;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductCertificate" /> class.
        /// </summary>
        public ProductCertificate()
        {
        }
        #endregion

        /// <summary>
        /// Determines whether the process is certified.
        /// </summary>
        /// <returns>True or False, being certified is true or false</returns>
        public bool IsCertified()
        {
            // Only the Certified bit is tested, so other flags do not affect the result. For
            // example, flags 0x0003 make both this method and IsTrialProduct return true.
            return (0 != (this.flagSet & CertiFlag.Certified));
        }

        /// <summary>
        /// Determines whether the product is on trial.
        /// </summary>
        /// <returns>
        /// True or False.
        /// If True, the product is on trial.
        /// If False, the product is not on trial.
        /// </returns>
        public bool IsTrialProduct()
        {
            return 0 != (this.flagSet & CertiFlag.TrialProduct);
        }

        /// <summary>
        /// Determines whether trial days over.
        /// </summary>
        /// <returns>True or False. If True, trial days is over.</returns>
        public bool IsTrialDaysOver()
        {
            return 0 != (this.flagSet & CertiFlag.TrialDaysOver);
        }

        /// <summary>
        /// Determines whether netffice.
        /// </summary>
        /// <returns>True or False. If it is true, netffice.</returns>
        public bool IsNetffice()
        {
            return 0 != (this.flagSet & CertiFlag.Netffice);
        }

        /// <summary>
        /// Determines whether netffice has expired.
        /// </summary>
        /// <returns>
        /// True or False.
        /// True if netffice has expired
        /// </returns>
        public bool IsNetfficeExpired()
        {
            // NetfficeExpired is a separate bit from Netffice, so this can return true while
            // IsNetffice returns false.
            return 0 != (this.flagSet & CertiFlag.NetfficeExpired);
        }

        /// <summary>
        /// Get the certification flags.
        /// </summary>
        /// <returns>The certification flags.</returns>
        public CertiFlag GetFlags()
        {
            // Returns the raw combination. Zero means no flag is set, which is what the
            // parameterless constructor produces.
            return this.flagSet;
        }

        /// <summary>
        /// The certified flag.
        /// </summary>
        [System.Flags]
        public enum CertiFlag
        {
            /// <summary>
            /// The certified.
            /// </summary>
            Certified = 0x0001,

            /// <summary>
            /// The trial product.
            /// </summary>
            TrialProduct = 0x0002,

            /// <summary>
            /// The trial days over.
            /// </summary>
            TrialDaysOver = 0x0004,

            /// <summary>
            /// The netffice.
            /// </summary>
            Netffice = 0x0008,

            /// <summary>
            /// The netffice expired.
            /// </summary>
            NetfficeExpired = 0x0010
        }
    }
}
