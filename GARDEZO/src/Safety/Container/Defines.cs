/*
 * Fixed lengths of safety container fields, from 4 for the version up to 128 for each comment.
 */
namespace GARDEZO.Safety.Container
{
    internal static class Defines
    {
        public const int NameLength = 32;
        public const int FieldbusAddressLength = 16;
        public const int TimeLength = 8;
        public const int ValidationCommentLength = 128;
        public const int VerificationCommentLenght = 128;
        public const int TypeLength = 8;
        public const int VersionLength = 4;
    }
}
