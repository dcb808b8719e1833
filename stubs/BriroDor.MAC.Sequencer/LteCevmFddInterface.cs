// Stand-in for the host platform's measurement engines and signal processing: LteCevmFddInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class LteCevmFddInterface : LteCevmInterface
    {
        public bool BerDecoderEnable { get; set; }
        public int BerDecoderIter { get; set; }
        public BriroDor.Types.BerModFormatType BerDecoderModulation { get; set; }
        public int BerDecoderNRB { get; set; }
        public int BerDecoderTBS { get; set; }
        public bool BerEvmEnable { get; set; }
        public BriroDor.Types.BerFileFormatType BerFileFormat { get; set; }
        public bool BerFileIQSeparated { get; set; }
        public string BerFilePath { get; set; }
        public string BerFilename { get; set; }
        public string BerFilenameQ { get; set; }
        public bool BerInitialSyncAuto { get; set; }
        public int BerOpLength { get; set; }
        public BriroDor.Types.BerOperationType BerOperation { get; set; }
        public int BerOsr { get; set; }
        public BriroDor.Types.BerPNDataType BerPNData { get; set; }
        public bool BerPNSyncAuto { get; set; }
        public int BerPNSyncInitState { get; set; }
        public bool EnableBer { get; set; }
    }
}
