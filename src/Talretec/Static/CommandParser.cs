/*
 * Parses command-line arguments into a shell command kind, a few flags and a list of typed values
 * such as file paths and printer settings. ExecuteParsing walks the arguments in order. Arguments
 * starting with '/' or '-' are switches handled by ParseCommandLineParam; all others are
 * positional values handled by ParseCommandLineParamOld, whose meaning depends on the ShellCommand
 * already set by earlier switches. Typed values can also come from "o_" switches matched against
 * CommandMappings. Every value is stored as a CommandItem and read back by the path and printer
 * properties, so a switch must come before the positional values it governs.
 */
namespace Talretec.Static
{
    using System;
    using System.Collections.Generic;
    using System.Collections;

    using Talretec.Static;

    public class CommandParser
    {
        #region 읽기/쓰기 속성 - Core, Windows 버전

        /// <summary>
        /// Starts as FileNew. ExecuteParsing sets FileOpen when any arguments exist, and later
        /// switches overwrite it, so the last such switch wins.
        /// </summary>
        public ShellCommandType ShellCommand { get; private set; }

        /// <summary>
        /// The first FilePath value, or an empty string when none was given.
        /// </summary>
        public string SourcePath => GetParameter(CommandType.FilePath);

        /// <summary>
        /// Every FilePath value in argument order, or an empty array when there are none.
        /// </summary>
        public string[] SourcePaths => GetParameters(CommandType.FilePath);

        /// <summary>
        /// Like SourcePath, each of these returns the first stored value of its type, or an empty
        /// string.
        /// </summary>
        public string PrinterName => GetParameter(CommandType.PrinterName);

        public string PrinterDriver => GetParameter(CommandType.PrinterDriver);

        public string PrinterPort => GetParameter(CommandType.PrinterPort);

        public string PrintFootnote => GetParameter(CommandType.PrintFootnote);

        public string OutputPath => GetParameter(CommandType.OutputPath);

        /// <summary>
        /// Starts true. The print, register, OLE, "pdf" and "n" switches turn it off.
        /// </summary>
        public bool ShowLogo { get; private set; }

        /// <summary>
        /// Set by the register, unregister, embedding, automation and "pdf" switches, and cleared
        /// by "n".
        /// </summary>
        public bool OleAction { get; private set; }

        public bool RegisterShellFileType { get; private set; }

        /// <summary>
        /// The only flag with a public setter. Parsing sets it only through the "pd" switch.
        /// </summary>
        public bool PrintDefaultSetting { get; set; }

        #endregion 읽기/쓰기 속성 - Core, Windows 버전

        #region 파생 클래스 구현 - Core, Windows 버전

        /// <summary>
        /// One parsed value with its type. Double quotes have already been removed from Data when
        /// it is created during parsing.
        /// </summary>
        public class CommandItem
        {
            #region 읽기/쓰기 속성 - Core, Windows 버전

            public CommandType Type { get; set; }

            public string Data { get; set; }

            #endregion 읽기/쓰기 속성 - Core, Windows 버전

            public CommandItem(CommandType type, string data)
            {
                Type = type;
                Data = data;
            }
        }

        /// <summary>
        /// Pairs an "o_" option prefix with the type its value is stored under.
        /// </summary>
        private class CommandMapping
        {
            public string itemStr;
            public CommandType item;

            public CommandMapping(string itemStr, CommandType item)
            {
                this.itemStr = itemStr;
                this.item = item;
            }
        }

        /// <summary>
        /// For one ShellCommand, gives the types of up to four positional values. A None slot drops
        /// the value at that position.
        /// </summary>
        private class OldCommandMapping
        {
            public CommandType[] args;
            public OldCommandMapping(CommandType arg1, CommandType arg2, CommandType arg3, CommandType arg4)
            {
                args = new CommandType[] { arg1, arg2, arg3, arg4 };
            }
        }
        #endregion 파생 클래스 구현 - Core, Windows 버전

        /// <summary>
        /// Each prefix ends with ':', so none is a prefix of another and order does not affect
        /// matching. For example, "o_pn:HP" stores PrinterName "HP".
        /// </summary>
        private CommandMapping[] CommandMappings = new CommandMapping[]
        {
            new CommandMapping("p:", CommandType.FilePath),
            new CommandMapping("o:", CommandType.OutputPath),
            new CommandMapping("pn:", CommandType.PrinterName),
            new CommandMapping("pdr:", CommandType.PrinterDriver),
            new CommandMapping("pp:", CommandType.PrinterPort),
            new CommandMapping("pf:", CommandType.PrintFootnote),
        };
        /// <summary>
        /// Indexed by (int)ShellCommand, so the 14 rows follow ShellCommandType from FileNew to
        /// FileTempleteOpen. For example, row 3 (FilePrintTo) reads file, printer name, driver and
        /// port, and row 11 (PrintPdfEx) reads file then output path. The FileOpen row is never
        /// consulted, because ParseCommandLineParamOld handles FileOpen separately.
        /// </summary>
        private OldCommandMapping[] OldCommandMappings = new OldCommandMapping[]
        {
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.FilePath, CommandType.FilePath, CommandType.FilePath),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.PrinterName, CommandType.PrinterDriver, CommandType.PrinterPort),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.PrintFootnote, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.PrinterName, CommandType.PrintFootnote, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.OutputPath, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None),
            new OldCommandMapping(CommandType.FilePath, CommandType.None, CommandType.None, CommandType.None)
        };

        /// <summary>
        /// None marks unused slots in OldCommandMappings. Parsing never stores a CommandItem of
        /// this type.
        /// </summary>
        public enum CommandType
        {
            None = -1,

            FilePath = 0,
            PrinterName = 1,
            PrinterDriver = 2,
            PrinterPort = 3,
            PrintFootnote = 4,
            OutputPath = 5,
        }

        /// <summary>
        /// Values below End index OldCommandMappings. ParseCommandLineParamOld ignores positional
        /// values for End and anything after it.
        /// </summary>
        public enum ShellCommandType
        {
            FileNew = 0,
            FileOpen,
            FilePrint,
            FilePrintTo,
            FileDDE,
            AppRegister,
            AppUnregister,
            appEmbedded,
            appAutomated,
            FilePrintFootNote,
            FilePrintFootNoteTo,
            PrintPdfEx,
            FileVfs,
            FileTempleteOpen,
            End,

            CommandParserCount
        };

        /// <summary>
        /// Makes a second Dispose call do nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Filled only through ParseCommandLineParamData. Dispose sets it to null, so the value
        /// properties must not be read after disposal.
        /// </summary>
        private IList<CommandItem> CommandItems;

        /// <summary>
        /// Defaults describe a plain start with no arguments: a new file, the logo shown, no OLE
        /// action and no shell registration.
        /// </summary>
        public CommandParser()
        {
            ShellCommand = ShellCommandType.FileNew;
            ShowLogo = true;
            OleAction = false;
            RegisterShellFileType = false;
            PrintDefaultSetting = false;

            CommandItems = new List<CommandItem>();
        }

        #region member methods - Core, Windows 버전

        #region 공용 메서드

        /// <summary>
        /// Clears and releases the parsed values. A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only a disposing call clears the list, but both kinds of call mark the parser as
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (CommandItems != null)
                {
                    CommandItems.Clear();
                    CommandItems = null;
                }
            }
            disposed = true;
        }

        /// <summary>
        /// args must not be null. Empty strings are skipped and do not advance the positional
        /// counter, but any non-empty array still sets FileOpen first. For example, {"/p", "a.pdf"}
        /// goes to FileOpen, then FilePrint with the logo hidden, then position 0 of row 2, which
        /// stores "a.pdf" as FilePath.
        /// </summary>
        public virtual void ExecuteParsing(string[] args)
        {
            int argOrder = 0;
            if (args.Length > 0)
            {
                ShellCommand = ShellCommandType.FileOpen;
            }

            foreach (var arg in args)
            {
                if (arg.Length == 0)
                {
                    continue;
                }

                // The leading '/' or '-' is stripped before the switch is matched. Positional
                // values are passed on whole.
                if (arg[0] == '/' || arg[0] == '-')
                {
                    ParseCommandLineParam(arg.Substring(1));
                }
                else
                {
                    ParseCommandLineParamOld(argOrder++, arg.Substring(0));
                }
            }
        }

        /// <summary>
        /// Returns false for the print, register, unregister, embedding, automation and
        /// footnote-print commands. FileDDE and every other value, including FileNew, FileOpen,
        /// PrintPdfEx, FileVfs and FileTempleteOpen, return true.
        /// </summary>
        public bool IsSingleProcessType()
        {
            switch (ShellCommand)
            {
                case ShellCommandType.FilePrint:
                case ShellCommandType.FilePrintTo:
                case ShellCommandType.AppRegister:
                case ShellCommandType.AppUnregister:
                case ShellCommandType.appEmbedded:
                case ShellCommandType.appAutomated:
                case ShellCommandType.FilePrintFootNote:
                case ShellCommandType.FilePrintFootNoteTo:
                    {
                        return false;
                    }
                case ShellCommandType.FileDDE:
                default:
                    {
                        return true;
                    }
            }
        }

        #endregion 공용 메서드

        #region 내부 메서드

        /// <summary>
        /// Switch names are compared whole and ignoring case, so "/P" matches "p" but "/px" does
        /// not and falls through to the option check. Unknown switches that are not "o_" options
        /// are ignored, and the method returns 0 on every path.
        /// </summary>
        protected int ParseCommandLineParam(string param)
        {
            if (param.Equals("pf", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.FilePrintFootNote;
                ShowLogo = false;
            }
            else if (param.Equals("pft", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.FilePrintFootNoteTo;
                ShowLogo = false;
            }
            else if (param.Equals("pt", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.FilePrintTo;
                ShowLogo = false;
            }
            else if (param.Equals("p", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.FilePrint;
                ShowLogo = false;
            }
            else if (param.Equals("n", StringComparison.OrdinalIgnoreCase))
            {
                OleAction = false;
                ShowLogo = false;
            }
            else if (param.Equals("r", StringComparison.OrdinalIgnoreCase))
            {
                RegisterShellFileType = true;
            }
            else if (param.Equals("Register", StringComparison.OrdinalIgnoreCase) || param.Equals("Regserver", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.AppRegister;
                OleAction = true;
                ShowLogo = false;
            }
            else if (param.Equals("Unregister", StringComparison.OrdinalIgnoreCase) || param.Equals("Unregserver", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.AppUnregister;
                OleAction = true;
                ShowLogo = false;
            }
            else if (param.Equals("Embedding", StringComparison.OrdinalIgnoreCase) && ShellCommand != ShellCommandType.appAutomated)
            {
                ShellCommand = ShellCommandType.appEmbedded;
                OleAction = true;
                ShowLogo = false;
            }
            else if (param.Equals("Automation", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.appAutomated;
                OleAction = true;
                ShowLogo = false;
            }
            else if (param.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.PrintPdfEx;
                OleAction = true;
                ShowLogo = false;
            }
            else if (param.Equals("Vfs", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.FileVfs;
            }
            else if (param.Equals("to", StringComparison.OrdinalIgnoreCase))
            {
                ShellCommand = ShellCommandType.FileTempleteOpen;
            }
            else if (param.Equals("pd", StringComparison.OrdinalIgnoreCase))
            {
                PrintDefaultSetting = true;
            }
            else if (ParseCommandLineParamOption(param))
            {
                return 0;
            }

            return 0;
        }

        /// <summary>
        /// Once "o_" appears anywhere in the switch, the text after its first two characters is
        /// compared with each prefix, ordinally and case-sensitively. For example, "o_p:C:\a.pdf"
        /// stores FilePath "C:\a.pdf". It returns false when no prefix matches.
        /// </summary>
        private bool ParseCommandLineParamOption(string param)
        {
            string option = "o_";
            if (param.Contains(option))
            {
                foreach (var item in CommandMappings)
                {
                    if (param.Substring(option.Length).StartsWith(item.itemStr, StringComparison.Ordinal))
                    {
                        var data = param.Substring(option.Length + item.itemStr.Length);

                        ParseCommandLineParamData(item.item, data);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every double quote, so "\"C:\My Docs\a.pdf\"" becomes C:\My Docs\a.pdf. Values
        /// are appended, so repeated values of one type are all kept, in order.
        /// </summary>
        private void ParseCommandLineParamData(CommandType commandType, string param)
        {
            if (param.Contains("\""))
            {
                param = param.Replace("\"", string.Empty);
            }

            CommandItems.Add(new CommandItem(commandType, param));
        }

        /// <summary>
        /// Linear scan that returns the first value of the type, or an empty string when there is
        /// none.
        /// </summary>
        private string GetParameter(CommandType type)
        {
            string data = string.Empty;
            foreach (var item in CommandItems)
            {
                if (item.Type == type)
                {
                    data = item.Data;
                    break;
                }
            }
            return data;
        }

        /// <summary>
        /// Allocates one slot per stored item, then shrinks the array to the number of matches.
        /// Three items holding two FilePaths give a two-element array.
        /// </summary>
        private string[] GetParameters(CommandType type)
        {
            string[] data = new string[CommandItems.Count];
            int index = 0;
            foreach (var item in CommandItems)
            {
                if (item.Type == type)
                {
                    data[index++] = item.Data;
                }
            }
            Array.Resize(ref data, index);
            return data;
        }

        /// <summary>
        /// dataCount is the position among non-switch arguments. Under FileOpen every positional
        /// value is a file path, with no limit on how many. Under other commands only positions 0
        /// to 3 count, and a None slot drops the value. It returns 1 when a value is stored and 0
        /// otherwise; ExecuteParsing ignores the result.
        /// </summary>
        private int ParseCommandLineParamOld(int dataCount, string param)
        {
            // Keeps the row index inside OldCommandMappings, which has rows only for values below
            // End.
            if (ShellCommand >= ShellCommandType.End)
            {
                return 0;
            }

            if (ShellCommand == ShellCommandType.FileOpen)
            {
                ParseCommandLineParamData(CommandType.FilePath, param);
            }
            else
            {
                if (dataCount >= 4)
                {
                    return 0;
                }

                if (OldCommandMappings[(int)ShellCommand].args[dataCount] == CommandType.None)
                {
                    return 0;
                }

                ParseCommandLineParamData(OldCommandMappings[(int)ShellCommand].args[dataCount], param);
            }
            return 1;
        }

        #endregion 내부 메서드

        #endregion member methods - Core, Windows 버전
    }
}
