// Stand-in for the host platform's measurement engines and signal processing: CustomOfdm (BriroDor.MAC),
// the OFDM demodulator of up to eight component carriers. A plain stand-in: for each carrier of its
// demodulation list it acquires the simulated input around the carrier's frequency (its IQ, power and
// frequency offset) and fills the outputs an ideal OFDM signal gives (no modulation error; the residual
// error is the noise of the band), raises DoTraceUpdateOnChanged per carrier, then Completed.
namespace BriroDor.MAC
{
    public class CustomOfdm : Keysight.SA.FrameworkCommon.MccMacIQMeasBase
    {
        public event System.Action<int> DoTraceUpdateOnChanged;
        public System.Collections.Generic.List<object> AcqConfigs { get; set; } = new System.Collections.Generic.List<object>();
        public double ActualAquisitionTime { get; set; }
        public object[] BebopOutputList { get; set; } = new object[8];
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public new string DataSourceLocation { get; set; }
        public new BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public new BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public System.Collections.Generic.List<object> DemodSettings { get; set; } = new System.Collections.Generic.List<object>();
        public new Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; } = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public new string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }

        private volatile bool _aborted;
        private const int Points = 1000;

        public override void Setup() { _aborted = false; }
        public override void Abort() { _aborted = true; }

        public override void Execute()
        {
            _aborted = false;
            for (int i = 0; i < DemodSettings.Count && !_aborted; i++)
            {
                var demod = DemodSettings[i] as BriroDor.Types.CustomOfdmDemodSetting;
                var acq = i < AcqConfigs.Count ? AcqConfigs[i] as BriroDor.MAC.Msr.IQAcqConfigWithAtten : null;
                if (demod == null || demod.CcNum < 0 || demod.CcNum >= BebopOutputList.Length) continue;
                double center = acq?.CenterFrequency ?? CenterFrequency, band = acq != null && acq.IFBW > 0 ? acq.IFBW : 10e6;
                double rate = demod.OfdmSystemSampleFrequency > 0 ? demod.OfdmSystemSampleFrequency : band * 1.25;
                float[] iq = SimulatedIq.Samples(center, rate, Points);
                IqRawData.CopyFrom(iq);
                ActualAquisitionTime = acq != null && acq.AcquisitionTime > 0 ? acq.AcquisitionTime : Points / rate;
                // The measured constellation is the acquired tone normalised to unit power; an ideal signal's reference is the same.
                var points = new float[2 * 100];
                double scale = 0;
                for (int k = 0; k < Points; k++) scale += iq[2 * k] * iq[2 * k] + iq[2 * k + 1] * iq[2 * k + 1];
                scale = scale > 0 ? System.Math.Sqrt(Points / scale) : 0;
                for (int k = 0; k < points.Length; k++) points[k] = (float)(iq[k] * scale);
                double residual = SimulatedIq.NoiseToSignal(center, band);
                float evm = (float)(100 * System.Math.Sqrt(residual));
                BebopOutputList[demod.CcNum] = new BriroDor.Application.CustomOfdmBebopOutput
                {
                    FOfdmMeasV = points,
                    FOfdmReferenceV = (float[])points.Clone(),
                    FOfdmEvmV = new[] { evm },
                    FOfdmPeakEvmV = new[] { evm },
                    FOfdmPilotEvmV = new[] { evm },
                    FOfdmDataEvmV = new[] { evm },
                    FOfdmPmblEvmV = new[] { evm },
                    FOfdmFreqError = SimulatedIq.OffsetHz(center, band),
                    FOfdmSymClkError = new[] { 0.0 },
                    FOfdmCpe = new[] { 0f },
                    FOfdmSyncCorrection = 0,
                    FOfdmIqOffset = new[] { residual },
                    FOfdmIqQuadError = new[] { 0f },
                    FOfdmIqGainImb = new[] { 0f },
                    FOfdmIqTimeSkew = new[] { 0f },
                    FOfdmBurstInfoV = new float[0],
                    Users = demod.Users ?? "",
                };
                DoTraceUpdateOnChanged?.Invoke(demod.CcNum);
            }
            if (!_aborted) OnCompleted();
        }
    }
}
