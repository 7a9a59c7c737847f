/*
 * Shared mutable settings: the missing-number marker, the encryption switch and the encryption
 * key.
 */
using System;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class CommonInfo
    {
        public static double NA_NUMBER = Double.NaN;
        public static bool DATA_ENCRYPTION_ENABLE = true;
        public static string ENCRYPTION_KEY = null;
    }
}
