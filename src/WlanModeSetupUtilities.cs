/*
 * Keeps the HE-LTF size and the guard interval consistent in either direction: 4x LTF pairs with a
 * 3.2 µs guard interval, and 1x with 0.8 µs. Any other value leaves the other parameter unchanged.
 */
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public static class WlanModeSetupUtilities
    {
        public static void AdjustGuardInterval(IEnumParameter heLtfSize, IEnumParameter guardInterval)
        {
            if ((WlanHeLtfSize)heLtfSize.Value == WlanHeLtfSize.Ltf4x)
            {
                guardInterval.Value = WLANGuardInterval.Gi3_2us;
                return;
            }
            if ((WlanHeLtfSize)heLtfSize.Value == WlanHeLtfSize.Ltf1x)
            {
                guardInterval.Value = WLANGuardInterval.Gi0_8us;
            }
        }

        /// <summary>
        /// Mirrors AdjustGuardInterval so that either parameter can drive the other.
        /// </summary>
        public static void AdjustHeLtfSize(IEnumParameter guardInterval, IEnumParameter heLtfSize)
        {
            if ((WLANGuardInterval)guardInterval.Value == WLANGuardInterval.Gi3_2us)
            {
                heLtfSize.Value = WlanHeLtfSize.Ltf4x;
                return;
            }
            if ((WLANGuardInterval)guardInterval.Value == WLANGuardInterval.Gi0_8us)
            {
                heLtfSize.Value = WlanHeLtfSize.Ltf1x;
            }
        }
    }
}
