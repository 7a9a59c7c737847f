/*
 * Holds the version string written as each payload's "version" field.
 */
namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    class LocalShared
    {
        internal static string ASSET_WRAPPER_VERSION = "v0.5.2";
       
    }
}
