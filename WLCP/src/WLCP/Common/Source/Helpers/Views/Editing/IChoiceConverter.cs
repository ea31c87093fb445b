using System.Collections.Generic;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Maps a choice parameter's value to its option and back.
    /// </summary>
    public interface IChoiceConverter
    {
        /// <summary>
        /// Index of the option the value names (by option name, else by option number); -1 when none.
        /// </summary>
        int ToIndex(IList<INameValuePair> options, string value);

        /// <summary>
        /// The option's name, or the value itself when no option matches.
        /// </summary>
        string ToName(IList<INameValuePair> options, string value);

        /// <summary>
        /// The value written to the drive for the option: its number.
        /// </summary>
        string ToDeviceValue(INameValuePair option);
    }
}
