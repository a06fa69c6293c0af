using System.Diagnostics;
using System.Text.RegularExpressions;
using Microsoft.SmallBasic.Library;

namespace ExProgram4SmallBasic
{
    /// <summary>
    /// 独自に実装した Program クラスです。
    /// </summary>
    [SmallBasicType]
    public static class Program
    {
        #region 新規追加したメソッド

        /// <summary>
        /// 指定されたコマンドを実行して、開始したプロセスを待機せず終了します。
        /// </summary>
        /// <param name="command">実行するコマンド(引数付き)の文字列。</param>
        public static void Run(Primitive command)
        {
            // The returned process is dropped, so the program does not wait for it to exit.
            RunCore(command);
        }

        /// <summary>
        /// 指定されたコマンドを実行して、開始したプロセスの終了を待機します。
        /// </summary>
        /// <param name="command">実行するコマンド(引数付き)の文字列。</param>
        /// <returns>プロセスから受け取った終了コード。</returns>
        /// <remarks>戻り値に 0 が返ってきた場合、プロセスが異常終了したか、プロセスを起動できなかったかのいずれかの可能性があります。</remarks>
        public static Primitive RunAndWait(Primitive command)
        {
            Process process = RunCore(command);
            // A command that fails the pattern or cannot be started returns an empty string instead
            // of an exit code.
            if (process == null) return "";

            using (process)
            {
                // Blocks the calling program until the started process exits; a process that never
                // exits hangs the caller.
                process.WaitForExit();

                return process.ExitCode;
            }
        }

        /// <summary>
        /// 指定されたコマンドを実行して、開始したプロセスを表す Process のインスタンスを返します。
        /// </summary>
        /// <param name="command">実行するコマンド(引数付き)の文字列。</param>
        /// <returns>プロセスを表す Process のインスタンス。 起動できなかった場合は null。</returns>
        /// <remarks>コマンドはスペースで引数区切りなので、ファイル名にスペースを含む場合はダブルクォーテーションで囲んで指定してください。</remarks>
        private static Process RunCore(string command)
        {
            // The command is either a run of characters up to the first space or quote, or a
            // quoted name holding no quotes; everything after it becomes args. An empty string or
            // one starting with a space or with an unclosed quote does not match.
            Match match = Regex.Match(command, @"^((?<cmd>[^ ""]+)|(""(?<cmd>[^""]+)""))(?<args>.*)$");
            // An unmatched command starts nothing and gives null, which callers treat as "could
            // not start".
            if (!match.Success) return null;

            // Process.Start with a file name and an argument string; args keeps its leading space,
            // and the second argument is passed as the argument string as given.
            try
            {
                return Process.Start(match.Groups["cmd"].Value, match.Groups["args"].Value);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // A program file that is missing or cannot be started gives null, as documented.
                return null;
            }
        }
        #endregion
        /// <summary>
        /// The number of command-line arguments.
        /// </summary>
        /// <example><code>ArgumentCount = Program.ArgumentCount
        /// For i = 1 To ArgumentCount
        ///  TextWindow.WriteLine(Program.GetArgument(i))
        /// EndFor</code></example>
        public static Primitive ArgumentCount
        {
            get
            {
                // The remaining members pass straight through to the standard Small Basic Program
                // class, so this class can stand in for it.
                return Microsoft.SmallBasic.Library.Program.ArgumentCount;
            }
        }

        /// <summary>
        /// The program directory.
        /// </summary>
        /// <example><code>TextWindow.WriteLine(Program.Directory)</code></example>
        public static Primitive Directory
        {
            get
            {
                return Microsoft.SmallBasic.Library.Program.Directory;
            }
        }
        /// <summary>
        /// Delay the program execution for a certain number of milliseconds.
        /// </summary>
        /// <param name="milliSeconds">
        /// The number of milliseconds to delay the program execution for.
        /// </param>
        public static void Delay(Primitive milliSeconds)
        {
            Microsoft.SmallBasic.Library.Program.Delay(milliSeconds);
        }
        /// <summary>
        /// Ends the program.
        /// </summary>
        public static void End()
        {
            Microsoft.SmallBasic.Library.Program.End();
        }

        /// <summary>
        /// Gets the command-line argument at a particular index.
        /// </summary>
        /// <param name="index">The index of the command-line argument.</param>
        /// <returns>The command-line argument at the index specified.</returns>
        /// <example><code>ArgumentCount = Program.ArgumentCount
        /// For i = 1 To ArgumentCount
        ///  TextWindow.WriteLine(Program.GetArgument(i))
        /// EndFor</code></example>
        public static Primitive GetArgument(Primitive index)
        {
            return Microsoft.SmallBasic.Library.Program.GetArgument(index);
        }
    }
}
