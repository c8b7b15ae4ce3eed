/*
 * Compares two texts line by line, stops at the first difference, and returns either a one-line
 * description of the mismatch or "OK".
 */
using System;
using System.IO;

namespace AppRunner
{
    class Diff
    {
        public bool AreFilesIdentical(TextReader expected, TextReader actual, out String diagnostics)
        {
            String expectedLine;
            String actualLine;
            int lineNum = 0;

            // The non-short-circuit & reads one line from both readers on every pass, so when one
            // text ends, the other's line is still known. For example, with 2 expected lines and 3
            // actual lines, the third pass gives expectedLine null and actualLine the third line.
            while((expectedLine = expected.ReadLine()) != null & (actualLine = actual.ReadLine()) != null)
            {
                if(expectedLine != actualLine)
                {
                    // Pre-incrementing gives the 1-based number of the differing line.
                    diagnostics = HandleNonEqualLines(expectedLine, actualLine, ++lineNum);
                    return false;
                }
                lineNum++;
            }
            if(expectedLine == null && actualLine == null)
            {
                diagnostics = FilesAreIdentical();
                return true;
            }
            // At this point lineNum equals the count of matching lines. In the example above it is
            // 2, which yields "unexpected lines (2)".
            diagnostics = HandleNonEqualLines(expectedLine, actualLine, lineNum);
            return false;
        }

        string HandleNonEqualLines(string expected, string actual, int lineNum)
        {
            if(expected == null)
            {
                return String.Format("Ouput contains unexpected lines ({0})", lineNum);
            }
            if (actual == null)
            {
                return String.Format("More lines was expected ({0})", lineNum);
            }

            return String.Format("Different line was found - line number: {0}{1}  Expeceted:\"{2}\"{3}  Actual:\"{4}\"", lineNum, Environment.NewLine, expected, Environment.NewLine, actual);

        }
        string FilesAreIdentical()
        {
            return "OK";
        }
    }
}
