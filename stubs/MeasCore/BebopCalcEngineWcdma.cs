// Stand-in for the host platform's services: BebopCalcEngineWcdma (MeasCore).
namespace MeasCore
{
    /// <summary>
    /// WCDMA engine settings held as plain stored auto-properties.
    /// </summary>
    public class BebopCalcEngineWcdma : global::BriroDor.MAC.BebopCalcEngine
    {
        public int MeasOffset { get; set; }
        public bool ScrambleCodeAuto { get; set; }
        public int ScrambleCodeType { get; set; }
        public double SignalChipRate { get; set; }
        public bool SttdMode { get; set; }
        public int TotalSlots { get; set; }
    }
}
