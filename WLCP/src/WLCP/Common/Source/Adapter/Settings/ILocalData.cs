using System.Collections.Generic;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Platform_features;

namespace WLCP.Common.Source.Adapter.Settings
{
    /// <summary>
    /// The phone's small key-value store of user settings (Android: the default shared
    /// preferences, so the settings screen's preference keys read back here).
    /// </summary>
    public interface ILocalData
    {
        void Save(bool value, string key);

        /// <summary>
        /// Unset keys read as false.
        /// </summary>
        bool Read(string key);

        /// <summary>
        /// The app language tag ("en_GB" style); "en_GB" when none was saved.
        /// </summary>
        string ReadLanguage();

        void SaveLanguage(string language);

        void SaveStatusParamOrder(ICollection<string> value, string key);

        /// <summary>
        /// Null when nothing was saved.
        /// </summary>
        ICollection<string> LoadStatusParamOrder(string key);

        void SaveStatusGraphStyle(GraphStyle value, string key);

        GraphStyle LoadStatusGraphStyle(string key);

        void SetStatusGraphStyleNew(IList<IStatusParameterSortHelper> items, string key);

        /// <summary>
        /// Null when nothing was saved.
        /// </summary>
        List<IStatusParameterSortHelper> GetStatusGraphStyleNew(string key);
    }
}
