// Stand-in for the host platform's command (SCPI) and UI layer: ResultTableIndex (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    // Positions of a measurement's results in its result table.
    public static class ResultTableIndex
    {
        public const int FreqErrResults = 0;
        public const int IQOffsetResults = 1;
        public const int PhaseBestFitTrace = 2;
        public const int PhaseTrace = 3;
        public const int PRACHPowerResults = 4;
        public const int RfEnvelopeTrace = 5;
        public const int RMSEVMResults = 6;
        public const int RMSMagErrResults = 7;
        public const int RMSPhaseErrResults = 8;
        public const int ScpiIndex1 = 9;
        public const int SlotABSResults = 10;
        public const int SlotDeltaResults = 11;
        public const int SlotPhaseDisconResults = 12;
        public const int SlotPhaseErrResults = 13;
        public const int SlotRelResults = 14;
    }
}
