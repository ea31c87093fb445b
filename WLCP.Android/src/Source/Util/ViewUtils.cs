/*
 * Reports whether the device is a tablet by reading the isTablet boolean resource from the given
 * context.
 */
using Android.Content;

namespace WLCP.Android.Source.Util
{
    public class ViewUtils
    {
        private readonly Context _context;

        public ViewUtils(Context context)
        {
            _context = context;
        }

        public bool IsTablet => _context.Resources.GetBoolean(Resource.Boolean.isTablet);
    }
}
