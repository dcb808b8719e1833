// Stand-in for the host platform's measurement engines and signal processing: RefCarrier (BriroDor.MAC.Sem).
namespace BriroDor.MAC.Sem
{
    public class RefCarrier
    {
        public class CarrierParameter
        {
            public int CarrierTableIndex { get; set; }
            public double CenterFrequency { get; set; }
            public double FilterAlpha { get; set; }
            public bool FilterState { get; set; }
            public double IntegBW { get; set; }
            public int ResultReferenceIndex { get; set; }
            public double Span { get; set; }
            public CarrierParameter() { }
        }
        public BriroDor.Types.AcquisitionTech AcqTech { get; set; }
        public object AverageType { get; set; }
        public int CalcRefTraceLength { get; set; }
        public System.Collections.Generic.List<BriroDor.MAC.Sem.RefCarrier.CarrierParameter> CarrierParameters { get; set; }
        public double CenterFrequency { get; set; }
        public BriroDor.MAC.Sem.FilterType FilterType { get; set; }
        public double IntegBW { get; set; }
        public Agilent.Physics.LOMode LoMode { get; set; }
        public double NoiseBWRatio { get; set; }
        public double PeakRef { get; set; }
        public BriroDor.MAC.Sem.PowerReferenceTypeEnum PowerReferenceType { get; set; }
        public double PsdRef { get; set; }
        public double PwrRef { get; set; }
        public BriroDor.GPSA.Rules.ISweepTimeRule ResBW { get; set; }
        public double Span { get; set; }
        public double SweepTime { get; set; }
        public bool SweepTimeState { get; set; }
        public double VideoBW { get; set; }
        public RefCarrier() { }
    }
}
