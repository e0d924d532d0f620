/*
 * Covers start-up helpers. ProductCertificate packs five licence flags into one value and back,
 * CommandLine.Parse drops the executable path and takes out a prefetch switch, and CommandFetcher
 * encodes an argument array so it decodes to the same array.
 */
using Hpdf.ProcessManager;
using Xunit;

namespace Hpdf.Tests
{
    public class ProcessManagerTests
    {
        [Theory]
        [InlineData(true, false, true, false, true)]
        [InlineData(false, true, false, true, false)]
        public void ProductCertificate_FlagsMapAndRoundTrip(bool certified, bool trial, bool trialOver, bool netffice, bool netfficeExpired)
        {
            ProductCertificate cert = new ProductCertificate(certified, trial, trialOver, netffice, netfficeExpired);
            // The copy is rebuilt from GetFlags alone, so each boolean must survive as its own
            // bit. The two cases are complements, so every flag is tried both set and clear.
            ProductCertificate copy = new ProductCertificate((ProductCertificate.CertiFlag)(int)cert.GetFlags());

            foreach (ProductCertificate c in new[] { cert, copy })
            {
                Assert.Equal(
                    new[] { certified, trial, trialOver, netffice, netfficeExpired },
                    new[] { c.IsCertified(), c.IsTrialProduct(), c.IsTrialDaysOver(), c.IsNetffice(), c.IsNetfficeExpired() });
            }
        }

        /// <summary>
        /// /prefetch and -PreFetch are recognised whatever their case and removed. A bare prefetch
        /// or a longer switch like /prefetchx stays an ordinary argument.
        /// </summary>
        [Theory]
        [InlineData(false, "", "C:\\Hpdf.exe")]
        [InlineData(false, "a b.pdf|/p", "C:\\Hpdf.exe", "a b.pdf", "/p")]
        [InlineData(true, "a.pdf", "C:\\Hpdf.exe", "/prefetch", "a.pdf")]
        [InlineData(true, "", "C:\\Hpdf.exe", "-PreFetch")]
        [InlineData(false, "prefetch|/prefetchx", "C:\\Hpdf.exe", "prefetch", "/prefetchx")]
        public void CommandLine_Parse_SkipsExeAndTakesPrefetchSwitch(bool prefetch, string expectedArgs, params string[] args)
        {
            CommandLine cmdLine = CommandLine.Parse(args);

            Assert.Equal(prefetch, cmdLine.GetNeedPrefetch());
            Assert.Equal(expectedArgs, string.Join("|", cmdLine.GetArguments()));
        }

        /// <summary>
        /// Quotes, an empty string, a trailing backslash and non-Latin characters must all survive
        /// the round trip.
        /// </summary>
        [Theory]
        [InlineData()]
        [InlineData("C:\\My Docs\\a b.pdf", "say \"hi\"", "문서 ü 😀.pdf", "", "/p", "C:\\dir\\")]
        public void CommandFetcher_ArgumentsRoundTrip(params string[] args)
        {
            Assert.Equal(args, CommandFetcher.DecodeArguments(CommandFetcher.EncodeArguments(args)));
        }
    }
}
