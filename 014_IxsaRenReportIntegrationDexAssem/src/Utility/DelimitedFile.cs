/*
 * Guesses which of the given delimiter characters a text file uses by counting each one outside
 * quoted fields over the first rowCount lines, stopping early at end of file. The highest count
 * wins, and a tie goes to the delimiter listed first. The result is '\0' when none occurred or
 * rowCount is zero or less, and an empty delimiters array makes Max throw.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace IxsaRen.ReportIntegration.DexAssembly.Utility
{
    static class DelimitedFile
    {
        static internal char DetectDelimiter(string pathname, int rowCount, params char[] delimiters)
        {
            using (TextReader tr = File.OpenText(pathname))
            {
                IList<char> delimiterList = delimiters.ToList();
                IList<int> counters = new int[delimiterList.Count];
                int c;
                bool inEmbeddedSection = false;
                // True at the start of a field (file start, after a newline or after a delimiter);
                // only there does a quote open a quoted section.
                bool sectionEnd = true;
                for (int row = 0; row < rowCount; )
                {
                    c = tr.Read();
                    if (c == -1)
                    {
                        row = rowCount;
                        continue;
                    }
                    // A newline inside quotes does not end a row.
                    if (c == '\n')
                    {
                        if (!inEmbeddedSection)
                        {
                            row++;
                            sectionEnd = true;
                            continue;
                        }
                    }
                    else if (c == '"')
                    {
                        if (inEmbeddedSection)
                        {
                            // Inside quotes a doubled "" is an escaped quote and keeps the section
                            // open; a single quote closes it.
                            if (tr.Peek() == '"')
                            {
                                tr.Read();
                            }
                            else
                            {
                                inEmbeddedSection = false;
                            }
                        }
                        else if (sectionEnd)
                        {
                            inEmbeddedSection = true;
                        }
                    }
                    else if (!inEmbeddedSection)
                    {
                        int i = delimiterList.IndexOf((char)c);
                        if (i > -1)
                        {
                            counters[i]++;
                            sectionEnd = true;
                            continue;
                        }
                    }
                    if (sectionEnd)
                    {
                        sectionEnd = false;
                    }
                }
                // Example: candidates ',' and ';' on the line a,"b;c",d give counts 2 and 0, so
                // ',' is returned.
                int max = counters.Max();
                return max == 0 ? '\0' : delimiterList[counters.IndexOf(max)];
            }
        }
    }
}
