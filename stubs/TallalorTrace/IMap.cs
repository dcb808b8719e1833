// Stand-in for the host platform's VSA engine: IMap (TallalorTrace).
namespace TallalorTrace
{
    public interface IMap
    {
        TallalorTrace.TrcMapColorType ColorType { get; set; }
        int FirstScan { get; set; }
        bool IsFirstScanFixed { get; set; }
        void Clear();
        short Enhance { get; set; }
        TallalorTrace.TrcMapType Appearance { get; set; }
        bool IsHeightFixed { get; set; }
        short ColorCount { get; set; }
        uint MkrColor { get; set; }
        double Height { get; set; }
        uint ScanColor { get; set; }
        int MaxScans { get; set; }
        int LastScan { get; set; }
        bool IsScanSelect { get; set; }
        double Threshold { get; set; }
        bool IsSumContinuous { get; set; }
        bool IsSumScaleAuto { get; set; }
        int SumScaleMax { get; set; }
        int SumScaleMin { get; set; }
        void SumScaleMinMax(int min, int max);
        short SumDataBytes { get; set; }
    }
}
