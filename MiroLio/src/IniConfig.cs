/*
 * Reads and writes keys in one INI file that is held only as a list of text lines. Each public
 * call takes the static lock, loads the whole file with ReadLines, finds the section header with
 * FindSection and the key line with FindIdent, and then returns the text after the '=' or edits
 * the list and writes every line back. Nothing is cached, so the next read by any instance sees a
 * write at once.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MiroLio
{
    /// <summary>
    /// 程序配置文件（INI）
    /// The program's one INI file, beside the executable with the executable's name and the ".ini"
    /// extension. Every call reads the file again and every write saves it at once, so instances
    /// share what the others wrote; one static lock makes it safe from several threads.
    /// </summary>
    public class IniConfig
    {
        /// <summary>
        /// Static, so all instances wait on the same lock; ReadInteger needs no lock of its own
        /// because it reads through ReadString.
        /// </summary>
        private static readonly Object lockIni = new Object();
        private string fileName;

        public IniConfig()
        {
            // Same folder and base name as the executable: C:\App\Tool.exe gives C:\App\Tool.ini.
            fileName = Path.ChangeExtension(System.Windows.Forms.Application.ExecutablePath, ".ini");
        }

        public string ReadString(string section, string ident, string defaultValue)
        {
            lock (lockIni)
            {
                List<string> lines = ReadLines();
                int index = FindIdent(lines, section, ident);
                if (index < 0) return defaultValue;
                string line = lines[index];
                // The value is everything after the first '=', trimmed, so "Path = a=b " yields
                // "a=b"; FindIdent only returns lines that contain an '='.
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        public int ReadInteger(string section, string ident, int defaultValue)
        {
            int result;
            // A missing key makes ReadString return null, which TryParse rejects, so a missing,
            // empty or non-numeric value gives defaultValue.
            if (int.TryParse(ReadString(section, ident, null), out result)) return result;
            return defaultValue;
        }

        public void WriteString(string section, string ident, string value)
        {
            lock (lockIni)
            {
                List<string> lines = ReadLines();
                int index = FindIdent(lines, section, ident);
                if (index >= 0)
                {
                    // The whole line is rebuilt, so its old indentation and the spaces around '='
                    // are lost.
                    lines[index] = ident + "=" + value;
                }
                else
                {
                    // A missing key goes at the end of its section, a missing section at the end of
                    // the file.
                    int sectionIndex = FindSection(lines, section);
                    if (sectionIndex < 0)
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(ident + "=" + value);
                    }
                    else
                    {
                        // For ["[A]","x=1","","[B]"] and a new key in A, end walks forward to 3 at
                        // [B] and then steps back over the blank line to 2. The key lands right
                        // after x=1, and the blank separator stays before [B].
                        int end = sectionIndex + 1;
                        while (end < lines.Count && !IsSection(lines[end])) end++;
                        while (end > sectionIndex + 1 && lines[end - 1].Trim().Length == 0) end--;
                        lines.Insert(end, ident + "=" + value);
                    }
                }
                File.WriteAllLines(fileName, lines.ToArray());
            }
        }

        #region Private Functions

        private List<string> ReadLines()
        {
            // A file that doesn't exist reads as empty, so reads return their defaults and the
            // first write creates the file.
            if (!File.Exists(fileName)) return new List<string>();
            return new List<string>(File.ReadAllLines(fileName));
        }

        private static bool IsSection(string line)
        {
            string s = line.Trim();
            return s.StartsWith("[") && s.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                // Trim('[', ']') strips every bracket at both ends, the name is compared
                // case-insensitively, and the first matching header wins.
                if (IsSection(lines[i]) && string.Equals(lines[i].Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindIdent(List<string> lines, string section, string ident)
        {
            int sectionIndex = FindSection(lines, section);
            if (sectionIndex < 0) return -1;
            for (int i = sectionIndex + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                int pos = lines[i].IndexOf('=');
                // pos > 0 skips lines that begin with '=', and a leading ';' marks a comment even
                // when the line holds the key.
                if (pos > 0 && !lines[i].TrimStart().StartsWith(";")
                    && string.Equals(lines[i].Substring(0, pos).Trim(), ident, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion
    }
}
