// Stands for a compiled Small Basic program: Small Basic turns a .sb program into an exe whose Main
// calls the extension's members like this.
using System;
using Microsoft.SmallBasic.Library;
using Program = ExProgram4SmallBasic.Program;

namespace Example
{
    /// <summary>
    /// Runs each command-line argument as a command through the extension.
    /// </summary>
    public static class CompiledProgram
    {
        /// <summary>
        /// Prints the directory, each argument with its exit code, runs the first once more, then ends.
        /// </summary>
        public static void Main()
        {
            Console.WriteLine(Program.Directory);
            int count = int.Parse(Program.ArgumentCount);
            for (int i = 1; i <= count; i++)
            {
                Primitive command = Program.GetArgument(i);
                Console.WriteLine("[" + command + "] -> [" + Program.RunAndWait(command) + "]");
            }
            Program.Run(Program.GetArgument(1));
            Program.Delay(500);
            Program.End();
            Console.WriteLine("after End: never printed");
        }
    }
}
