// Stand-in for the host platform's measurement engines and signal processing: EvmQInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class EvmQInterface : MeasInterfaceBase
    {
        public float QpskEvmAlpha { get; set; }
        public int QpskEvmCodeWordLength { get; set; }
        public string QpskEvmFlexModulationFormat { get; set; }
        public string QpskEvmMeasFilterType { get; set; }
        public bool QpskEvmPreFrequencyEstimationFlag { get; set; }
        public string QpskEvmRefFilterType { get; set; }
        public bool QpskEvmResultIQOffset { get; set; }
        public int QpskEvmResultLengthInSymbol { get; set; }
        public int QpskEvmSamplesPerSymbol { get; set; }
        public BriroDor.MAC.QpskEvmEnum.SpectralInversionType QpskEvmSpectralInversionFlag { get; set; }
        public string QpskEvmStandardSetup { get; set; }
        public float QpskEvmSymbolRate { get; set; }
        public int QpskEvmSyncMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType QpskFilterShape { get; set; }
        public double QpskFreqErrorLimit { get; set; }
        public double QpskRmsEvmLimit { get; set; }
    }
}
