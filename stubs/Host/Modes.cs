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
        // The class of the mode's application (a mode that keeps an I/Q capture buffer has its own).
        public System.Type Application = typeof(BriroDor.Application.ApplicationBase);
        public Dictionary<string, object> Arguments = new Dictionary<string, object>();
        public Entry[] Measurements = new Entry[0];
    }

    public sealed class Entry
    {
        public readonly string ScpiName, TypeName;
        public Entry(string scpiName, string typeName) { ScpiName = scpiName; TypeName = typeName.StartsWith("Keysight.") ? typeName : "BriroDor.Measurements." + typeName; }
        // Constructor arguments of this entry's own (a class that the host creates once for each of several names).
        public Dictionary<string, object> Arguments;
    }

    // The GSM/EDGE mode's shared frequency settings: the mode takes baseband I/Q input as well as RF, so its
    // centre frequency is kept per input (the EDGE EVM limits read its RF value); the centre the user sets is the host's.
    public sealed class GsmSharedFreqStateFactory : SharedFreqStateFactory
    {
        public GsmSharedFreqStateFactory(BriroDor.InstInterfaces.IDataDictionary dataDictionary, BriroDor.Application.IApplication parentApplication)
            : base(dataDictionary, parentApplication, new System.Collections.Hashtable { { "Center Frequency UI", true } }, true) { }
    }

    // The WiMAX OFDMA mode's two burst map parameter sets, the manual one and the auto-detected one (keys prefixed "Manual"/"Auto").
    public sealed class WimaxManualMapStateFactory : MapParametersStateFactory
    {
        public WimaxManualMapStateFactory(Keysight.SA.Data.DataDictionary dic) : base("Manual", dic) { }
    }
    public sealed class WimaxAutoMapStateFactory : MapParametersStateFactory
    {
        public WimaxAutoMapStateFactory(Keysight.SA.Data.DataDictionary dic) : base("Auto", dic) { }
    }

    public static class Modes
    {
        // The broadcast video modes (CMMB, DTMB, ISDB-T, digital CATV, digital video).
        public static bool BroadcastVideo(MeasMode measMode) =>
            measMode == MeasMode.CMMB || measMode == MeasMode.DTMB || measMode == MeasMode.ISDBT || measMode == MeasMode.DigitalCATV || measMode == MeasMode.DigitalVideo;
        // The configuration of a waveform measurement whose mode sets its centre frequency step (its code reads the step).
        static Dictionary<string, object> StepWaveform() => new Dictionary<string, object> { ["measConfig"] = new Xsa.Measurement.Core.WaveformMeasConfig { UseCFStep = true } };

        public static readonly Mode[] All =
        {
            new Mode
            {
                Name = "SA", MeasMode = MeasMode.SAMS, Application = typeof(BriroDor.Application.ApplicationBaseEx),
                SetUpFactories = new[] { typeof(RadioDeviceStateFactory), typeof(ModeTriggerParamFactory) },
                // The digital demodulation measurement's settings available in the mode: all (the class's own defaults).
                Arguments = { ["measParamsConfig"] = new BriroDor.Measurements.DDemod.MeasParamsConfig() },
                Measurements = new[]
                {
                    new Entry("SA", "GPSAMeasurement"),
                    new Entry("LIST", "ListSweepMeasurement"),
                    new Entry("SPECtrum", "ComplexSpectrum.ComplexSpectrumMeas"),
                    new Entry("MONitor", "MonitorSpectrum.MonitorSpecMeasurement"),
                    new Entry("RTSA", "Rtsa.RtsaMeasurement"),
                    new Entry("LPLot", "LogPlot.LogPlotMeasurement"),
                    new Entry("WAVeform", "Waveform.WaveformMeas"),
                    new Entry("SFRequency", "SpotFrequency.SpotFrequencyMeasurement"),
                    new Entry("FCOunter", "FreqCounter.FreqCounterMeasurement"),
                    new Entry("AM", "ADemod.ADemodMeasurement") { Arguments = new Dictionary<string, object> { { "demodType", BriroDor.Types.DemodType.AM } } },
                    new Entry("FM", "ADemod.ADemodMeasurement") { Arguments = new Dictionary<string, object> { { "demodType", BriroDor.Types.DemodType.FM } } },
                    new Entry("PM", "ADemod.ADemodMeasurement") { Arguments = new Dictionary<string, object> { { "demodType", BriroDor.Types.DemodType.PM } } },
                    new Entry("CHPower", "ChannelPower.ChpMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.ObwMeasurement"),
                    new Entry("PSTatistic", "Ccdf.CcdfMeasurement"),
                    new Entry("ACPower", "Acpr.AcprMeasurement"),
                    new Entry("SEMask", "Sem.SemMeasurement"),
                    new Entry("SPURious", "SpuriousEmission.SpuriousEmissionMeasurement"),
                    new Entry("HARMonics", "Harmonics.HarmonicsMeasurement"),
                    new Entry("TOI", "Toi.ToiMeasurement"),
                    new Entry("RFPower", "RfPower.RfPowerMeasurement"),
                    new Entry("TXPower", "TxPower.TxPowerMeas"),
                    new Entry("LPSTep", "ListPowerStep.LPSMeasurement"),
                    new Entry("TIMing", "EtcTiming.EtcTimingMeas"),
                    new Entry("AUDLevel", "Audio.AudioAcLevelMeasurement"),
                    new Entry("AUDDist", "Audio.AudioDistortionMeasurement"),
                    new Entry("AUDFreq", "Audio.AudioFreqMeasurement"),
                    new Entry("AUDSinad", "Audio.AudioSinadMeasurement"),
                    new Entry("NFIGure", "NoiseFigure.NoiseFigureMeasurement"),
                    new Entry("PULSe", "Pulse.PulseMeasurement"),
                    new Entry("TrackingTunedRfMeasurement", "Trfl.TrackingTunedRfMeasurement"),
                    new Entry("TunedRfLvlMeasurement", "Trfl.TunedRfLvlMeasurement"),
                    new Entry("CDPower", "CodeDomainCdma2k.CdpCdma2kMeasurement"),
                    new Entry("RHO", "Cdma2kRho.RhoCdma2kMeasurement"),
                    new Entry("EVMQpsk", "QpskEvm.QpskEvmMeasurement"),
                    new Entry("CustomOfdmMeasurement", "CustomOfdm.CustomOfdmMeasurement"),
                    new Entry("DDemodMeasurement", "DDemod.DDemodMeasurement"),
                    new Entry("FlexibleCaptureMeasurement", "FlexibleCaptureMeasurement.FlexibleCaptureMeasurement"),
                },
            },
            new Mode
            {
                Name = "WCDMA", MeasMode = MeasMode.WCDMA, Application = typeof(BriroDor.Application.IQCaptureApplication),
                SetUpFactories = new[] { typeof(RadioDeviceStateFactory), typeof(WcdmaRhoSetupStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("WAVeform", "Waveform.WcdmaWaveformMeas"),
                    new Entry("PSTatistic", "Ccdf.WcdmaCcdfMeasurement"),
                    new Entry("CDPower", "CodeDomainWcdma.CdpWcdmaMeasurement"),
                    new Entry("RHO", "WcdmaRho.RhoWcdmaMeasurement"),
                    new Entry("CWCDma", "CombinedWcdma.CombinedWcdmaMeasurement"),
                    new Entry("EVMQpsk", "QpskEvm.WcdmaQpskEvmMeasurement"),
                    new Entry("PCONtrol", "PowerStep.PowerStepMeas"),
                },
            },
            new Mode
            {
                Name = "GSM", MeasMode = MeasMode.GMSK,
                // The mode's radio device, trigger and shared frequency settings (the centre frequency its measurements
                // share); the GSM/EDGE settings (GsmModeParamFactory) each measurement adds for itself.
                SetUpFactories = new[] { typeof(RadioDeviceStateFactory), typeof(ModeTriggerParamFactory), typeof(GsmSharedFreqStateFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.GsmMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.GsmWaveformMeas"),
                    new Entry("LPSTep", "ListPowerStep.GsmListPowerStep"),
                    new Entry("PVTime", "PvT.PvTMeasurement"),
                    new Entry("ORFSpectrum", "Orfs.OrfsMeasurement"),
                    new Entry("CGSM", "CombinedGsm.GsmCombinedMeasurement"),
                    new Entry("EEVM", "EdgeEvm.EdgeEvmMeasurement"),
                    new Entry("TSPur", "TxSpur.TxSpurMeasurement"),
                },
            },
            new Mode
            {
                Name = "Cdma1xev", MeasMode = MeasMode.CDMA1XEVDO,
                SetUpFactories = new[] { typeof(BriroDor.Application.CDMA1XEVDO.StateFactory_CDMA1XEVDO_Mode), typeof(RadioDeviceStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.Cdma1xevMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.Cdma1xevWaveformMeas") { Arguments = StepWaveform() },
                    new Entry("TRHO", "RLRhoCdma1xev.RLRhoCdma1xevMeasurement"),
                    new Entry("RHO", "RhoCdma1xev.RhoCdma1xevMeasurement"),
                    new Entry("PVTime", "PvT1xev.PvTMeasurement"),
                    new Entry("CDPower", "Cdp1xEvdo.Cdp1xEvdoMeasurement"),
                    new Entry("TCDPower", "Cdp1xEvdo.CdpRL1xEvdoMeasurement"),
                },
            },
            new Mode
            {
                // cdma2000: the code names its application ("Cdma2k") and measurement mode, and gives no mode set-up of its
                // own; its measurements carry their standard's settings (as in the SA mode's list).
                Name = "Cdma2k", MeasMode = MeasMode.CDMA2K,
                SetUpFactories = new[] { typeof(RadioDeviceStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("CDPower", "CodeDomainCdma2k.CdpCdma2kMeasurement"),
                    new Entry("RHO", "Cdma2kRho.RhoCdma2kMeasurement"),
                    new Entry("EVMQpsk", "QpskEvm.QpskEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "TD-SCDMA", MeasMode = MeasMode.TDSCDMA,
                SetUpFactories = new[] { typeof(StateFactoryTdscdmaModeSetup), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.TdscdmaMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.TdscdmaWaveformMeas") { Arguments = StepWaveform() },
                    new Entry("OBWidth", "OccupiedBW.TdscdmaObwMeasurement"),
                    new Entry("PSTatistic", "Ccdf.TdscdmaCcdfMeasurement"),
                    new Entry("ACPower", "Acpr.TdscdmaAcprMeasurement"),
                    new Entry("SEMask", "Sem.TdscdmaSemMeasurement"),
                    new Entry("SPURious", "SpuriousEmission.TdscdmaSpuriousEmissionMeasurement"),
                    new Entry("PVTime", "TdPvT.TdscdmaPvTMeasurement"),
                    new Entry("TXPower", "TxPower.TdscdmaTxPowerMeasurement"),
                    new Entry("EVM", "TdEvm.TdEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "LTEADVFDD", MeasMode = MeasMode.FDDLTEADV,
                SetUpFactories = new[] { typeof(StateFactoryLteAdvModeSetup), typeof(StateFactoryFddLteAdvCommonModeSetup), typeof(RadioDeviceStateFactory), typeof(BriroDor.Measurements.VSA.AppStateFactory), typeof(ModeTriggerParamFactory) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.MaxCarrierNum, ["isTDD"] = false },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.LteAdvMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.LteAdvWaveform") { Arguments = StepWaveform() },
                    new Entry("CHPower", "ChannelPower.LteAdvChp"),
                    new Entry("OBWidth", "OccupiedBW.LteAdvObw"),
                    new Entry("PSTatistic", "Ccdf.LteAdvCcdf"),
                    new Entry("ACPower", "Acpr.FddLteAdvAcpr"),
                    new Entry("SEMask", "Sem.LteAdvSem"),
                    new Entry("SPURious", "SpuriousEmission.LteAdvSpur"),
                    new Entry("PVTime", "LtePvT.FddLteAdvPvTMeasurement"),
                    new Entry("CEVM", "LteAdvCevm.LteAdvCevmMeasurementFdd"),
                    new Entry("EVM", "LteAdvEvm.LteAdvEvmMeasurementFdd"),
                },
            },
            new Mode
            {
                Name = "LTEADVTDD", MeasMode = MeasMode.TDDLTEADV,
                SetUpFactories = new[] { typeof(StateFactoryLteAdvModeSetup), typeof(StateFactoryTddLteAdvCommonModeSetup), typeof(StateFactoryTddLteModeSetup), typeof(RadioDeviceStateFactory), typeof(BriroDor.Measurements.VSA.AppStateFactory), typeof(ModeTriggerParamFactory) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.MaxCarrierNum, ["isTDD"] = true },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.TddLteAdvMonitorSpec"),
                    new Entry("WAVeform", "Waveform.TddLteAdvWaveform") { Arguments = StepWaveform() },
                    new Entry("CHPower", "ChannelPower.TddLteAdvChp"),
                    new Entry("OBWidth", "OccupiedBW.TddLteAdvObw"),
                    new Entry("PSTatistic", "Ccdf.TddLteAdvCcdf"),
                    new Entry("ACPower", "Acpr.TddLteAdvAcpr"),
                    new Entry("SEMask", "Sem.TddLteAdvSem"),
                    new Entry("SPURious", "SpuriousEmission.TddLteAdvSpur"),
                    new Entry("PVTime", "LtePvT.TddLteAdvPvTMeasurement"),
                    new Entry("CEVM", "LteAdvCevm.LteAdvCevmMeasurementTdd"),
                    new Entry("EVM", "LteAdvEvm.LteAdvEvmMeasurementTdd"),
                },
            },
            new Mode
            {
                Name = "MSR", MeasMode = MeasMode.MSR,
                SetUpFactories = new[] { typeof(BriroDor.Measurements.Msr.MsrModeSetupStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.MsrMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.MsrWaveform"),
                    new Entry("CHPower", "ChannelPower.MsrChp"),
                    new Entry("OBWidth", "OccupiedBW.MsrObw"),
                    new Entry("PSTatistic", "Ccdf.MsrCcdf"),
                    new Entry("MsrAcpr", "Acpr.MsrAcpr"),
                    new Entry("MsrSem", "Sem.MsrSem"),
                    new Entry("SPURious", "SpuriousEmission.MsrSpur"),
                    new Entry("MsrCevmMeasurement", "MsrCevm.MsrCevmMeasurement"),
                },
            },
            new Mode
            {
                Name = "NR5G", MeasMode = MeasMode.NR5G,
                SetUpFactories = new[] { typeof(NR5GModeSetupStateFactory), typeof(RadioDeviceStateFactory), typeof(ModeTriggerParamFactory) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.NR5GEvm.NR5GEvmMeasurement.MaxCarrierNum },
                Measurements = new[]
                {
                    new Entry("ACPower", "Acpr.NR5GAcpr"),
                    new Entry("EVM", "NR5GEvm.NR5GEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "WLAN", MeasMode = MeasMode.WLAN, Application = typeof(BriroDor.Application.ApplicationBaseEx),
                SetUpFactories = new[] { typeof(StateFactoryWlanModeSetup), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.WlanMonitorSpectrumMeasurement"),
                    new Entry("WAVeform", "Waveform.WlanWaveformMeas") { Arguments = StepWaveform() },
                    new Entry("CHPower", "ChannelPower.WlanChpMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.WlanObwMeasurement"),
                    new Entry("PSTatistic", "Ccdf.WlanCcdf"),
                    new Entry("SEMask", "Sem.WlanSemMeasurement"),
                    new Entry("ACLRatio", "WlanIbspMeasurement.IbspMeasurement"),
                    new Entry("PVTime", "WlanPvT.WlanPvTMeasurement"),
                    new Entry("CWLan", "CombinedWlan.WlanCombinedMeasurement"),
                    // The modulation analyses under the names their code gives them (EVM, and EVMM for MIMO).
                    new Entry("EVM", "WlanEvm.WlanEvmMeasurement"),
                    new Entry("EVMM", "WlanEvmMimo.WlanEvmMimo"),
                    new Entry("FLATness", "SpectralFlatness.WlanSpectralFlatnessMeasurement"),
                    // The spectral flatness of WLAN signals that the WLAN one builds on: it reads the WLAN set-up.
                    new Entry("SpectralFlatnessMeasurement", "SpectralFlatness.SpectralFlatnessMeasurement"),
                    new Entry("WLSequence", "WLANFlexibleCaptureMeasurement.FlexibleCaptureMeasurement"),
                },
            },
            new Mode
            {
                Name = "WiMAX", MeasMode = MeasMode.WiMAXOFDMA,
                SetUpFactories = new[] { typeof(StateFactory_CFWiMAX_Mode_ModeSetup), typeof(StateFactoryWimaxOfdmaModeSetup), typeof(WimaxManualMapStateFactory), typeof(WimaxAutoMapStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.WimaxMonitorSpectrum"),
                    new Entry("WimaxOfdmaModAnalysisMeasurement", "WimaxOfdmaModAnalysisMeasurement.WimaxOfdmaModAnalysisMeasurement"),
                },
            },
            new Mode
            {
                Name = "Bluetooth", MeasMode = MeasMode.BLUETOOTH,
                SetUpFactories = new[] { typeof(BtModeStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.BTMonitorSpecMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.BTObwMeasurement"),
                    new Entry("ACPower", "AcpMeasurement.AcpMeasurement"),
                    new Entry("IBEMissions", "IbemMeasurement.IbemMeasurement"),
                    new Entry("IBSPurious", "IbspMeasurement.IbspMeasurement"),
                    // The transmit analysis of a Bluetooth burst, with the mode's settings (its geography among them).
                    new Entry("TX", "TransmitAnalysisMeasurement.TransmitAnalysisMeasurement"),
                },
            },
            new Mode
            {
                Name = "ZigBee", MeasMode = MeasMode.ZigBee,
                SetUpFactories = new[] { typeof(ZigBeeModeStateFactory), typeof(ModeTriggerParamFactory) },
                // The digital demodulation's settings in the mode: the class's own defaults, with no limit lines (ZigBee has none);
                // the emission mask's offsets: six, as in the other modes.
                Arguments = { ["measParamsConfig"] = new BriroDor.Measurements.DDemod.MeasParamsConfig { IsLimitLineAvailable = false }, ["numOfOffsets"] = 6 },
                Measurements = new[]
                {
                    new Entry("CHPower", "ChannelPower.ZigBeeChpMeasurement"),
                    new Entry("PSTatistic", "Ccdf.ZigBeeCcdfMeasurement"),
                    new Entry("ACPower", "Acpr.ZigBeeAcprMeasurement"),
                    new Entry("SEMask", "Sem.ZigBeeSemMeasurement"),
                    new Entry("ZigBeeDDemod", "DDemod.ZigBeeDDemod"),
                },
            },
            new Mode
            {
                Name = "VMA", MeasMode = MeasMode.Vma,
                SetUpFactories = new[] { typeof(VmaModeStateFactory), typeof(ModeTriggerParamFactory) },
                // The emission mask's offsets in the mode: six, as in the other modes.
                Arguments = { ["numOfOffsets"] = 6 },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.VmaMonitorSpectrumMeas"),
                    new Entry("WAVeform", "Waveform.VmaWaveformMeas"),
                    new Entry("CHPower", "ChannelPower.VmaChpMeas"),
                    new Entry("OBWidth", "OccupiedBW.VmaObwMeas"),
                    new Entry("PSTatistic", "Ccdf.VmaCcdfMeas"),
                    new Entry("ACPower", "Acpr.VmaAcprMeas"),
                    new Entry("SEMask", "Sem.VmaSemMeas"),
                    new Entry("SPURious", "SpuriousEmission.VmaSpurMeas"),
                    new Entry("VmaWidebandObtPAvTMeas", "Keysight.SA.Measurements.PAvT.VmaWidebandObtPAvTMeas"),
                },
            },
            new Mode
            {
                // The multi-carrier measurements read their carriers through the common carrier set-up of the project (the LTE-Advanced one).
                // Its ACP class (Acpr.McAcpr) is a base only: its power reference setting and limit preset come from its LTE-Advanced and NR5G subclasses.
                Name = "MC", MeasMode = MeasMode.SAMS,
                SetUpFactories = new[] { typeof(StateFactoryLteAdvModeSetup), typeof(StateFactoryFddLteAdvCommonModeSetup), typeof(RadioDeviceStateFactory), typeof(ModeTriggerParamFactory) },
                Arguments = { ["maxNumberOfComponentCarriers"] = BriroDor.Measurements.LteAdvCommon.LteAdvEntireCarrierInfo.MaxCarrierNum, ["isTDD"] = false },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.McMonitorSpectrum"),
                    new Entry("CHPower", "ChannelPower.McChp"),
                    new Entry("PSTatistic", "Ccdf.McCcdf"),
                    new Entry("SPURious", "SpuriousEmission.McSpur"),
                },
            },
            new Mode
            {
                Name = "CMMB", MeasMode = MeasMode.CMMB,
                SetUpFactories = new[] { typeof(CMMBModeParamStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.CMMBMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.CMMBWaveform") { Arguments = StepWaveform() },
                    new Entry("CHPower", "ChannelPower.CMMBChpMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.CMMBObw"),
                    new Entry("PSTatistic", "Ccdf.CMMBCcdf"),
                    new Entry("ACPower", "Acpr.CMMBAcpr"),
                    new Entry("SEMask", "Sem.CMMBSem"),
                    new Entry("EVM", "CMMBEvmMeasurement.CMMBEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "DTMB", MeasMode = MeasMode.DTMB,
                SetUpFactories = new[] { typeof(DTMBModeParamStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.DTMBMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.DTMBWaveform") { Arguments = StepWaveform() },
                    new Entry("CHPower", "ChannelPower.DTMBChpMeasurement"),
                    new Entry("PSTatistic", "Ccdf.DTMBCcdf"),
                    new Entry("ACPower", "Acpr.DTMBAcpr"),
                    new Entry("SEMask", "Sem.DTMBSem"),
                    new Entry("EVM", "DTMBEvmMeasurement.DTMBEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "ISDBT", MeasMode = MeasMode.ISDBT,
                SetUpFactories = new[] { typeof(ISDBTModeParamStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.ISDBTMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.ISDBTWaveform"),
                    new Entry("CHPower", "ChannelPower.ISDBTChpMeasurement"),
                    new Entry("OBWidth", "OccupiedBW.ISDBTObw"),
                    new Entry("PSTatistic", "Ccdf.ISDBTCcdf"),
                    new Entry("ACPower", "Acpr.ISDBTAcpr"),
                    new Entry("SEMask", "Sem.ISDBTSem"),
                    new Entry("EVM", "ISDBTEvmMeasurement.ISDBTEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "DigitalCATV", MeasMode = MeasMode.DigitalCATV,
                SetUpFactories = new[] { typeof(DigitalCATVModeParamStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.DigitalCATVMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.DigitalCATVWaveform"),
                    new Entry("CHPower", "ChannelPower.DigitalCATVChp"),
                    new Entry("PSTatistic", "Ccdf.DigitalCATVCcdf"),
                    new Entry("ACPower", "Acpr.DigitalCATVAcpr"),
                    new Entry("SEMask", "Sem.DigitalCATVSem"),
                    new Entry("EVM", "DigitalCATVEvmMeasurement.DigitalCATVEvmMeasurement"),
                },
            },
            new Mode
            {
                Name = "DigitalVideo", MeasMode = MeasMode.DigitalVideo,
                SetUpFactories = new[] { typeof(StateFactoryDigitalVideoModeSetup), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.DigitalVideoMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.DigitalVideoWaveform") { Arguments = StepWaveform() },
                    new Entry("CHPower", "ChannelPower.DigitalVideoChpMeasurement"),
                    new Entry("PSTatistic", "Ccdf.DigitalVideoCcdf"),
                    new Entry("ACPower", "Acpr.DigitalVideoAcpr"),
                    new Entry("SEMask", "Sem.DigitalVideoSem"),
                    new Entry("SPURious", "SpuriousEmission.DigitalVideoSpuriousEmission"),
                    new Entry("EVM", "EVMDigitalVideoMeasurement.EVMDigitalVideoMeasurement"),
                    new Entry("EVMTtwo", "T2EVMMeasurement.T2EVMMeasurement"),
                },
            },
            new Mode
            {
                Name = "AnalogCATV", MeasMode = MeasMode.AnalogCATV,
                SetUpFactories = new[] { typeof(AnalogCATVModeParamStateFactory), typeof(ModeTriggerParamFactory) },
            },
            new Mode
            {
                Name = "MediaFLO", MeasMode = MeasMode.SAMS,
                SetUpFactories = new[] { typeof(MediaFLOModeParamStateFactory), typeof(ModeTriggerParamFactory) },
            },
            new Mode
            {
                Name = "PhaseNoise", MeasMode = MeasMode.PhaseNoise,
                SetUpFactories = new[] { typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("MONitor", "MonitorSpectrum.PhaseNoiseMonitorSpectrum"),
                    new Entry("WAVeform", "Waveform.PhaseNoiseWaveformMeas"),
                },
            },
            new Mode
            {
                Name = "EMI", MeasMode = MeasMode.SAMS, Application = typeof(EmiApplication),
                SetUpFactories = new[] { typeof(YAxisUnitsStateFactory), typeof(EmiCommonStateFactory), typeof(EmiSignalListStateFactory), typeof(EmiSignalListKeyStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("FSCan", "FrequencyScan.FreqScanMeasurement"),
                    new Entry("DANalyzer", "DisturbanceAnalyzer.DanMeasurement"),
                    new Entry("APD", "Apd.ApdMeasurement"),
                    new Entry("SCHart", "StripChart.StripChartMeasurement"),
                    new Entry("MONitor", "IFMonitorSpectrum.MonitorSpectrumMeasurement"),
                },
            },
            new Mode
            {
                Name = "IQAnalyzer", MeasMode = MeasMode.BASIC,
                Measurements = new[]
                {
                    new Entry("WAVeform", "Waveform.IQAnalyzerWaveformMeas"),
                },
            },
            new Mode
            {
                Name = "VSA", MeasMode = MeasMode.SAMS,
                SetUpFactories = new[] { typeof(BriroDor.Measurements.VSA.AppStateFactory), typeof(ModeTriggerParamFactory) },
                Measurements = new[]
                {
                    new Entry("DDEMod", "DemodDig.DemodDigMeasurement"),
                    new Entry("IDEMod", "Iden.DemodIdenMeasurement"),
                    new Entry("IPOWer", "IdenPower.IdenPowerMeasurement"),
                    new Entry("MOTotalk", "MotoTalk.DemodMotoTalkMeasurement"),
                    new Entry("EVM", "Wimax.WimaxMeasurement"),
                    new Entry("W11B", "WlanDsss.WlanDsssMeasurement"),
                    new Entry("W11A", "WlanOfdm.WlanOfdmMeasurement"),
                    new Entry("ADEMod", "DemodAna.DemodAnaMeasurement"),
                    new Entry("VECTor", "Vector.VectorMeasurement"),
                    new Entry("VsaMeasurementBase", "VSA.VsaMeasurementBase"),
                },
            },
        };
    }
}
