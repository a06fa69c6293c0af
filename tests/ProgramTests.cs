/*
 * Tests the extension's Program by starting real commands through sh. Run must return before its
 * command ends, RunAndWait must give the exit code as text or "" when nothing starts, and Delay
 * must sleep at least as long as asked. The last test runs the built Example.exe under mono and
 * checks its whole output.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using Program = ExProgram4SmallBasic.Program;

namespace Tests
{
    public class ProgramTests
    {
        private static string NewFolder()
        {
            // The space in the folder name makes every path built from it need quoting inside a
            // command.
            string folder = Path.Combine(Path.GetTempPath(), "with space " + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void RunStartsTheCommandWithoutWaiting()
        {
            string file = Path.Combine(NewFolder(), "made");
            // The command sleeps one second before creating the file, so the file being absent
            // right after Run shows that Run did not wait.
            Program.Run("sh -c \"sleep 1; touch '" + file + "'\"");
            Assert.False(File.Exists(file));
            // Polls up to 100 times at 100 ms, about 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void RunAndWaitReturnsTheExitCode()
        {
            Assert.Equal("3", (string)Program.RunAndWait("sh -c \"exit 3\""));
        }

        [Fact]
        public void RunAndWaitTakesAQuotedNameWithASpaceAndItsArguments()
        {
            string shell = Path.Combine(NewFolder(), "sh");
            // This copy's path holds a space, so the quoted program name must be kept whole.
            File.Copy("/bin/sh", shell);
            Assert.Equal("4", (string)Program.RunAndWait("\"" + shell + "\" -c \"exit 4\""));
        }

        [Theory]
        [InlineData("")]
        [InlineData(" ls")]
        [InlineData("\"ls")]
        [InlineData("no-such-program-here")]
        public void RunAndWaitGivesEmptyForWhatItCannotStart(string command)
        {
            Assert.Equal("", (string)Program.RunAndWait(command));
        }

        [Fact]
        public void DelayPausesAtLeastAsLongAsAsked()
        {
            Stopwatch watch = Stopwatch.StartNew();
            Program.Delay(300);
            Assert.True(watch.ElapsedMilliseconds >= 300);
        }

        [Fact]
        public void ExampleGetsArgumentsAndDirectoryAndEnds()
        {
            string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Example.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"sh -c 'exit 5'\" \"echo hi\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                // The missing "after End" line and exit code 0 show that End stopped the process.
                Assert.Equal(Path.GetDirectoryName(exe) + "\n[sh -c 'exit 5'] -> [5]\nhi\n[echo hi] -> [0]\n", output);
            }
        }
    }
}
