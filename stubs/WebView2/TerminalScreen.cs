// Part of the stand-in for Microsoft.Web.WebView2 (see Core.cs): the text that the terminal page
// (xterm.js in the real program) would show for the output it is given. Printable text, carriage
// return, line feed, backspace and tab move the cursor as in a terminal, lines wrap at the column
// count; escape sequences (CSI, OSC and the short ones) are read past and not shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.Web.WebView2.Core
{
    internal sealed class TerminalScreen
    {
        // The lines xterm keeps above the screen.
        private const int Scrollback = 1000;

        private enum State
        {
            Text,
            Escape,
            Csi,
            Osc,
            OscEscape,
            Charset
        }

        private readonly List<StringBuilder> _lines = new List<StringBuilder> { new StringBuilder() };
        private int _row;
        private int _col;
        private State _state = State.Text;

        // The lines dropped from the top since TakeDropped was last called.
        private int _dropped;

        public TerminalScreen(int cols, int rows)
        {
            Cols = cols;
            Rows = rows;
        }

        public int Cols { get; private set; }

        public int Rows { get; private set; }

        /// <summary>
        /// Kept lines are not rewrapped or trimmed to the new size here, while xterm.js reflows
        /// wrapped lines when the column count changes.
        /// </summary>
        public void Resize(int cols, int rows)
        {
            Cols = cols;
            Rows = rows;
        }

        public void Write(string text)
        {
            foreach (char ch in text)
            {
                switch (_state)
                {
                    case State.Escape:
                        _state = ch == '[' ? State.Csi : ch == ']' ? State.Osc : "()*+".IndexOf(ch) >= 0 ? State.Charset : State.Text;
                        break;
                    case State.Csi:
                        if (ch >= '@' && ch <= '~')
                        {
                            _state = State.Text;
                        }
                        break;
                    case State.Osc:
                        _state = ch == '\a' ? State.Text : ch == '\x1b' ? State.OscEscape : State.Osc;
                        break;
                    case State.OscEscape:
                    case State.Charset:
                        _state = State.Text;
                        break;
                    default:
                        WriteText(ch);
                        break;
                }
            }
        }

        /// <summary>All lines kept, scrollback included.</summary>
        public string[] Lines()
        {
            return _lines.Select(line => line.ToString()).ToArray();
        }

        /// <summary>The number of lines dropped from the top of the scrollback since the last call.</summary>
        public int TakeDropped()
        {
            int dropped = _dropped;
            _dropped = 0;
            return dropped;
        }

        /// <summary>The buffer's line at the top of the screen, as xterm's viewportY while the view follows the output.</summary>
        public int ViewportY => Math.Max(0, _lines.Count - Rows);

        /// <summary>
        /// <see cref="Rows"/> lines of the buffer from line <paramref name="first"/>, as xterm's
        /// getLine(y).translateToString(true) gives them: the cells written, without the empty ones after them.
        /// </summary>
        public IEnumerable<string> ReadRows(int first)
        {
            for (int i = first; i < first + Rows; i++)
            {
                yield return i < _lines.Count ? _lines[i].ToString() : string.Empty;
            }
        }

        private void WriteText(char ch)
        {
            switch (ch)
            {
                case '\x1b':
                    _state = State.Escape;
                    return;
                case '\r':
                    _col = 0;
                    return;
                case '\n':
                    LineFeed();
                    return;
                case '\b':
                    _col = Math.Max(0, _col - 1);
                    return;
                case '\t':
                    _col = Math.Min(Cols - 1, (_col / 8 + 1) * 8);
                    return;
            }

            if (ch < ' ' || ch == '\x7f')
            {
                return;
            }

            if (_col >= Cols)
            {
                LineFeed();
                _col = 0;
            }

            // Every UTF-16 char takes one cell here, while xterm.js gives wide characters such as
            // CJK two cells.
            StringBuilder line = _lines[_row];
            if (line.Length < _col)
            {
                line.Append(' ', _col - line.Length);
            }
            if (_col < line.Length)
            {
                line[_col] = ch;
            }
            else
            {
                line.Append(ch);
            }
            _col++;
        }

        private void LineFeed()
        {
            _row++;
            if (_row == _lines.Count)
            {
                _lines.Add(new StringBuilder());
            }
            if (_lines.Count > Rows + Scrollback)
            {
                _lines.RemoveAt(0);
                _row--;
                _dropped++;
            }
        }
    }
}
