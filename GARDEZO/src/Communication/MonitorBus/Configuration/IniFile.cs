/*
 * Wraps the Win32 private-profile functions so that one INI file, whose path is fixed at
 * construction, can be written and read by section and key. Each call goes straight to kernel32,
 * so nothing is cached between reads and writes.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.MonitorBus.Configuration
{
    internal class IniFile
    {
        private string _path;

        // ReSharper disable once InconsistentNaming
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        internal string Path => _path;

        internal IniFile(string INIPath)
        {
            _path = INIPath;
        }

        internal void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, _path);
        }

        internal string IniReadValue(string Section, string Key)
        {
            var temp = new StringBuilder(255);
            // The buffer holds 255 characters, so longer values come back cut short. A missing
            // section or key returns the default passed in this call.
            GetPrivateProfileString(Section, Key, "", temp, 255, _path);
            return temp.ToString();
        }
    }
}
