// Stands in for the framework resources of Mono.Android (Android.Resource, android.R) and Android.Manifest.
namespace Android
{
    /// <summary>Ids of the framework's own resources.</summary>
    public sealed class Resource
    {
        /// <summary>
        /// Only these few framework ids are defined here, while android.R.id holds many more.
        /// </summary>
        public sealed class Id
        {
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Content = 0x01020002;
            public const int Custom = 0x0102002b;
            public const int List = 0x0102000a;
            public const int Message = 0x0102000b;
            public const int Text1 = 0x01020014;
            public const int Title = 0x01020016;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleSpinnerItem = 0x01090008;
        }

        public sealed class String
        {
            public const int Cancel = 0x01040000;
            public const int Ok = 0x0104000a;
        }
    }

    /// <summary>Names from the framework's manifest.</summary>
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
