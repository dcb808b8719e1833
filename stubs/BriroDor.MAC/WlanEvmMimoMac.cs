// Stand-in for the host platform's measurement engines and signal processing: WlanEvmMimoMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanEvmMimoMac : WlanEvmMac
    {
        public void AttachRemoteTimeoutEventHandler(object handler, bool attach) { }
        public void ConfigRemoteRfAndBbIQAcqHandlers(object remoteEnabled) { }
        public int AccumulationCount { get; set; }
        public double ActAntThreshHold { get; set; }
        public double Actual_SampleInterval { get; set; }
        public float[] ChanMatrixList { get; set; }
        public float[] ChanMatrixSeg2List { get; set; }
        public int ChannelNumber { get; set; }
        public float[] ChannelResultList { get; set; }
        public float[] ChannelResultSeg2List { get; set; }
        public int ChannelStreamNumber { get; set; }
        public float[][] EqImplListArray { get; set; }
        public float[][] EqImplSeg2ListArray { get; set; }
        public float[][] FlatnessLowerLimitListArray { get; set; }
        public bool[] FlatnessPassFailStrm { get; set; }
        public bool[] FlatnessPassFailStrmSeg2 { get; set; }
        public float[][] FlatnessSeg2LowerLimitListArray { get; set; }
        public float[][] FlatnessSeg2UpperLimitListArray { get; set; }
        public float[][] FlatnessUpperLimitListArray { get; set; }
        public int[] FlatnessWorstMarginIndexStrm { get; set; }
        public int[] FlatnessWorstMarginIndexStrmSeg2 { get; set; }
        public double[] FlatnessWorstMarginStrm { get; set; }
        public double[] FlatnessWorstMarginStrmSeg2 { get; set; }
        public float[][] FreqRespListArray { get; set; }
        public float[][] FreqRespSeg2ListArray { get; set; }
        public bool MimoEvmMultiBurstDetect { get; set; }
        public bool MimoEvmMultiBurstFilterShort { get; set; }
        public BriroDor.Types.WlanMimoType MimoType { get; set; }
        public int Ofdm11AcMatrixType { get; set; }
        public float[][] OfdmEvmErrorVsCarrierVStrm { get; set; }
        public float[][] OfdmEvmErrorVsCarrierVStrmSeg2 { get; set; }
        public float[][] OfdmEvmErrorVsSymbolVChan { get; set; }
        public float[][] OfdmEvmErrorVsSymbolVChanSeg2 { get; set; }
        public float[][] OfdmEvmErrorVsSymbolVStrm { get; set; }
        public float[][] OfdmEvmErrorVsSymbolVStrmSeg2 { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] OfdmEvmMeasuredDataVStrm { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] OfdmEvmMeasuredDataVStrmSeg2 { get; set; }
        public float[][] SpectralFlatnessListArray { get; set; }
        public float[][] SpectralFlatnessSeg2ListArray { get; set; }
        public int StreamNumber { get; set; }
        public float[] StreamResultList { get; set; }
        public float[] StreamResultSeg2List { get; set; }
        public static bool _saveRawData { get; set; }
        public static bool _saveVsaData { get; set; }
        public static int _saveVsaDataType { get; set; }
    }
}
