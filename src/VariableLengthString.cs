/*
 * Holds one native text pointer in a packed struct and turns it into a managed string when
 * ToString is called.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("0.0.0.0")]

namespace ToolConnect
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    unsafe public struct VariableLengthString
    {
        private char* recordedText;

        public char* RecordedText
        {
            get { return recordedText; }
            set { recordedText = value; }
        }

        public override String ToString()
        {
            // Reads bytes from the pointer up to the first zero byte and decodes them as ANSI
            // text.
            return Marshal.PtrToStringAnsi((IntPtr)recordedText);
        }
    }
}
