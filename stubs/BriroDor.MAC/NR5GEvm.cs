// Stand-in for the host platform's measurement engines and signal processing: NR5GEvm (BriroDor.MAC), the 5G NR
// modulation analysis engine. A plain stand-in: it demodulates nothing; for each carrier it is given it fills
// what the measurement reads with what an ideal OFDM signal gives (QPSK points on the reference, no error,
// no I/Q impairment) and the frequency error of the simulated carrier against the carrier's tuning, then
// tells the measurement that carrier's results are there.
namespace BriroDor.MAC
{
    public class NR5GEvm : Keysight.SA.FrameworkCommon.MccMacIQMeasBase
    {
        const int Points = 1200;

        public override void Execute()
        {
            var outputs = new object[16];
            for (int i = 0; i < DemodSettings.Count; i++)
            {
                int cc = DemodSettings[i] is BriroDor.InstConfInterfaces.NR5GEvmDemodSetting setting ? setting.CcNum : i;
                double center = i < AcqConfigs.Count && AcqConfigs[i] is BriroDor.MAC.Msr.IQAcqConfigWithAtten acq ? acq.CenterFrequency : 0;
                float[] points = IdealModulation.PskSymbols(Points, 4);
                outputs[cc] = new Keysight.Ccl.Api.UI.NR5GEvmBebopOutput
                {
                    FOfdmMeasV = points, FOfdmReferenceV = (float[])points.Clone(),
                    FOfdmEvmV = new float[1], FOfdmPeakEvmV = new float[1], FOfdmPilotEvmV = new float[1], FOfdmDataEvmV = new float[1], FOfdmPmblEvmV = new float[1],
                    FOfdmFreqError = IdealModulation.FrequencyErrorHz(center),
                    FOfdmSymClkError = new double[1], FOfdmCpe = new float[1], FOfdmSyncCorrection = 0,
                    FOfdmIqOffset = new[] { System.Math.Pow(10, IdealModulation.NoOffsetDb / 10) },
                    FOfdmIqQuadError = new float[1], FOfdmIqGainImb = new float[1], FOfdmIqTimeSkew = new float[1],
                    FOfdmBurstInfoV = new float[0],
                };
                IqRawData = IdealModulation.Segment(IqRawData, IdealModulation.Scaled(points, IdealModulation.PowerDbm(center, 100e6)));
                ActualAquisitionTime = Points / 122.88e6;
                BebopOutputList = outputs;
                DoTraceUpdateOnChanged?.Invoke(cc);
            }
            BebopOutputList = outputs;
            OnCompleted();
        }
        public event System.Action<int> DoTraceUpdateOnChanged;
        public System.Collections.Generic.List<object> AcqConfigs { get; set; } = new System.Collections.Generic.List<object>();
        public double ActualAquisitionTime { get; set; }
        public object[] BebopOutputList { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public System.Collections.Generic.List<object> DemodSettings { get; set; } = new System.Collections.Generic.List<object>();
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
    }
}
