using System.Text;
namespace DorviFen.Common.Converters.Helper
{
    /// <summary>
    /// The string utility
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// The new line string
        /// </summary>
        private const string NewLine = "\r\n";

        /// <summary>
        ///     Wrap the lines
        /// </summary>
        /// <param name="text">
        ///     the source string
        /// </param>
        /// <param name="width">
        ///     the max width of characters in a line
        /// </param>
        /// <returns>
        ///  the wrapped string
        /// </returns>
        public static string WordWrap(string text, int width)
        {
            // A width below 1 returns the text unchanged, even when it is null. With any other
            // width, a null text throws at text.Length.
            if (width < 1)
            {
                return text;
            }

            int position = 0;
            StringBuilder stringBuilder = new StringBuilder();
            int lineEnd;
            int nextLineStart;
            while (position < text.Length)
            {
                // Only "\r\n" ends a line. A lone "\n" stays inside the line and counts toward its
                // width.
                lineEnd = text.IndexOf(NewLine, position);
                if (lineEnd == -1)
                {
                    nextLineStart = (lineEnd = text.Length);
                }
                else
                {
                    nextLineStart = lineEnd + NewLine.Length;
                }

                // Every piece gets "\r\n" appended, including the last, and empty lines stay
                // empty. For example, "aaa bbb ccc" at width 7 gives "aaa\r\nbbb ccc\r\n".
                if (lineEnd > position)
                {
                    int length;
                    do
                    {
                        length = lineEnd - position;
                        if (length > width)
                        {
                            length = BreakLine(text, position, width);
                        }

                        stringBuilder.Append(text, position, length);
                        stringBuilder.Append(NewLine);
                        position += length;
                        // Whitespace at a break point is dropped, so the next piece starts at a
                        // word.
                        while (position < lineEnd && char.IsWhiteSpace(text[position]))
                        {
                            position++;
                        }
                    }
                    while (lineEnd > position);
                }
                else
                {
                    stringBuilder.Append(NewLine);
                }

                position = nextLineStart;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        ///     Break the lines
        /// </summary>
        /// <param name="text">
        ///     the source string
        /// </param>
        /// <param name="pos">
        ///     the break point
        /// </param>
        /// <param name="max">
        ///     the max width of characters in a line
        /// </param>
        /// <returns>
        ///     the actual break point
        /// </returns>
        public static int BreakLine(string text, int pos, int max)
        {
            // Looks for the last whitespace within the first max characters; the caller guarantees
            // that many exist. If there is none, the word is cut hard at max. Otherwise the
            // whitespace before the break is left out of the returned length.
            int index = max - 1;
            while (index >= 0 && !char.IsWhiteSpace(text[pos + index]))
            {
                index--;
            }

            if (index < 0)
            {
                return max;
            }

            while (index >= 0 && char.IsWhiteSpace(text[pos + index]))
            {
                index--;
            }

            return index + 1;
        }
    }
}
