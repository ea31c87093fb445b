/*
 * Three operations for default values: Replace, Add and Remove.
 */
namespace GARDEZO.Common.Utils.List
{
    public enum DefaultValueOperation
    {
        Replace,
        Add,
        Remove
    }
}
