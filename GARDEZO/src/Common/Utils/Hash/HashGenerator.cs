/*
 * Folds ints into one hash, starting at 23 and computing hash*31+value for each; Generate(1,2)
 * gives 22136.
 */
namespace GARDEZO.Common.Utils.Hash
{
    public static class HashGenerator
    {
        public static int Generate(params int[] values)
        {
            var hash = 23;
            foreach (var value in values)
            {
                hash = hash * 31 + value;
            }
            return hash;
        }
    }
}
