// Stand-in for the host platform's graphs and drawing engine: Scale (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    /// <summary>
    /// Holds axis limits, styles and coordinate settings, plus a converter and an info object made
    /// with it that the owning control links to itself, so their conversions read that control's
    /// data and size.
    /// </summary>
    public class Scale
    {
        public float AperturePct { get; set; }
        public ScaleConvert CConvert { get; } = new ScaleConvert();
        public ScaleInfo CInfo { get; } = new ScaleInfo();
        public BriroDor.Graph.DrawEngine.Wpf.TrcCodeOrder CodeOrder { get; set; }
        public float EyeLength { get; set; }
        public double InputImpedance { get; set; }
        public bool IsAvgCalc { get; set; }
        public bool IsDbAutoAsPower { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcSclLimit LimitData { get; set; }
        public double PhaseCenter { get; set; }
        public double PhaseOffset { get; set; }
        public double PhaseWrap { get; set; }
        public double PolarXCenter { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcBaseType XAxisBaseStyle { get; set; }
        public double XAxisMax { get; set; }
        public double XAxisMin { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcPeakType XAxisPeakStyle { get; set; }
        public Keysight.SA.Data.YAxisType XAxisStyle { get; set; }
        public Keysight.SA.Data.XCoordType XCoordinate { get; set; }
        public double XDataMax { get; set; }
        public double XDataMin { get; set; }
        public Keysight.SA.Data.XAxisType XStyle { get; set; }
        public Keysight.SA.Data.BaseType YBaseStyle { get; set; }
        public BriroDor.Graph.DrawEngine.YCoordType YCoordinate { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcAxisCoord YImagCoordinate { get; set; }
        public double YMax { get; set; }
        public double YMin { get; set; }
        public Keysight.SA.Data.PeakType YPeakStyle { get; set; }
        public BriroDor.Graph.DrawEngine.Wpf.TrcAxisCoord YRealCoordinate { get; set; }
        public double YScaleFactor { get; set; }
        public Keysight.SA.Data.YAxisType YStyle { get; set; }
    }
}
