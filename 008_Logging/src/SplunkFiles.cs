/*
 * Reads a whole text file into a list of lines and returns them in reverse order, so the file's
 * last line comes first.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Logging
{
    public class SplunkFiles
    {
        private static StreamReader CreateStream(string path)
        {
            // FileShare.ReadWrite lets the file be opened while another process still has it open
            // for writing.
            return new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        }

        public static List<string> ConvertLogFileToList(string path)
        {
            List<string> list;
            using (var stream = CreateStream(path))
            {
                list = ReadAllLines(stream);
            }
            // Reversing gives newest-first order for log files that append, which
            // HasRecentLineWithTag relies on for its early stop.
            list.Reverse();
            return list;
        }

        private static List<string> ReadAllLines(StreamReader stream)
        {
            var lines = new List<string>();
            string line;
            while ((line = stream.ReadLine()) != null)
            {
                lines.Add(line);
            }
            return lines;
        }
    }
}
