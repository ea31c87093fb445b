/*
 * Maps a drive's choice text to an option index, first by exact name and then by the option's
 * number written in invariant culture. ToName uses this to show the name and leaves text that
 * matches nothing unchanged.
 */
using System.Collections.Generic;
using System.Globalization;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Drives report a choice by its option name or by its number; both are matched.
    /// </summary>
    public class ChoiceConverter : IChoiceConverter
    {
        public int ToIndex(IList<INameValuePair> options, string value)
        {
            // Null options or a null value give -1, meaning no match.
            if (options == null || value == null)
            {
                return -1;
            }

            for (var i = 0; i < options.Count; i++)
            {
                if (options[i].Name == value)
                {
                    return i;
                }
            }

            // Names are checked first and are not trimmed. Only the number match trims, so " 2"
            // matches the option whose value is 2.
            for (var i = 0; i < options.Count; i++)
            {
                if (ToDeviceValue(options[i]) == value.Trim())
                {
                    return i;
                }
            }

            return -1;
        }

        public string ToName(IList<INameValuePair> options, string value)
        {
            var index = ToIndex(options, value);
            // For example, "7" with no option named 7 and no option numbered 7 stays "7".
            return index < 0 ? value : options[index].Name;
        }

        public string ToDeviceValue(INameValuePair option)
        {
            // Invariant culture keeps the number text the same whatever the phone's locale is.
            return option.Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
