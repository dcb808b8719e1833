using BriroDor.Utils;
using BriroDor.LogicalLicenseInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Bluetooth licensing related helper methods.
    /// </summary>
    public static class BluetoothUtilities
    {
        /// <summary>
        /// Determines if BT licensed.
        /// </summary>
        /// <param name="type">BT library</param>
        /// <returns>Whether BT library is licensed</returns>
        public static bool IsLicensed(BluetoothType type)
        {
            // Licence check is keyed by the "Bluetooth" flag plus the requested library type.
            return LicenseUtil.IsFlagLicensed("Bluetooth", type);
        }
    }
}
