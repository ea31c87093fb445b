using System;
using System.Collections.Generic;
using System.IO;

namespace GARDEZO.Common.Utils.Ini
{
    /// <summary>
    /// INI text parsed from memory: "[Section]" lines open a section, "Key=Value" lines fill it.
    /// Section and key names ignore case, as in Windows profile files. Text from the comment
    /// delimiter to the end of a line is ignored, and a key given twice keeps its first value.
    /// </summary>
    public class IniFile
    {
        private readonly Dictionary<string, Dictionary<string, string>> _sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The content is read as UTF-8 unless it starts with another byte order mark.
        /// </summary>
        public IniFile(byte[] content, string commentDelimiter)
        {
            Dictionary<string, string> section = null;
            using (var reader = new StreamReader(new MemoryStream(content)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var commentStart = string.IsNullOrEmpty(commentDelimiter) ? -1 : line.IndexOf(commentDelimiter, StringComparison.Ordinal);
                    if (commentStart >= 0)
                    {
                        line = line.Substring(0, commentStart);
                    }
                    line = line.Trim();

                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        var name = line.Substring(1, line.Length - 2).Trim();
                        if (!_sections.TryGetValue(name, out section))
                        {
                            section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            _sections.Add(name, section);
                        }
                        continue;
                    }

                    // Lines before the first section and lines without '=' carry no entry.
                    var separator = line.IndexOf('=');
                    if (section == null || separator <= 0)
                    {
                        continue;
                    }

                    var key = line.Substring(0, separator).Trim();
                    if (!section.ContainsKey(key))
                    {
                        section.Add(key, line.Substring(separator + 1).Trim());
                    }
                }
            }
        }

        /// <summary>
        /// The value of the key, or null when the section or key is missing.
        /// </summary>
        public string this[string section, string key] => GetValue(section, key);

        /// <summary>
        /// The value of the key, or null when the section or key is missing.
        /// </summary>
        public string GetValue(string section, string key)
        {
            Dictionary<string, string> entries;
            string value;
            return section != null && key != null && _sections.TryGetValue(section, out entries) && entries.TryGetValue(key, out value)
                ? value
                : null;
        }

        /// <summary>
        /// The value as an integer, or 0 when it is missing or not a whole number.
        /// </summary>
        public int GetInteger(string section, string key)
        {
            int value;
            return int.TryParse(GetValue(section, key), out value) ? value : 0;
        }
    }
}
