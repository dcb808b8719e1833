/*
 * Declares time-slot, trigger and modulation labels as string constants. The slot labels run from
 * "TS 0" to "TS 6", plus "DwPTS" and "UpPTS".
 */
namespace BriroDor.Measurements
{
    public class TdscdmaNameStringModeSetupMessage
    {
        #region no-error
        public const string TimesSlot0 = "TS 0";
        public const string TimesSlot1 = "TS 1";
        public const string TimesSlot2 = "TS 2";
        public const string TimesSlot3 = "TS 3";
        public const string TimesSlot4 = "TS 4";
        public const string TimesSlot5 = "TS 5";
        public const string TimesSlot6 = "TS 6";
        public const string TimesSlotDwPTS = "DwPTS";
        public const string TimesSlotUpPTS = "UpPTS";

        /// <summary>
        /// DwPTS and UpPTS repeat the values of TimesSlotDwPTS and TimesSlotUpPTS, so either pair
        /// compares equal.
        /// </summary>
        public const string DwPTS = "DwPTS";
        public const string UpPTS = "UpPTS";


        public const string Trigger = "Trigger";
        public const string Auto = "Auto";

        public const string QPSK = "QPSK";
        public const string PSK8 = "8PSK";
        public const string QAM16 = "16QAM";
        public const string QAM64 = "64QAM";
        #endregion
    }
}
