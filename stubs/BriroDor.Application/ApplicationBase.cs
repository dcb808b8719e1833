// Stand-in for the host platform's services: ApplicationBase (BriroDor.Application), the base of an
// application (mode): keeps its measurements and the current one, its data dictionary, and raises
// its preset and state events.
using System;
using System.Collections.Generic;

namespace BriroDor.Application
{
    public class ApplicationBase : IApplication, global::BriroDor.InstInterfaces.IDataContainer, IDisposable
    {
        protected readonly Dictionary<string, IMeasurement> _measurementContainer = new Dictionary<string, IMeasurement>();
        MeasurementBase _current;
        int _deferDepth;

        public string Name { get => ((global::Keysight.SA.Data.DataDictionary)DataDictionary)?.Name; set { if (DataDictionary is global::Keysight.SA.Data.DataDictionary d) d.Name = value; } }
        public object ApplicationName { get => Name; set => Name = value as string; }
        public global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; } = new global::Keysight.SA.Data.DataDictionary();
        public global::BriroDor.InstInterfaces.IDataContainer DataContainer => this;
        public global::Keysight.SA.Data.IApplicationInfo ApplicationInfo { get; set; }
        public global::Keysight.Ccl.Api.UI.Scpi.ScpiTree ApplicationTree { get; set; }
        public global::Keysight.SA.AppCommon.ScpiExtender ScpiExtender { get; set; } = new global::Keysight.SA.AppCommon.ScpiExtender();
        public global::Common.DR.DependencyResolver DependencyResolver { get; set; } = new global::Common.DR.DependencyResolver();
        public global::BriroDor.Application.StateSharingManager StateSharingManager { get; set; } = new global::BriroDor.Application.StateSharingManager();
        public bool IsStateRecalling { get; protected set; }
        public bool IsSequenceRecalling { get; protected set; }
        public IDictionary<string, IMeasurement> Measurements => _measurementContainer;

        // The host hands the application its data dictionary holding the instrument's platform database.
        public ApplicationBase()
        {
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("PlatformDatabase", global::BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create());
            // The application sees the instrument's selected input port, a system-wide setting.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("Input Port", global::BriroDor.InstInterfaces.SystemDataService.Current["Input Port"]);
            // And whether the display is on, another.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("DisplayEnable", global::BriroDor.InstInterfaces.SystemDataService.Current["DisplayEnable"]);
            // The external mixer's frequency limits: the simulated instrument has no mixer, so they stay unset.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("ExtMixFreqLimits", new global::Keysight.SA.Data.FrequencyParameter { Key = "ExtMixFreqLimits" });
            // The display's markers and (Windows Forms) traces a measurement may use.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NumMarkers", 12);
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NumTraces", 6);
            // The vector analysis's data registers (D1 to D8).
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NumDataRegisters", 8);
            // All user traces (the six spectrum traces and the real-time analyzer's six power vs time traces after them), and the spectrum traces alone.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NUM_TRACES", 12);
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NUM_SPECTRUM_TRACES", 6);
            // The display's peak table rows and the sweep points a trace may have (1001 at first).
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("PeakTableSize", 10);
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("MaxPoints", 100001);
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("DefaultPoints", 1001);
            // The simulated instrument has its RF input alone (no baseband IQ).
            var supportedInputs = new global::Keysight.SA.Data.SupportedInputParameter();
            supportedInputs.Inputs.AddRange(new[] { global::BriroDor.Types.SignalInput.Rf, global::BriroDor.Types.SignalInput.RF });
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("SupportedInputs", supportedInputs);
            // The input settings the host keeps: coupling, the baseband IQ connectors and their impedances, the impedance
            // correction and the baseband reference impedance.
            var data = (global::Keysight.SA.Data.DataDictionary)DataDictionary;
            data.Add("Input Coupling", HostEnum("Input Coupling", global::BriroDor.Types.InputCoupling.DC));
            data.Add("BBIQ InputConfig I", HostEnum("BBIQ InputConfig I", global::Keysight.SA.Data.BbiqInputConfig.Single));
            data.Add("BBIQ InputConfig Q", HostEnum("BBIQ InputConfig Q", global::Keysight.SA.Data.BbiqInputConfig.Single));
            data.Add("BBIQ InputImpedance I", HostEnum("BBIQ InputImpedance I", global::BriroDor.Types.BbiqInputImpedance.Single));
            data.Add("BBIQ InputImpedance Q", HostEnum("BBIQ InputImpedance Q", global::BriroDor.Types.BbiqInputImpedance.Single));
            data.Add("InputZCorrection", HostEnum("InputZCorrection", global::BriroDor.Types.InputImpedance.Ri50));
            data.Add("BBIQ RefImpedance", new global::Keysight.SA.Data.DoubleParameter { Key = "BBIQ RefImpedance", DefaultValue = 50.0, Value = 50.0 });
            // The measurements run continuously until told otherwise.
            data.Add("ExtFreqRefLockBW", HostEnum("ExtFreqRefLockBW", global::BriroDor.PlatformDatabase.ExtRefLockBwType.Narrow));
            data.Add("RF Input Port", HostEnum("RF Input Port", global::BriroDor.Types.RfInputPort.RF));
            data.Add("RF Signal Input", HostEnum("RF Signal Input", global::BriroDor.Types.RFSignalInput.FpMainRF));
            // No multiport adapter on the simulated instrument.
            if (!data.Contains("Multiport Adapter Used")) data.Add("Multiport Adapter Used", new global::Keysight.SA.Data.BooleanParameter { Key = "Multiport Adapter Used" });
            // The internal amplitude reference (calibrator) on the input: off.
            data.Add("Input Aref", HostEnum("Input Aref", global::BriroDor.Application.RFCalibrator.OFF));
            // The host measurement core's mechanical attenuation range optimization (its SCPI command): none asked for.
            data.Add("Optimize Mechanical Atten Range", HostEnum("Optimize Mechanical Atten Range", global::BriroDor.Types.PowRfRangeOptCommandType.None));
            // The centre frequency limits the host works out for the set-up: the simulated instrument's range, and no
            // external mixer range.
            var active = new global::Keysight.SA.Data.ActiveDatabase();
            active["CurrentCfUiClipMin"] = 0.0;
            active["CurrentCfUiClipMax"] = 3.6e9;
            active["ExmCfUiClipMin"] = 0.0;
            active["ExmCfUiClipMax"] = 0.0;
            active["CurrentCfHwClipMin"] = 0.0;
            active["CurrentCfHwClipMax"] = 3.6e9;
            active["ExmCfHwClipMin"] = 0.0;
            active["ExmCfHwClipMax"] = 0.0;
            data.Add("ActiveDB", active);
            // No external gain or loss ahead of the inputs.
            data.Add("ExternalGainValueSelection", HostEnum("ExternalGainValueSelection", global::BriroDor.Types.ExtGain.Off));
            foreach (var key in new[] { "ExtGainDb", "ExtGainPreampDb", "ExtGainMsDb", "ExtGainBtsDb", "BBIQ ExtIGain", "BBIQ ExtQGain" })
                data.Add(key, new global::Keysight.SA.Data.RelativeAmplitudeParameter { Key = key });
            data.Add("BBIQ QgainCoupled", new global::Keysight.SA.Data.BooleanParameter { Key = "BBIQ QgainCoupled" });
            // The external mixer settings, with no mixer: no bias, no cable loss, a custom band of the first harmonic, no user IF.
            data.Add("ExtMixBias", new global::Keysight.SA.Data.DoubleParameter { Key = "ExtMixBias" });
            data.Add("ExtMixBiasState", new global::Keysight.SA.Data.BooleanParameter { Key = "ExtMixBiasState" });
            data.Add("ExtMixCableIFLoss", new global::Keysight.SA.Data.RelativeAmplitudeParameter { Key = "ExtMixCableIFLoss" });
            data.Add("ExtMixBand", HostEnum("ExtMixBand", global::BriroDor.Types.ExtMixSelection.Custom));
            // The IF path the mixer's signal takes: the standard one.
            data.Add("ExtMixIFType", HostEnum("ExtMixIFType", global::BriroDor.Types.IFPathMode.Std));
            data.Add("HarmonicTableType", HostEnum("HarmonicTableType", default(global::Keysight.SA.InstInterfaces.HarmonicTableType)));
            data.Add("Harmonic", new global::Keysight.SA.Data.IntParameter { Key = "Harmonic", DefaultValue = 1, Value = 1 });
            data.Add("LoDoubler", new global::Keysight.SA.Data.BooleanParameter { Key = "LoDoubler" });
            data.Add("ExternalMixerUserIFFreq", new global::Keysight.SA.Data.FrequencyParameter { Key = "ExternalMixerUserIFFreq" });
            // The host's physics layer for the measurements' hardware requests.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.IPhysicsRequestFactories>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService<global::BriroDor.InstInterfaces.IPhysicsRequestFactories>(new global::BriroDor.InstInterfaces.PhysicsRequestFactories());
            // The simulated instrument needs no alignments.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.IAlignmentService>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService<global::BriroDor.InstInterfaces.IAlignmentService>(new global::BriroDor.InstInterfaces.AlignmentService());
            // The instrument's configuration service: the simulated instrument's product family.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::Keysight.SA.InstConfInterfaces.IxSAConfiguration>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService(new global::Keysight.SA.InstConfInterfaces.IxSAConfiguration());
            ApplicationInfo = new HostApplicationInfo(this);
            // The input's impedance: 50 ohm.
            data.Add("Impedance", new global::Keysight.SA.Data.ImpedanceParameter { Key = "Impedance", DefaultValue = 50.0, Value = 50.0 });
            data.Add("Reference Oscillator", HostEnum("Reference Oscillator", global::BriroDor.Types.ReferenceOscillator.Internal));
            // The frequency of an external reference, 10 MHz.
            data.Add("Ext. FreqRef", new global::Keysight.SA.Data.FrequencyParameter { Key = "Ext. FreqRef", DefaultValue = 10e6, Value = 10e6 });
            data.Add("LowNoisePathLock", HostEnum("LowNoisePathLock", global::BriroDor.Types.LowNoisePathLockEnum.None));
            // The format and byte order of the data that queries answer (:FORMat:DATA, :FORMat:BORDer).
            data.Add("FormatData", HostEnum("FormatData", global::BriroDor.Types.DataFormatType.Ascii));
            data.Add("ByteOrder", HostEnum("ByteOrder", global::BriroDor.Types.ByteOrderType.Normal));
            // The instrument model that *IDN? answers as: the analyzer's own, not an emulated one.
            data.Add(global::BriroDor.Names.IdnModel, HostEnum(global::BriroDor.Names.IdnModel, global::BriroDor.Types.IdnModel.Agilent));
            // The LO mode of the service settings: automatic.
            data.Add("ServiceLoMode", HostEnum("ServiceLoMode", global::BriroDor.Types.ServiceLoModeType.Auto));
            // The direct ADC path (a licensed hardware path that bypasses the IF): off.
            data.Add("DirectADC", new global::Keysight.SA.Data.BooleanParameter { Key = "DirectADC" });
            // No LVDS output on the digital bus.
            data.Add("Digital Bus LVDS Out", new global::Keysight.SA.Data.BooleanParameter { Key = "Digital Bus LVDS Out" });
            // Nor wideband streaming on it, and its marks 1 and 2 are off.
            data.Add("Digital Bus Wideband", new global::Keysight.SA.Data.BooleanParameter { Key = "Digital Bus Wideband" });
            data.Add("Digital Bus Wideband Data", HostEnum("Digital Bus Wideband Data", default(global::BriroDor.GpsaEngine.DigitalBusData)));
            data.Add("Digital Bus Wideband Scale", new global::Keysight.SA.Data.DoubleParameter { Key = "Digital Bus Wideband Scale", DefaultValue = 1.0, Value = 1.0 });
            data.Add("Digital Bus Mark 1 State", new global::Keysight.SA.Data.BooleanParameter { Key = "Digital Bus Mark 1 State" });
            data.Add("Digital Bus Mark 2 State", new global::Keysight.SA.Data.BooleanParameter { Key = "Digital Bus Mark 2 State" });
            // The external mixer's harmonic table may be edited (a measurement may hide the choice while it runs).
            data.Add("EditHarmonicTableCheckBoxAvailable", new global::Keysight.SA.Data.BooleanParameter { Key = "EditHarmonicTableCheckBoxAvailable", DefaultValue = true, Value = true });
            data.Add("Continuous Mode", new global::Keysight.SA.Data.BooleanParameter { Key = "Continuous Mode", DefaultValue = true, Value = true });
            // No external USB preamplifier is connected.
            data.Add("External Usb Preamp Connected", new global::Keysight.SA.Data.BooleanParameter { Key = "External Usb Preamp Connected" });
            data.Add("USB Ext Preamp Serial", new global::Keysight.SA.Data.StringParameter { Key = "USB Ext Preamp Serial", Value = "" });
            // The microwave paths the simulated hardware has: the standard path alone.
            data.Add("Microwave Path Implemented", new global::System.Collections.Hashtable { [global::BriroDor.Types.MicrowavePathEnum.MWPath_StdPath] = true,
                [global::BriroDor.Types.MicrowavePathEnum.MWPath_LnpPath] = false, [global::BriroDor.Types.MicrowavePathEnum.MWPath_MpbPath] = false, [global::BriroDor.Types.MicrowavePathEnum.MWPath_FullPath] = false });
            // Where the demodulating measurements take their data from: the instrument's input (not a capture buffer).
            data.Add("DataSource", HostEnum("DataSource", global::BriroDor.Types.DataSourceSoapp.InstIF));
            // No smart noise source, so none was connected or taken away.
            data.Add("IsSNSChanged", new global::Keysight.SA.Data.BooleanParameter { Key = "IsSNSChanged" });
            // The rear-panel trigger outputs 1 to 3: off, positive polarity.
            foreach (var n in new[] { "1", "2", "3" })
            {
                data.Add("Trig" + n + "Out", HostEnum("Trig" + n + "Out", global::BriroDor.Types.TrigOutMode.Off));
                data.Add("Trig" + n + "OutPolarity", HostEnum("Trig" + n + "OutPolarity", global::BriroDor.MAC.PhysicsEnums.TriggerSlope.Positive));
            }
            // The host serves its active database to the utilities that ask for it.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::Keysight.SA.Data.IActiveDatabase>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService<global::Keysight.SA.Data.IActiveDatabase>(active);
            // The host serves its resource managers.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.ISAResourceManagerFactory>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService(new global::BriroDor.InstInterfaces.ISAResourceManagerFactory());
            // The simulated instrument sends no signal out of its external IF output.
            data.Add("ExtIFOut", new global::Keysight.SA.Data.BooleanParameter { Key = "ExtIFOut" });
            // Amplitude-correction limit lines are a licensed feature: not allowed.
            data.Add("AmpcorLLAllowed", false);
            // The host's amplitude corrections (its own and the multiport adapter's): none defined, none applied, no groups.
            foreach (var key in new[] { "AmpcorApplyCorrections", "AmpcorGroupState", "AmpcorGroupBreakState", "IsAmpcorGroupBreak", "MPAdapterAmpcorApplyCorrections" })
                data.Add(key, new global::Keysight.SA.Data.BooleanParameter { Key = key });
            foreach (var key in new[] { "AmpcorDescription", "MPAdapterAmpcorDescription" })
                data.Add(key, new global::Keysight.SA.Data.ListParameter { Key = key });
            // No preselector in the receiver's signal path: its state is off.
            data.Add("EMIPreselectorState", new global::Keysight.SA.Data.BooleanParameter { Key = "EMIPreselectorState" });
            data.Add("RF Presel Band Lock", HostEnum("RF Presel Band Lock", global::BriroDor.Types.RFPreselBandLock.Off));
            // The RF preselector's calibrator is off and its DDS and tuned frequencies are unset; no DRI, no tracking generator temperature gain switch.
            data.Add("Rf Presel Calibrator", HostEnum("Rf Presel Calibrator", global::BriroDor.Types.RfPreselCalibratorType.Off));
            foreach (var key in new[] { "RF Presel DDS Frequency", "RF Presel TunedFrequency" })
                data.Add(key, new global::Keysight.SA.Data.FrequencyParameter { Key = key });
            foreach (var key in new[] { "DRIState", "TGTemperatureGainAndTilt" })
                data.Add(key, new global::Keysight.SA.Data.BooleanParameter { Key = key });
            // Limit lines are not per MHz.
            data.Add("PerMHzState", new global::Keysight.SA.Data.BooleanParameter { Key = "PerMHzState" });
            // The system's legacy averaging of hold traces and legacy peak detector: off.
            data.Add("LegacyAverageHold", new global::Keysight.SA.Data.BooleanParameter { Key = "LegacyAverageHold" });
            data.Add("LegacyPeakDetector", new global::Keysight.SA.Data.BooleanParameter { Key = "LegacyPeakDetector" });
            // No frequency scan range handed to the swept analyzer (its range to SA): off.
            data.Add("SA Use Range Settings", new global::Keysight.SA.Data.BooleanParameter { Key = "SA Use Range Settings" });
            // The system's extension of the band limits applies to no measurement: off.
            data.Add("UseGlobalExtendBandLimit", new global::Keysight.SA.Data.BooleanParameter { Key = "UseGlobalExtendBandLimit" });
            // The simulated instrument's mixing is not locked for image shift.
            data.Add("ImageShiftMixingLock", HostEnum("ImageShiftMixingLock", global::BriroDor.Types.ImageShiftMixingLockEnum.UnlockedMixing));
            // The main IF path; no external digital IF is available or selected.
            data.Add("IFPathSelection", HostEnum("IFPathSelection", global::BriroDor.Types.IFPathSelection.Main));
            foreach (var key in new[] { "ExternalDifSelected", "ExternalDifAvailable" })
                data.Add(key, new global::Keysight.SA.Data.BooleanParameter { Key = key });
            // The internal preamplifier that the application keeps for the engines it sets up: off, its low band.
            data.Add("Internal Preamp", new global::Keysight.SA.Data.BooleanParameter { Key = "Internal Preamp" });
            data.Add("Internal Preamp Band", HostEnum("Internal Preamp Band", global::BriroDor.Types.PreampBand.Low));
            // No EMC standard: the analyzer's own filters and detectors; no standard monitoring.
            data.Add(global::BriroDor.Names.EmcStandard, HostEnum(global::BriroDor.Names.EmcStandard, global::BriroDor.Types.EmcStandard.None));
            data.Add(global::BriroDor.Names.EmcStandardMonitor, new global::Keysight.SA.Data.BooleanParameter { Key = global::BriroDor.Names.EmcStandardMonitor });
            // The analog output (a system output setting): off.
            data.Add("Analog Out", HostEnum("Analog Out", global::BriroDor.Types.AnalogOutMode.Off));
            // The limit test's verdict that a measurement publishes: not failed.
            data.Add("Calculate Climits Fail", new global::Keysight.SA.Data.BooleanParameter { Key = "Calculate Climits Fail" });
            // Signal identification (external mixing) is off; its mode stays at the enum's first value.
            data.Add("SigID", new global::Keysight.SA.Data.BooleanParameter { Key = "SigID" });
            data.Add("SigIDMode", HostEnum("SigIDMode", default(global::BriroDor.Types.SigIDMode)));
            // The frequency settings one instance of the platform shares across its measurements: the frequency offset (with
            // the slot that keeps it while another input is chosen) and the centre frequency the user sets, inside the
            // instrument's range less the 5 Hz half of the smallest span at each end, starting at the platform default.
            var platform = data.SafeGet<global::System.Collections.Hashtable>("PlatformDatabase");
            var freqOffset = new global::Keysight.SA.Data.FrequencyParameter { Key = "Frequency Offset", MinValue = -5e11, MaxValue = 5e11, DefaultValue = 0.0, Value = 0.0 };
            var freqOffsetRf = new global::Keysight.SA.Data.FrequencyParameter { Key = "Frequency Offset RF", DefaultValue = 0.0, Value = 0.0 };
            var centerUi = global::Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", "", DataDictionary, global::Keysight.SA.Data.SaveRecallType.BothSave, "Center Frequency UI");
            centerUi.MinValue = (double)platform["FreqMin"] + 5;
            centerUi.MaxValue = (double)platform["FreqMax"] - 5;
            centerUi.DefaultValue = (double)platform["CFDefault"];
            centerUi.Value = centerUi.DefaultValue;
            centerUi.SelectedKey = (DataDictionary["Input Port"] as global::Keysight.SA.Data.IEnumParameter)?.Value;
            foreach (var shared in new global::Keysight.SA.Data.ISetting[] { freqOffset, freqOffsetRf, centerUi })
                data.Add(shared.Key, shared);
        }

        public void AddMeasurement(IMeasurement measurement)
        {
            if (measurement == null) return;
            _measurementContainer[measurement.Name ?? measurement.ScpiName ?? ""] = measurement;
            // The application's dictionary holds each measurement's dictionary under the measurement's name.
            if (measurement.Name != null && (measurement as MeasurementBase)?.DataDictionary is global::Keysight.SA.Data.DataDictionary data && DataDictionary is global::Keysight.SA.Data.DataDictionary own && !own.Contains(measurement.Name))
                own.Add(measurement.Name, data);
        }
        public IMeasurement GetMeasurement(string name) => name != null && _measurementContainer.TryGetValue(name, out var m) ? m : null;

        public MeasurementBase CurrentMeasurement
        {
            get => _current;
            set { if (_current == value) return; _current = value; MeasurementSwappedEvent?.Invoke(this, EventArgs.Empty); }
        }
        IMeasurement IApplication.CurrentMeasurement { get => _current; set => CurrentMeasurement = value as MeasurementBase; }

        public void Preset(bool full)
        {
            Presetting?.Invoke(this, EventArgs.Empty);
            Presetted?.Invoke(this, EventArgs.Empty);
        }
        public void RestartMeas() => _current?.AbortAndRestart();
        public void InitRestart(global::Keysight.Ccl.Api.UI.OverlappedOperationEvent operation) => RestartMeas();

        public bool IsDependencyResolveDeferred => _deferDepth > 0;
        public void DependencyDeferResolve() { _deferDepth++; }
        public void DependencyResolve(object resolveType) { if (_deferDepth > 0) _deferDepth--; }

        public void SaveState() => StateSaving?.Invoke(this, EventArgs.Empty);
        public void RecallState()
        {
            IsStateRecalling = true;
            try { StateRecalling?.Invoke(this, EventArgs.Empty); }
            finally { IsStateRecalling = false; }
            StateRecalled?.Invoke(this, EventArgs.Empty);
        }
        public void SavePowerOnPersistents() { }

        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateScpiNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode parent, string header) => global::BriroDor.Utils.ScpiUtil.FindOrCreate(parent, header);
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateScpiNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode parent, string header, global::Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement suffix)
        {
            var node = global::BriroDor.Utils.ScpiUtil.FindOrCreate(parent, header);
            if (node != null && suffix != null) node.NumericSuffix = suffix;
            return node;
        }

        public event EventHandler MeasurementSwappedEvent;
        public event EventHandler Presetting;
        public event EventHandler Presetted;
        public event EventHandler StateSaving;
        public event EventHandler StateRecalling;
        public event EventHandler StateRecalled;
        public event EventHandler PonPersRecalled;

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { if (disposing) _measurementContainer.Clear(); }

        // A host setting of an enum type, at the given value.
        static global::Keysight.SA.Data.EnumParameter<T> HostEnum<T>(string key, T value)
        {
            var p = new global::Keysight.SA.Data.EnumParameter<T>(true) { Key = key };
            p.DefaultValue = p.Value = value;
            return p;
        }
    }
}
