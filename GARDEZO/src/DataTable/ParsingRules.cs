/*
 * Classifies tables and modules by fixed numeric ranges, and every bound is inclusive.
 * CachedDataTableService uses IsTextTable to choose the language in cache keys and IsDynamicTable
 * to choose which entries to clear.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.DataTable
{
    public static class ParsingRules
    {
        public static bool IsTextTable(short table)
        {
            return table >= 430 && table <= 500;
        }

        public static bool IsVariableTable(short table)
        {
            // Matches only tables 79 and 80.
            return table >= 79 && table <= 80;
        }

        public static bool IsConstantTable(short table)
        {
            return table == 84;
        }

        public static bool IsEndingTable(short table)
        {
            // True for tables 79, 80, 84 and 430 through 500.
            return IsVariableTable(table) || IsConstantTable(table) || IsTextTable(table);
        }

        /// <summary>
        /// Checks if the given module-table combination is loadable, e.g. should be loaded from the binary-file.
        /// </summary>
        /// <param name="index">Index to check.</param>
        /// <returns>True, if the table is loadable. False, if table does not exist in binary-file and should not be loaded from there.</returns>
        public static bool IsLoadableTable(IMtReference index)
        {
            // False only for module 80 with a table from 14000 to 14999. For example, (80, 14500)
            // gives false and (81, 14500) gives true.
            return (index.Table < 14000 || index.Table > 14999 || index.Module != 80);
        }

        public static bool IsMenuTable(IMtrReference index)
        {
            // Takes an IMtrReference, unlike the other checks, and ignores the module entirely; it
            // matches tables 98–199 or 14000–20000.
            return (index.Table >= 98 && index.Table <= 199) ||
                   (index.Table >= 14000 && index.Table <= 20000);
        }

        public static bool IsChangeableTable(IMtReference index)
        {
            // Ignores the table. It returns true when the module falls in any listed range or
            // equals 73 or 145, and false otherwise. The range 172–299 is listed, so every module
            // IsDynamicTable accepts also counts as changeable.
            if ((index.Module < 40 || index.Module > 47) &&
                (index.Module < 55 || index.Module > 59) &&
                (index.Module < 75 || index.Module > 79) &&
                (index.Module < 80 || index.Module > 82) &&
                (index.Module < 85 || index.Module > 89) &&
                (index.Module < 95 || index.Module > 99) &&
                (index.Module < 135 || index.Module > 139) &&
                (index.Module < 140 || index.Module > 144) &&
                (index.Module != 145) &&
                (index.Module < 172 || index.Module > 299) &&
                (index.Module < 100 || index.Module > 104) &&
                (index.Module < 113 || index.Module > 121) &&
                (index.Module < 151 || index.Module > 157) &&
                (index.Module < 346 || index.Module > 350) &&
                (index.Module != 73))
            {
                return false;
            }
            return true;
        }

        public static bool IsDynamicTable(IMtReference index)
        {
            // This is the range ClearDynamicTablesFromCache uses to pick entries to evict.
            return  index.Module >= 172 && index.Module <= 299;
        }
    }
}
