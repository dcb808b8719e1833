// Stand-in for the host platform's program: the modes the start knows, each with its name, its MeasMode,
// the set-up state factories of src/ that its application adds, the constructor arguments the mode gives, and
// its measurements (the SCPI name of :CONFigure and the class of src/ that the host creates for it).
using System.Collections.Generic;
using BriroDor.Measurements;

namespace Host
{
    public sealed class Mode
    {
        public string Name;
        public MeasMode MeasMode;
        public System.Type[] SetUpFactories = new System.Type[0];
        public Dictionary<string, object> Arguments = new Dictionary<string, object>();
        public Entry[] Measurements = new Entry[0];
    }

    public sealed class Entry
    {
        public readonly string ScpiName, TypeName;
        public Entry(string scpiName, string typeName) { ScpiName = scpiName; TypeName = typeName.StartsWith("Keysight.") ? typeName : "BriroDor.Measurements." + typeName; }
    }

    public static class Modes
    {
        public static readonly Mode[] All =
        {
            new Mode
            {
                Name = "SA", MeasMode = MeasMode.SAMS,
                Measurements = new[]
                {
                    new Entry("SA", "GPSAMeasurement"),
                    new Entry("LIST", "ListSweepMeasurement"),
                    new Entry("ComplexSpectrumMeas", "ComplexSpectrum.ComplexSpectrumMeas"),
                    new Entry("MonitorSpectrumMeasurement", "IFMonitorSpectrum.MonitorSpectrumMeasurement"),
                    new Entry("MonitorSpecMeasurement", "MonitorSpectrum.MonitorSpecMeasurement"),
                    new Entry("RTSA", "Rtsa.RtsaMeasurement"),
                    new Entry("LogPlotMeasurement", "LogPlot.LogPlotMeasurement"),
                    new Entry("StripChartMeasurement", "StripChart.StripChartMeasurement"),
                    new Entry("WaveformMeas", "Waveform.WaveformMeas"),
                    new Entry("SFRequency", "SpotFrequency.SpotFrequencyMeasurement"),
                    new Entry("FCOunter", "FreqCounter.FreqCounterMeasurement"),
                    new Entry("CHPower", "ChannelPower.ChpMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.ObwMeasurement"),
                    new Entry("CcdfMeasurement", "Ccdf.CcdfMeasurement"),
                    new Entry("ApdMeasurement", "Apd.ApdMeasurement"),
                    new Entry("AcpMeasurement", "AcpMeasurement.AcpMeasurement"),
                    new Entry("ACPower", "Acpr.AcprMeasurement"),
                    new Entry("SemMeasurement", "Sem.SemMeasurement"),
                    new Entry("SpuriousEmissionMeasurement", "SpuriousEmission.SpuriousEmissionMeasurement"),
                    new Entry("TxSpurMeasurement", "TxSpur.TxSpurMeasurement"),
                    new Entry("HARMonics", "Harmonics.HarmonicsMeasurement"),
                    new Entry("TOI", "Toi.ToiMeasurement"),
                    new Entry("IbemMeasurement", "IbemMeasurement.IbemMeasurement"),
                    new Entry("IbspMeasurement", "IbspMeasurement.IbspMeasurement"),
                    new Entry("PvTMeasurement", "PvT.PvTMeasurement"),
                    new Entry("RFPower", "RfPower.RfPowerMeasurement"),
                    new Entry("TXPower", "TxPower.TxPowerMeas"),
                    new Entry("LPSMeasurement", "ListPowerStep.LPSMeasurement"),
                    new Entry("PCONtrol", "PowerStep.PowerStepMeas"),
                    new Entry("TIMing", "EtcTiming.EtcTimingMeas"),
                    new Entry("OrfsMeasurement", "Orfs.OrfsMeasurement"),
                    new Entry("ADemodMeasurement", "ADemod.ADemodMeasurement"),
                    new Entry("AUDLevel", "Audio.AudioAcLevelMeasurement"),
                    new Entry("AUDDist", "Audio.AudioDistortionMeasurement"),
                    new Entry("AUDFreq", "Audio.AudioFreqMeasurement"),
                    new Entry("AUDSinad", "Audio.AudioSinadMeasurement"),
                    new Entry("NoiseFigureMeasurement", "NoiseFigure.NoiseFigureMeasurement"),
                    new Entry("PulseMeasurement", "Pulse.PulseMeasurement"),
                    new Entry("FreqScanMeasurement", "FrequencyScan.FreqScanMeasurement"),
                    new Entry("DanMeasurement", "DisturbanceAnalyzer.DanMeasurement"),
                    new Entry("TrackingTunedRfMeasurement", "Trfl.TrackingTunedRfMeasurement"),
                    new Entry("TunedRfLvlMeasurement", "Trfl.TunedRfLvlMeasurement"),
                    new Entry("CdpCdma2kMeasurement", "CodeDomainCdma2k.CdpCdma2kMeasurement"),
                    new Entry("RhoCdma2kMeasurement", "Cdma2kRho.RhoCdma2kMeasurement"),
                    new Entry("EdgeEvmMeasurement", "EdgeEvm.EdgeEvmMeasurement"),
                    new Entry("EVMQpsk", "QpskEvm.QpskEvmMeasurement"),
                    new Entry("CustomOfdmMeasurement", "CustomOfdm.CustomOfdmMeasurement"),
                    new Entry("T2EVMMeasurement", "T2EVMMeasurement.T2EVMMeasurement"),
                    new Entry("DDemodMeasurement", "DDemod.DDemodMeasurement"),
                    new Entry("SpectralFlatnessMeasurement", "SpectralFlatness.SpectralFlatnessMeasurement"),
                    new Entry("TransmitAnalysisMeasurement", "TransmitAnalysisMeasurement.TransmitAnalysisMeasurement"),
                    new Entry("FlexibleCaptureMeasurement", "FlexibleCaptureMeasurement.FlexibleCaptureMeasurement"),
                },
            },
            new Mode
            {
                Name = "WCDMA", MeasMode = MeasMode.WCDMA,
                Measurements = new[]
                {
                    new Entry("WcdmaWaveformMeas", "Waveform.WcdmaWaveformMeas"),
                    new Entry("WcdmaCcdfMeasurement", "Ccdf.WcdmaCcdfMeasurement"),
                    new Entry("CdpWcdmaMeasurement", "CodeDomainWcdma.CdpWcdmaMeasurement"),
                    new Entry("RhoWcdmaMeasurement", "WcdmaRho.RhoWcdmaMeasurement"),
                    new Entry("CombinedWcdmaMeasurement", "CombinedWcdma.CombinedWcdmaMeasurement"),
                    new Entry("EVMQpsk", "QpskEvm.WcdmaQpskEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "GSM", MeasMode = MeasMode.GMSK,
                Measurements = new[]
                {
                    new Entry("GsmMonitorSpectrum", "MonitorSpectrum.GsmMonitorSpectrum"),
                    new Entry("GsmWaveformMeas", "Waveform.GsmWaveformMeas"),
                    new Entry("GsmListPowerStep", "ListPowerStep.GsmListPowerStep"),
                    new Entry("GsmCombinedMeasurement", "CombinedGsm.GsmCombinedMeasurement"),
                },
            },
            new Mode
            {
                Name = "Cdma1xev", MeasMode = MeasMode.CDMA1XEVDO,
                Measurements = new[]
                {
                    new Entry("Cdma1xevMonitorSpectrum", "MonitorSpectrum.Cdma1xevMonitorSpectrum"),
                    new Entry("Cdma1xevWaveformMeas", "Waveform.Cdma1xevWaveformMeas"),
                    new Entry("RLRhoCdma1xevMeasurement", "RLRhoCdma1xev.RLRhoCdma1xevMeasurement"),
                    new Entry("RhoCdma1xevMeasurement", "RhoCdma1xev.RhoCdma1xevMeasurement"),
                    new Entry("PVTime", "PvT1xev.PvTMeasurement"),
                    new Entry("Cdp1xEvdoMeasurement", "Cdp1xEvdo.Cdp1xEvdoMeasurement"),
                    new Entry("CdpRL1xEvdoMeasurement", "Cdp1xEvdo.CdpRL1xEvdoMeasurement"),
                },
            },
            new Mode
            {
                Name = "TD-SCDMA", MeasMode = MeasMode.TDSCDMA,
                SetUpFactories = new[] { typeof(StateFactoryTdscdmaModeSetup) },
                Measurements = new[]
                {
                    new Entry("TdscdmaMonitorSpectrum", "MonitorSpectrum.TdscdmaMonitorSpectrum"),
                    new Entry("TdscdmaWaveformMeas", "Waveform.TdscdmaWaveformMeas"),
                    new Entry("TdscdmaObwMeasurement", "OccupiedBW.TdscdmaObwMeasurement"),
                    new Entry("TdscdmaCcdfMeasurement", "Ccdf.TdscdmaCcdfMeasurement"),
                    new Entry("TdscdmaAcprMeasurement", "Acpr.TdscdmaAcprMeasurement"),
                    new Entry("TdscdmaSemMeasurement", "Sem.TdscdmaSemMeasurement"),
                    new Entry("TdscdmaSpuriousEmissionMeasurement", "SpuriousEmission.TdscdmaSpuriousEmissionMeasurement"),
                    new Entry("TdscdmaPvTMeasurement", "TdPvT.TdscdmaPvTMeasurement"),
                    new Entry("TdscdmaTxPowerMeasurement", "TxPower.TdscdmaTxPowerMeasurement"),
                    new Entry("TdEvmMeasurement", "TdEvm.TdEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "LTEADVFDD", MeasMode = MeasMode.FDDLTEADV,
                SetUpFactories = new[] { typeof(StateFactoryLteAdvModeSetup), typeof(StateFactoryFddLteAdvCommonModeSetup) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.MaxCarrierNum, ["isTDD"] = false },
                Measurements = new[]
                {
                    new Entry("LteAdvMonitorSpectrum", "MonitorSpectrum.LteAdvMonitorSpectrum"),
                    new Entry("LteAdvWaveform", "Waveform.LteAdvWaveform"),
                    new Entry("LteAdvChp", "ChannelPower.LteAdvChp"),
                    new Entry("LteAdvObw", "OccupiedBW.LteAdvObw"),
                    new Entry("LteAdvCcdf", "Ccdf.LteAdvCcdf"),
                    new Entry("FddLteAdvAcpr", "Acpr.FddLteAdvAcpr"),
                    new Entry("LteAdvSem", "Sem.LteAdvSem"),
                    new Entry("LteAdvSpur", "SpuriousEmission.LteAdvSpur"),
                    new Entry("FddLteAdvPvTMeasurement", "LtePvT.FddLteAdvPvTMeasurement"),
                    new Entry("LteAdvPvTMeasurement", "LtePvT.LteAdvPvTMeasurement"),
                    new Entry("LteAdvCevmMeasurementFdd", "LteAdvCevm.LteAdvCevmMeasurementFdd"),
                    new Entry("LteAdvEvmMeasurementFdd", "LteAdvEvm.LteAdvEvmMeasurementFdd"),
                },
            },
            new Mode
            {
                Name = "LTEADVTDD", MeasMode = MeasMode.TDDLTEADV,
                SetUpFactories = new[] { typeof(StateFactoryLteAdvModeSetup), typeof(StateFactoryTddLteAdvCommonModeSetup), typeof(StateFactoryTddLteModeSetup) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.MaxCarrierNum, ["isTDD"] = true },
                Measurements = new[]
                {
                    new Entry("TddLteAdvMonitorSpec", "MonitorSpectrum.TddLteAdvMonitorSpec"),
                    new Entry("TddLteAdvWaveform", "Waveform.TddLteAdvWaveform"),
                    new Entry("TddLteAdvChp", "ChannelPower.TddLteAdvChp"),
                    new Entry("TddLteAdvObw", "OccupiedBW.TddLteAdvObw"),
                    new Entry("TddLteAdvCcdf", "Ccdf.TddLteAdvCcdf"),
                    new Entry("TddLteAdvAcpr", "Acpr.TddLteAdvAcpr"),
                    new Entry("TddLteAdvSem", "Sem.TddLteAdvSem"),
                    new Entry("TddLteAdvSpur", "SpuriousEmission.TddLteAdvSpur"),
                    new Entry("TddLteAdvPvTMeasurement", "LtePvT.TddLteAdvPvTMeasurement"),
                    new Entry("LteAdvCevmMeasurementTdd", "LteAdvCevm.LteAdvCevmMeasurementTdd"),
                    new Entry("LteAdvEvmMeasurementTdd", "LteAdvEvm.LteAdvEvmMeasurementTdd"),
                },
            },
            new Mode
            {
                Name = "MSR", MeasMode = MeasMode.MSR,
                Measurements = new[]
                {
                    new Entry("MsrMonitorSpectrum", "MonitorSpectrum.MsrMonitorSpectrum"),
                    new Entry("MsrWaveform", "Waveform.MsrWaveform"),
                    new Entry("MsrChp", "ChannelPower.MsrChp"),
                    new Entry("MsrObw", "OccupiedBW.MsrObw"),
                    new Entry("MsrCcdf", "Ccdf.MsrCcdf"),
                    new Entry("MsrAcpr", "Acpr.MsrAcpr"),
                    new Entry("MsrSem", "Sem.MsrSem"),
                    new Entry("MsrSpur", "SpuriousEmission.MsrSpur"),
                    new Entry("MsrCevmMeasurement", "MsrCevm.MsrCevmMeasurement"),
                },
            },
            new Mode
            {
                Name = "NR5G", MeasMode = MeasMode.NR5G,
                SetUpFactories = new[] { typeof(NR5GModeSetupStateFactory) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.NR5GEvm.NR5GEvmMeasurement.MaxCarrierNum },
                Measurements = new[]
                {
                    new Entry("NR5GAcpr", "Acpr.NR5GAcpr"),
                    new Entry("NR5GEvmMeasurement", "NR5GEvm.NR5GEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "WLAN", MeasMode = MeasMode.WLAN,
                SetUpFactories = new[] { typeof(StateFactoryWlanModeSetup) },
                Measurements = new[]
                {
                    new Entry("WlanMonitorSpectrumMeasurement", "MonitorSpectrum.WlanMonitorSpectrumMeasurement"),
                    new Entry("WlanWaveformMeas", "Waveform.WlanWaveformMeas"),
                    new Entry("CHPower", "ChannelPower.WlanChpMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.WlanObwMeasurement"),
                    new Entry("WlanCcdf", "Ccdf.WlanCcdf"),
                    new Entry("WlanSemMeasurement", "Sem.WlanSemMeasurement"),
                    new Entry("IbspMeasurement", "WlanIbspMeasurement.IbspMeasurement"),
                    new Entry("WlanPvTMeasurement", "WlanPvT.WlanPvTMeasurement"),
                    new Entry("CWLan", "CombinedWlan.WlanCombinedMeasurement"),
                    new Entry("WlanEvmMeasurement", "WlanEvm.WlanEvmMeasurement"),
                    new Entry("WlanEvmMimo", "WlanEvmMimo.WlanEvmMimo"),
                    new Entry("WlanSpectralFlatnessMeasurement", "SpectralFlatness.WlanSpectralFlatnessMeasurement"),
                    new Entry("WLSequence", "WLANFlexibleCaptureMeasurement.FlexibleCaptureMeasurement"),
                },
            },
            new Mode
            {
                Name = "WiMAX", MeasMode = MeasMode.WiMAXOFDMA,
                SetUpFactories = new[] { typeof(StateFactory_CFWiMAX_Mode_ModeSetup) },
                Measurements = new[]
                {
                    new Entry("WimaxMonitorSpectrum", "MonitorSpectrum.WimaxMonitorSpectrum"),
                    new Entry("WimaxOfdmaModAnalysisMeasurement", "WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisMeasurement"),
                },
            },
            new Mode
            {
                Name = "Bluetooth", MeasMode = MeasMode.BLUETOOTH,
                SetUpFactories = new[] { typeof(BtModeStateFactory) },
                Measurements = new[]
                {
                    new Entry("BTMonitorSpecMeasurement", "MonitorSpectrum.BTMonitorSpecMeasurement"),
                    new Entry("BTObwMeasurement", "OccupiedBW.BTObwMeasurement"),
                },
            },
            new Mode
            {
                Name = "ZigBee", MeasMode = MeasMode.ZigBee,
                SetUpFactories = new[] { typeof(ZigBeeModeStateFactory) },
                Measurements = new[]
                {
                    new Entry("CHPower", "ChannelPower.ZigBeeChpMeasurement"),
                    new Entry("ZigBeeCcdfMeasurement", "Ccdf.ZigBeeCcdfMeasurement"),
                    new Entry("ZigBeeAcprMeasurement", "Acpr.ZigBeeAcprMeasurement"),
                    new Entry("ZigBeeSemMeasurement", "Sem.ZigBeeSemMeasurement"),
                    new Entry("ZigBeeDDemod", "DDemod.ZigBeeDDemod"),
                },
            },
            new Mode
            {
                Name = "VMA", MeasMode = MeasMode.Vma,
                SetUpFactories = new[] { typeof(VmaModeStateFactory) },
                Measurements = new[]
                {
                    new Entry("VmaMonitorSpectrumMeas", "MonitorSpectrum.VmaMonitorSpectrumMeas"),
                    new Entry("VmaWaveformMeas", "Waveform.VmaWaveformMeas"),
                    new Entry("CHPower", "ChannelPower.VmaChpMeas"),
                    new Entry("OBWidth", "OccupiedBW.VmaObwMeas"),
                    new Entry("VmaCcdfMeas", "Ccdf.VmaCcdfMeas"),
                    new Entry("VmaAcprMeas", "Acpr.VmaAcprMeas"),
                    new Entry("VmaSemMeas", "Sem.VmaSemMeas"),
                    new Entry("VmaSpurMeas", "SpuriousEmission.VmaSpurMeas"),
                    new Entry("VmaWidebandObtPAvTMeas", "Keysight.SA.Measurements.PAvT.VmaWidebandObtPAvTMeas"),
                },
            },
            new Mode
            {
                Name = "MC", MeasMode = MeasMode.SAMS,
                Arguments = { ["maxNumCarriers"] = 12 },
                Measurements = new[]
                {
                    new Entry("McMonitorSpectrum", "MonitorSpectrum.McMonitorSpectrum"),
                    new Entry("McChp", "ChannelPower.McChp"),
                    new Entry("McCcdf", "Ccdf.McCcdf"),
                    new Entry("McAcpr", "Acpr.McAcpr"),
                    new Entry("McSpur", "SpuriousEmission.McSpur"),
                },
            },
            new Mode
            {
                Name = "CMMB", MeasMode = MeasMode.CMMB,
                SetUpFactories = new[] { typeof(CMMBModeParamStateFactory) },
                Measurements = new[]
                {
                    new Entry("CMMBMonitorSpectrum", "MonitorSpectrum.CMMBMonitorSpectrum"),
                    new Entry("CMMBWaveform", "Waveform.CMMBWaveform"),
                    new Entry("CMMBChpMeasurement", "ChannelPower.CMMBChpMeasurement"),
                    new Entry("CMMBObw", "OccupiedBW.CMMBObw"),
                    new Entry("CMMBCcdf", "Ccdf.CMMBCcdf"),
                    new Entry("CMMBAcpr", "Acpr.CMMBAcpr"),
                    new Entry("CMMBSem", "Sem.CMMBSem"),
                    new Entry("CMMBEvmMeasurement", "CMMBEvmMeasurement.CMMBEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "DTMB", MeasMode = MeasMode.DTMB,
                SetUpFactories = new[] { typeof(DTMBModeParamStateFactory) },
                Measurements = new[]
                {
                    new Entry("DTMBMonitorSpectrum", "MonitorSpectrum.DTMBMonitorSpectrum"),
                    new Entry("DTMBWaveform", "Waveform.DTMBWaveform"),
                    new Entry("DTMBChpMeasurement", "ChannelPower.DTMBChpMeasurement"),
                    new Entry("DTMBCcdf", "Ccdf.DTMBCcdf"),
                    new Entry("DTMBAcpr", "Acpr.DTMBAcpr"),
                    new Entry("DTMBSem", "Sem.DTMBSem"),
                    new Entry("DTMBEvmMeasurement", "DTMBEvmMeasurement.DTMBEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "ISDBT", MeasMode = MeasMode.ISDBT,
                SetUpFactories = new[] { typeof(ISDBTModeParamStateFactory) },
                Measurements = new[]
                {
                    new Entry("ISDBTMonitorSpectrum", "MonitorSpectrum.ISDBTMonitorSpectrum"),
                    new Entry("ISDBTWaveform", "Waveform.ISDBTWaveform"),
                    new Entry("ISDBTChpMeasurement", "ChannelPower.ISDBTChpMeasurement"),
                    new Entry("ISDBTObw", "OccupiedBW.ISDBTObw"),
                    new Entry("ISDBTCcdf", "Ccdf.ISDBTCcdf"),
                    new Entry("ISDBTAcpr", "Acpr.ISDBTAcpr"),
                    new Entry("ISDBTSem", "Sem.ISDBTSem"),
                    new Entry("ISDBTEvmMeasurement", "ISDBTEvmMeasurement.ISDBTEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "DigitalCATV", MeasMode = MeasMode.DigitalCATV,
                SetUpFactories = new[] { typeof(DigitalCATVModeParamStateFactory) },
                Measurements = new[]
                {
                    new Entry("DigitalCATVMonitorSpectrum", "MonitorSpectrum.DigitalCATVMonitorSpectrum"),
                    new Entry("DigitalCATVWaveform", "Waveform.DigitalCATVWaveform"),
                    new Entry("DigitalCATVChp", "ChannelPower.DigitalCATVChp"),
                    new Entry("DigitalCATVCcdf", "Ccdf.DigitalCATVCcdf"),
                    new Entry("DigitalCATVAcpr", "Acpr.DigitalCATVAcpr"),
                    new Entry("DigitalCATVSem", "Sem.DigitalCATVSem"),
                    new Entry("DigitalCATVEvmMeasurement", "DigitalCATVEvmMeasurement.DigitalCATVEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "DigitalVideo", MeasMode = MeasMode.DigitalVideo,
                SetUpFactories = new[] { typeof(StateFactoryDigitalVideoModeSetup) },
                Measurements = new[]
                {
                    new Entry("DigitalVideoMonitorSpectrum", "MonitorSpectrum.DigitalVideoMonitorSpectrum"),
                    new Entry("DigitalVideoWaveform", "Waveform.DigitalVideoWaveform"),
                    new Entry("DigitalVideoChpMeasurement", "ChannelPower.DigitalVideoChpMeasurement"),
                    new Entry("DigitalVideoCcdf", "Ccdf.DigitalVideoCcdf"),
                    new Entry("DigitalVideoAcpr", "Acpr.DigitalVideoAcpr"),
                    new Entry("DigitalVideoSem", "Sem.DigitalVideoSem"),
                    new Entry("DigitalVideoSpuriousEmission", "SpuriousEmission.DigitalVideoSpuriousEmission"),
                    new Entry("EVMDigitalVideoMeasurement", "EVMDigitalVideoMeasurement.EVMDigitalVideoMeasurement"),
                },
            },
            new Mode
            {
                Name = "AnalogCATV", MeasMode = MeasMode.AnalogCATV,
                SetUpFactories = new[] { typeof(AnalogCATVModeParamStateFactory) },
            },
            new Mode
            {
                Name = "MediaFLO", MeasMode = MeasMode.SAMS,
                SetUpFactories = new[] { typeof(MediaFLOModeParamStateFactory) },
            },
            new Mode
            {
                Name = "PhaseNoise", MeasMode = MeasMode.PhaseNoise,
                Measurements = new[]
                {
                    new Entry("PhaseNoiseMonitorSpectrum", "MonitorSpectrum.PhaseNoiseMonitorSpectrum"),
                    new Entry("PhaseNoiseWaveformMeas", "Waveform.PhaseNoiseWaveformMeas"),
                },
            },
            new Mode
            {
                Name = "IQAnalyzer", MeasMode = MeasMode.BASIC,
                Measurements = new[]
                {
                    new Entry("IQAnalyzerWaveformMeas", "Waveform.IQAnalyzerWaveformMeas"),
                },
            },
            new Mode
            {
                Name = "VSA", MeasMode = MeasMode.SAMS,
                SetUpFactories = new[] { typeof(BriroDor.Measurements.VSA.AppStateFactory) },
                Measurements = new[]
                {
                    new Entry("DemodDigMeasurement", "DemodDig.DemodDigMeasurement"),
                    new Entry("DemodIdenMeasurement", "Iden.DemodIdenMeasurement"),
                    new Entry("IdenPowerMeasurement", "IdenPower.IdenPowerMeasurement"),
                    new Entry("DemodMotoTalkMeasurement", "MotoTalk.DemodMotoTalkMeasurement"),
                    new Entry("WimaxMeasurement", "Wimax.WimaxMeasurement"),
                    new Entry("WlanDsssMeasurement", "WlanDsss.WlanDsssMeasurement"),
                    new Entry("WlanOfdmMeasurement", "WlanOfdm.WlanOfdmMeasurement"),
                    new Entry("DemodAnaMeasurement", "DemodAna.DemodAnaMeasurement"),
                    new Entry("VectorMeasurement", "Vector.VectorMeasurement"),
                    new Entry("VsaMeasurementBase", "VSA.VsaMeasurementBase"),
                },
            },
        };
    }
}
