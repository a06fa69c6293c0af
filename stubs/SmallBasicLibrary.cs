// Stand-in for Small Basic's library (SmallBasicLibrary.dll), which Small Basic, the host, brings
// and no registry serves: only the members that src/Program.cs calls.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// Marks a class that Small Basic programs can call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmallBasicTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// A Small Basic value, held as text.
    /// </summary>
    public struct Primitive
    {
        private readonly string text;

        private Primitive(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Makes a value from text.
        /// </summary>
        public static implicit operator Primitive(string value)
        {
            return new Primitive(value);
        }

        /// <summary>
        /// Makes a value from a whole number.
        /// </summary>
        public static implicit operator Primitive(int value)
        {
            return new Primitive(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Gives the value's text; an empty value gives "".
        /// </summary>
        public static implicit operator string(Primitive value)
        {
            return value.text ?? "";
        }
    }

    /// <summary>
    /// The running program.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The number of command-line arguments.
        /// </summary>
        public static Primitive ArgumentCount
        {
            get
            {
                return Environment.GetCommandLineArgs().Length - 1;
            }
        }

        /// <summary>
        /// The folder of the running program.
        /// </summary>
        public static Primitive Directory
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }

        /// <summary>
        /// Pauses the program for that many milliseconds.
        /// </summary>
        public static void Delay(Primitive milliSeconds)
        {
            Thread.Sleep((int)double.Parse(milliSeconds, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Ends the program.
        /// </summary>
        public static void End()
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// The command-line argument at an index counted from 1; out of range gives "".
        /// </summary>
        public static Primitive GetArgument(Primitive index)
        {
            string[] arguments = Environment.GetCommandLineArgs();
            int i = int.Parse(index, CultureInfo.InvariantCulture);
            return i >= 1 && i < arguments.Length ? arguments[i] : "";
        }
    }
}
