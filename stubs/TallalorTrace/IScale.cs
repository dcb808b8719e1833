// Stand-in for the host platform's VSA engine: IScale (TallalorTrace).
namespace TallalorTrace
{
    public interface IScale
    {
        double YScaleFactor { get; set; }
        TallalorTrace.TrcXCoord XCoordinate { get; set; }
        double PhaseOffset { get; set; }
        double PhaseCenter { get; set; }
        bool IsAvgCalc { get; set; }
        float EyeLength { get; set; }
        TallalorTrace.TrcSclLimit LimitData { get; set; }
        float AperturePct { get; set; }
        TallalorTrace.TrcBaseType YBaseStyle { get; set; }
        double YMin { get; set; }
        TallalorTrace.TrcYCoord YCoordinate { get; set; }
        TallalorTrace.TrcYAxisStyle YStyle { get; set; }
        double PhaseWrap { get; set; }
        double PolarXCenter { get; set; }
        TallalorTrace.TrcXAxisStyle XStyle { get; set; }
        TallalorTrace.TrcCodeOrder CodeOrder { get; set; }
        double YMax { get; set; }
        TallalorTrace.TrcPeakType YPeakStyle { get; set; }
        double InputImpedance { get; set; }
    }
}
