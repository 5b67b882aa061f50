// Stand-in for Microsoft.JScript: only the members the program calls (Message, Line, Column).
// Mono has no Microsoft.JScript assembly at run time.
using System;

namespace Microsoft.JScript
{
    public class JScriptException : Exception
    {
        public JScriptException(string message, int line, int column, Exception inner = null) : base(message, inner)
        {
            Line = line;
            Column = column;
        }

        public int Line { get; }

        public int Column { get; }
    }
}
