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
            // h3: the application sees the instrument's selected input port, a system-wide setting.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("Input Port", global::BriroDor.InstInterfaces.SystemDataService.Current["Input Port"]);
            // The external mixer's frequency limits: the simulated instrument has no mixer, so they stay unset.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("ExtMixFreqLimits", new global::Keysight.SA.Data.FrequencyParameter { Key = "ExtMixFreqLimits" });
            // The display's markers and (Windows Forms) traces a measurement may use.
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NumMarkers", 12);
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("NumTraces", 6);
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
            // The centre frequency limits the host works out for the set-up: the simulated instrument's range, and no
            // external mixer range.
            var active = new global::Keysight.SA.Data.ActiveDatabase();
            active["CurrentCfUiClipMin"] = 0.0;
            active["CurrentCfUiClipMax"] = 3.6e9;
            active["ExmCfUiClipMin"] = 0.0;
            active["ExmCfUiClipMax"] = 0.0;
            data.Add("ActiveDB", active);
            // No external gain or loss ahead of the inputs.
            data.Add("ExternalGainValueSelection", HostEnum("ExternalGainValueSelection", global::BriroDor.Types.ExtGain.Off));
            foreach (var key in new[] { "ExtGainDb", "ExtGainPreampDb", "ExtGainMsDb", "ExtGainBtsDb", "BBIQ ExtIGain", "BBIQ ExtQGain" })
                data.Add(key, new global::Keysight.SA.Data.RelativeAmplitudeParameter { Key = key });
            data.Add("BBIQ QgainCoupled", new global::Keysight.SA.Data.BooleanParameter { Key = "BBIQ QgainCoupled" });
            // The external mixer settings, with no mixer: no bias, no cable loss, a custom band of the first harmonic.
            data.Add("ExtMixBias", new global::Keysight.SA.Data.DoubleParameter { Key = "ExtMixBias" });
            data.Add("ExtMixBiasState", new global::Keysight.SA.Data.BooleanParameter { Key = "ExtMixBiasState" });
            data.Add("ExtMixCableIFLoss", new global::Keysight.SA.Data.RelativeAmplitudeParameter { Key = "ExtMixCableIFLoss" });
            data.Add("ExtMixBand", HostEnum("ExtMixBand", global::BriroDor.Types.ExtMixSelection.Custom));
            data.Add("HarmonicTableType", HostEnum("HarmonicTableType", default(global::Keysight.SA.InstInterfaces.HarmonicTableType)));
            data.Add("Harmonic", new global::Keysight.SA.Data.IntParameter { Key = "Harmonic", DefaultValue = 1, Value = 1 });
            data.Add("LoDoubler", new global::Keysight.SA.Data.BooleanParameter { Key = "LoDoubler" });
            // The host's physics layer for the measurements' hardware requests.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.IPhysicsRequestFactories>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService<global::BriroDor.InstInterfaces.IPhysicsRequestFactories>(new global::BriroDor.InstInterfaces.PhysicsRequestFactories());
            ApplicationInfo = new HostApplicationInfo(this);
            // The input's impedance: 50 ohm.
            data.Add("Impedance", new global::Keysight.SA.Data.ImpedanceParameter { Key = "Impedance", DefaultValue = 50.0, Value = 50.0 });
            data.Add("Reference Oscillator", HostEnum("Reference Oscillator", global::BriroDor.Types.ReferenceOscillator.Internal));
            // The frequency of an external reference, 10 MHz.
            data.Add("Ext. FreqRef", new global::Keysight.SA.Data.FrequencyParameter { Key = "Ext. FreqRef", DefaultValue = 10e6, Value = 10e6 });
            data.Add("LowNoisePathLock", HostEnum("LowNoisePathLock", global::BriroDor.Types.LowNoisePathLockEnum.None));
            data.Add("Continuous Mode", new global::Keysight.SA.Data.BooleanParameter { Key = "Continuous Mode", DefaultValue = true, Value = true });
            // The host keeps the selected input port (the RF input at first) in the application's dictionary.
            if (!DataDictionary.Contains("Input Port"))
            {
                var h2InputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SignalInput>(true) { Key = "Input Port" };
                h2InputPort.DefaultValue = h2InputPort.Value = global::BriroDor.Types.SignalInput.Rf;
                ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("Input Port", h2InputPort);
            }
            // The host's own input settings: the RF input, AC coupled, on the internal frequency reference (no external one).
            var h2Data = (global::Keysight.SA.Data.DataDictionary)DataDictionary;
            if (!h2Data.Contains("RF Signal Input"))
                h2Data.Add("RF Signal Input", new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.RFSignalInput>(true) { Key = "RF Signal Input", DefaultValue = global::BriroDor.Types.RFSignalInput.RF, Value = global::BriroDor.Types.RFSignalInput.RF });
            if (!h2Data.Contains("Input Coupling"))
                h2Data.Add("Input Coupling", new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.InputCoupling>(true) { Key = "Input Coupling", DefaultValue = global::BriroDor.Types.InputCoupling.AC, Value = global::BriroDor.Types.InputCoupling.AC });
            if (!h2Data.Contains("Reference Oscillator"))
                h2Data.Add("Reference Oscillator", new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.ReferenceOscillator>(true) { Key = "Reference Oscillator", DefaultValue = global::BriroDor.Types.ReferenceOscillator.Internal, Value = global::BriroDor.Types.ReferenceOscillator.Internal });
            if (!h2Data.Contains("Ext. FreqRef"))
                h2Data.Add("Ext. FreqRef", new global::Keysight.SA.Data.FrequencyParameter { Key = "Ext. FreqRef" });
            // The simulated instrument has its RF input alone (no baseband IQ).
            if (!h2Data.Contains("SupportedInputs"))
            {
                var h2Inputs = new global::Keysight.SA.Data.SupportedInputParameter();
                h2Inputs.Inputs.AddRange(new[] { global::BriroDor.Types.SignalInput.Rf, global::BriroDor.Types.SignalInput.RF });
                h2Data.Add("SupportedInputs", h2Inputs);
            }
            // The values the host works out for the active set-up: the RF input's centre frequency limits, in the user
            // interface and in the hardware, are the instrument's frequency range.
            if (!h2Data.Contains("ActiveDB"))
            {
                var h2Platform = h2Data.SafeGet<global::System.Collections.Hashtable>("PlatformDatabase");
                var h2ActiveDb = new global::Keysight.SA.Data.ActiveDatabase();
                foreach (var limit in new[] { "CurrentCfUiClip", "CurrentCfHwClip", "CurrentCfHw" })
                {
                    h2ActiveDb[limit + "Min"] = (double)h2Platform["FreqMin"];
                    h2ActiveDb[limit + "Max"] = (double)h2Platform["FreqMax"];
                }
                h2Data.Add("ActiveDB", h2ActiveDb);
            }
            // The host serves its active database to the utilities that ask for it.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::Keysight.SA.Data.IActiveDatabase>() == null && h2Data["ActiveDB"] is global::Keysight.SA.Data.IActiveDatabase h2Adb)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService<global::Keysight.SA.Data.IActiveDatabase>(h2Adb);
            // The host serves its resource managers.
            if (global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.ISAResourceManagerFactory>() == null)
                global::BriroDor.InstInterfaces.InstrumentServiceProvider.AddService(new global::BriroDor.InstInterfaces.ISAResourceManagerFactory());
            // No external gain in front of the input: preamp, mobile and base station gains of 0 dB.
            foreach (var h2Gain in new[] { "ExtGainPreampDb", "ExtGainMsDb", "ExtGainBtsDb" })
                if (!h2Data.Contains(h2Gain)) h2Data.Add(h2Gain, new global::Keysight.SA.Data.RelativeAmplitudeParameter { Key = h2Gain });
            // The simulated instrument sends no signal out of its external IF output.
            if (!h2Data.Contains("ExtIFOut")) h2Data.Add("ExtIFOut", new global::Keysight.SA.Data.BooleanParameter { Key = "ExtIFOut" });
            // Amplitude-correction limit lines are a licensed feature: not allowed.
            if (!h2Data.Contains("AmpcorLLAllowed")) h2Data.Add("AmpcorLLAllowed", false);
            // The host's amplitude corrections (its own and the multiport adapter's): none defined, none applied, no groups.
            foreach (var h2Key in new[] { "AmpcorApplyCorrections", "AmpcorGroupState", "AmpcorGroupBreakState", "MPAdapterAmpcorApplyCorrections" })
                if (!h2Data.Contains(h2Key)) h2Data.Add(h2Key, new global::Keysight.SA.Data.BooleanParameter { Key = h2Key });
            foreach (var h2Key in new[] { "AmpcorDescription", "MPAdapterAmpcorDescription" })
                if (!h2Data.Contains(h2Key)) h2Data.Add(h2Key, new global::Keysight.SA.Data.ListParameter { Key = h2Key });
            // No preselector in the receiver's signal path: its state is off.
            if (!h2Data.Contains("EMIPreselectorState")) h2Data.Add("EMIPreselectorState", new global::Keysight.SA.Data.BooleanParameter { Key = "EMIPreselectorState" });
            // The input impedance the amplitudes refer to (50 ohm); limit lines are not per MHz.
            if (!h2Data.Contains("Impedance")) h2Data.Add("Impedance", new global::Keysight.SA.Data.ImpedanceParameter { Key = "Impedance" });
            if (!h2Data.Contains("PerMHzState")) h2Data.Add("PerMHzState", new global::Keysight.SA.Data.BooleanParameter { Key = "PerMHzState" });
            // The RF signal comes in at the first RF input.
            if (!h2Data.Contains("RF Input Port"))
                h2Data.Add("RF Input Port", new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.RfInputPort>(true) { Key = "RF Input Port", DefaultValue = global::BriroDor.Types.RfInputPort.RfInput1, Value = global::BriroDor.Types.RfInputPort.RfInput1 });
            // The low-noise path is not locked.
            if (!h2Data.Contains("LowNoisePathLock"))
                h2Data.Add("LowNoisePathLock", new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.LowNoisePathLockEnum>(true) { Key = "LowNoisePathLock", DefaultValue = global::BriroDor.Types.LowNoisePathLockEnum.None, Value = global::BriroDor.Types.LowNoisePathLockEnum.None });
            // Signal identification (external mixing) is off; its mode stays at the enum's first value.
            if (!h2Data.Contains("SigID"))
                h2Data.Add("SigID", new global::Keysight.SA.Data.BooleanParameter { Key = "SigID" });
            if (!h2Data.Contains("SigIDMode"))
                h2Data.Add("SigIDMode", new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SigIDMode>(true) { Key = "SigIDMode", DefaultValue = default(global::BriroDor.Types.SigIDMode), Value = default(global::BriroDor.Types.SigIDMode) });
            // h1: the frequency settings one instance of the platform shares across its measurements: the frequency offset (with
            // the slot that keeps it while another input is chosen) and the centre frequency the user sets, inside the
            // instrument's range less the 5 Hz half of the smallest span at each end, starting at the platform default.
            var h1Platform = h2Data.SafeGet<global::System.Collections.Hashtable>("PlatformDatabase");
            var freqOffset = new global::Keysight.SA.Data.FrequencyParameter { Key = "Frequency Offset", MinValue = -5e11, MaxValue = 5e11, DefaultValue = 0.0, Value = 0.0 };
            var freqOffsetRf = new global::Keysight.SA.Data.FrequencyParameter { Key = "Frequency Offset RF", DefaultValue = 0.0, Value = 0.0 };
            var centerUi = global::Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", "", DataDictionary, global::Keysight.SA.Data.SaveRecallType.BothSave, "Center Frequency UI");
            centerUi.MinValue = (double)h1Platform["FreqMin"] + 5;
            centerUi.MaxValue = (double)h1Platform["FreqMax"] - 5;
            centerUi.DefaultValue = (double)h1Platform["CFDefault"];
            centerUi.Value = centerUi.DefaultValue;
            centerUi.SelectedKey = (DataDictionary["Input Port"] as global::Keysight.SA.Data.IEnumParameter)?.Value;
            foreach (var shared in new global::Keysight.SA.Data.ISetting[] { freqOffset, freqOffsetRf, centerUi })
                if (!h2Data.Contains(shared.Key)) h2Data.Add(shared.Key, shared);
        }

        public void AddMeasurement(IMeasurement measurement) { if (measurement != null) _measurementContainer[measurement.Name ?? measurement.ScpiName ?? ""] = measurement; }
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

        // h3: a host setting of an enum type, at the given value.
        static global::Keysight.SA.Data.EnumParameter<T> HostEnum<T>(string key, T value)
        {
            var p = new global::Keysight.SA.Data.EnumParameter<T>(true) { Key = key };
            p.DefaultValue = p.Value = value;
            return p;
        }
    }
}
