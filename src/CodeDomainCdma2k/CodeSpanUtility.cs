using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    public class CodeSpanUtility
    {
        public const int BASE_CODE_LENGTH_DOWNLINK = 64;
        public const int BASE_CODE_LENGTH_UPLINK = 32;
        public const int DEFAULT_CODE_RANGE = 64;
        
        /// <summary>
        /// Uplink maps to 32 codes; every other RadioDevice value maps to 64.
        /// </summary>
        public static int GetBaseCodeLength(RadioDevice deviceSelection)
        {
            return deviceSelection == RadioDevice.Uplink ? BASE_CODE_LENGTH_UPLINK : BASE_CODE_LENGTH_DOWNLINK;
        }

        /// <summary>
        /// Pulls the start and stop code numbers back into 0..baseCodeLength - 1 using a window
        /// of up to 64 codes. Only the first rule that matches is applied.
        /// </summary>
        public static void AdjustStartStopCodeNumberInRange(ref int startCodeNumber, ref int stopCodeNumber,
            int baseCodeLength)
        {
            // A negative start resets the window to 0..63 whatever the stop value was.
            if (startCodeNumber < 0)
            {
                startCodeNumber = 0;
                stopCodeNumber = 63;
                return;
            }

            // Example: with baseCodeLength 64 and stop 70, the window becomes 0..63.
            if (stopCodeNumber > baseCodeLength - 1)
            {
                startCodeNumber = baseCodeLength > 64 ? baseCodeLength - 64 : 0;
                stopCodeNumber = baseCodeLength - 1;
                return;
            }
            
        }
    }
}
