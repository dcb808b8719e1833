/*
 * Supplies the base code length for a device, which is 256 for uplink and 512 for any other
 * selection, and shifts a 64-code window back inside that range.
 */
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class CodeSpanUtility
    {
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        public const int BASE_CODE_LENGTH_UPLINK = 256;
        public const int DEFAULT_CODE_RANGE = 64;

        public static int GetBaseCodeLength(RadioDevice deviceSelection)
        {
            int baseCodeLength = (deviceSelection == RadioDevice.UL) ? BASE_CODE_LENGTH_UPLINK : BASE_CODE_LENGTH_DOWNLINK;
            return baseCodeLength;
        }

        /// <summary>
        /// Only one edge is corrected, and the start edge is checked first. A window already in
        /// range is left unchanged. A start of -5 becomes 0..63, and a stop of 520 on downlink
        /// becomes 448..511.
        /// </summary>
        public static void AdjustStartStopCodeNumberInRange(ref int startCodeNumber, ref int stopCodeNumber, int baseCodeLength)
        {
            if (startCodeNumber < 0)
            {
                startCodeNumber = 0;
                stopCodeNumber = DEFAULT_CODE_RANGE - 1;
                return;
            }
            if (stopCodeNumber > baseCodeLength - 1)
            {
                startCodeNumber = baseCodeLength - DEFAULT_CODE_RANGE;
                stopCodeNumber = baseCodeLength - 1;
                return;
            }
        }
    }
}
