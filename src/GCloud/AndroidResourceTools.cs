/*
 * Looks up an Android resource ID by name and type through the native gcloud plugin, after
 * filtering the type.
 */
using System.Runtime.InteropServices;

namespace GCloud
{
    public class AndroidResourceTools
    {
        [DllImport(GCloudCommon.PluginName, CallingConvention = CallingConvention.Cdecl)]
        static extern int gcloud_utils_get_res_id([MarshalAs(UnmanagedType.LPStr)] string resName, [MarshalAs(UnmanagedType.LPStr)] string typeName);

        public static int GetResourceID(string resName, string typeName)
        {
            // Any type name that is not accepted returns 0 without calling native code.
            if (!AndroidResourceType.Valied(typeName))
            {
                return 0;
            }
            return gcloud_utils_get_res_id(resName, typeName);
        }
    }
}
