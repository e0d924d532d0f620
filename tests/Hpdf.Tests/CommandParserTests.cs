/*
 * Checks CommandParser by handing a fresh parser an argument array and comparing a one-line
 * description of what it parsed. Describe renders the shell command and then only the values and
 * flags that differ from their defaults, so each expected string lists just what the arguments
 * set. Further tests check that SourcePaths collects every bare path while passing over /o_
 * switches, and that IsSingleProcessType depends on the command chosen.
 */
using System.Collections.Generic;
using Talretec.Static;
using Xunit;

namespace Hpdf.Tests
{
    public class CommandParserTests
    {
        /// <summary>
        /// Expected strings read command first, then the values that are set. For example, /pt
        /// a.pdf prn drv lpt1 gives FilePrintTo with path, name, driver and port filled in and the
        /// logo off. /Automation /Embedding gives appAutomated, and a quoted /o_p: value arrives
        /// without its quotes.
        /// </summary>
        [Theory]
        [InlineData("FileOpen path=a b.pdf", "a b.pdf")]
        [InlineData("FilePrint path=a.pdf nologo", "-P", "a.pdf")]
        [InlineData("FilePrintTo path=a.pdf name=prn driver=drv port=lpt1 nologo", "/pt", "a.pdf", "prn", "drv", "lpt1")]
        [InlineData("FilePrintFootNote path=a.pdf footnote=note nologo", "/pf", "a.pdf", "note")]
        [InlineData("FilePrintFootNoteTo path=a.pdf name=prn footnote=note nologo", "/pft", "a.pdf", "prn", "note")]
        [InlineData("PrintPdfEx path=a.pdf out=b.pdf nologo ole", "/pdf", "a.pdf", "b.pdf")]
        [InlineData("AppRegister nologo ole", "/Register")]
        [InlineData("AppUnregister nologo ole", "/unregserver")]
        [InlineData("appEmbedded nologo ole", "/Embedding")]
        [InlineData("appAutomated nologo ole", "/Automation", "/Embedding")]
        [InlineData("FileOpen path=a.pdf pd", "/pd", "a.pdf")]
        [InlineData("FileOpen reg", "/r")]
        [InlineData("FileOpen nologo", "/n")]
        [InlineData("FileOpen path=C:\\My Docs\\a.pdf name=prn driver=drv port=lpt1 footnote=note out=b.pdf",
            "/o_p:\"C:\\My Docs\\a.pdf\"", "/o_pn:prn", "/o_pdr:drv", "/o_pp:lpt1", "/o_pf:note", "/o_o:b.pdf")]
        public void ExecuteParsing_SetsCommandAndParameters(string expected, params string[] args)
        {
            CommandParser parser = new CommandParser();
            parser.ExecuteParsing(args);

            Assert.Equal(expected, Describe(parser));
        }

        [Fact]
        public void SourcePaths_HoldsEveryPath()
        {
            CommandParser parser = new CommandParser();
            // The /o_pn switch between the two paths is not counted as a source, and the path
            // containing a space stays whole.
            parser.ExecuteParsing(new[] { "a.pdf", "/o_pn:prn", "C:\\b c.pdf" });

            Assert.Equal(new[] { "a.pdf", "C:\\b c.pdf" }, parser.SourcePaths);
        }

        [Theory]
        [InlineData(true, "a.pdf")]
        [InlineData(false, "/p", "a.pdf")]
        public void IsSingleProcessType_DependsOnCommand(bool expected, params string[] args)
        {
            CommandParser parser = new CommandParser();
            parser.ExecuteParsing(args);

            Assert.Equal(expected, parser.IsSingleProcessType());
        }

        /// <summary>
        /// Fixed order: ShellCommand's ToString, then name=value through AddValue for non-empty
        /// strings only, then nologo when ShowLogo is false, then ole, reg and pd for flags that
        /// are true.
        /// </summary>
        private static string Describe(CommandParser parser)
        {
            List<string> parts = new List<string> { parser.ShellCommand.ToString() };
            AddValue(parts, "path", parser.SourcePath);
            AddValue(parts, "name", parser.PrinterName);
            AddValue(parts, "driver", parser.PrinterDriver);
            AddValue(parts, "port", parser.PrinterPort);
            AddValue(parts, "footnote", parser.PrintFootnote);
            AddValue(parts, "out", parser.OutputPath);
            if (!parser.ShowLogo)
            {
                parts.Add("nologo");
            }
            if (parser.OleAction)
            {
                parts.Add("ole");
            }
            if (parser.RegisterShellFileType)
            {
                parts.Add("reg");
            }
            if (parser.PrintDefaultSetting)
            {
                parts.Add("pd");
            }
            return string.Join(" ", parts);
        }

        private static void AddValue(List<string> parts, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                parts.Add(name + "=" + value);
            }
        }
    }
}
