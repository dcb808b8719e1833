using BriroDor.Types;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Code counts and span limits shared by the code-span rules.
    /// </summary>
    public class CodeSpanUtility
    {
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        public const int BASE_CODE_LENGTH_UPLINK = 256;

        /// <summary>
        /// Width of the default and minimum code window, also used as the expand zoom width.
        /// </summary>
        public const int DEFAULT_CODE_RANGE = 64;

        public static int GetBaseCodeLength(RadioDevice deviceSelection)
        {
            return (deviceSelection == RadioDevice.Ms) ? BASE_CODE_LENGTH_UPLINK : BASE_CODE_LENGTH_DOWNLINK;
        }

        /// <summary>
        /// Shifts a window that crosses either end of 0 to baseCodeLength - 1 so it keeps 64 codes.
        /// Only one side is corrected, and the result assumes the window was 64 codes wide.
        /// </summary>
        public static void AdjustStartStopCodeNumberInRange(ref int startCodeNumber, ref int stopCodeNumber, int baseCodeLength)
        {
            if (startCodeNumber < 0)  // if the new start goes below 0, move it up to 0, and move the end up by the same amount 
            {
                startCodeNumber = 0;
                stopCodeNumber = DEFAULT_CODE_RANGE - 1;
            }
            else if (stopCodeNumber > baseCodeLength - 1) // if the new end goes above expected max code, move it down to the max code and move start down by the same amount
            {
                // Downlink example: the window becomes 448 to 511.
                startCodeNumber = baseCodeLength - DEFAULT_CODE_RANGE;
                stopCodeNumber = baseCodeLength - 1;
            }
        }
    }
}
