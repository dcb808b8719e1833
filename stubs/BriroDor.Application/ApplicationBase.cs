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

        public string Name { get; set; }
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
            // h1: the host's system application (the instrument's description and data dictionary) is there before any application.
            global::BriroDor.InstInterfaces.SimulatedSystemApplication.Register();
            // h1: the application sees the host's system-wide input settings (port, coupling, reference) and amplitude corrections as its own.
            var h1System = global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.ISystemDataService>();
            DataDictionary.Parent = h1System?.DataDictionary;
            foreach (var key in global::System.Linq.Enumerable.Concat(global::BriroDor.InstInterfaces.SimulatedSystemApplication.InputSettingKeys, global::BriroDor.InstInterfaces.SimulatedSystemApplication.CorrectionSettingKeys))
                if (h1System?[key] != null) ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(key, h1System[key]);
            // h1: the values the host works out for the active set-up.
            var h1Platform = DataDictionary.SafeGet<global::System.Collections.Hashtable>("PlatformDatabase");
            var activeDb = (h1System as global::BriroDor.InstInterfaces.SimulatedSystemApplication)?.ActiveDatabase ?? new global::Keysight.SA.Data.ActiveDatabase();
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("ActiveDB", activeDb);
            // h1: the frequency settings one instance of the platform shares across its measurements: the frequency offset (with
            // the slot that keeps it while another input is chosen) and the centre frequency the user sets, inside the
            // instrument's range less the 5 Hz half of the smallest span at each end, starting at the platform default.
            var freqOffset = new global::Keysight.SA.Data.FrequencyParameter { Key = "Frequency Offset", MinValue = -5e11, MaxValue = 5e11, DefaultValue = 0.0, Value = 0.0 };
            var freqOffsetRf = new global::Keysight.SA.Data.FrequencyParameter { Key = "Frequency Offset RF", DefaultValue = 0.0, Value = 0.0 };
            var centerUi = global::Keysight.SA.Data.InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", "", DataDictionary, global::Keysight.SA.Data.SaveRecallType.BothSave, "Center Frequency UI");
            centerUi.MinValue = (double)h1Platform["FreqMin"] + 5;
            centerUi.MaxValue = (double)h1Platform["FreqMax"] - 5;
            centerUi.DefaultValue = (double)h1Platform["CFDefault"];
            centerUi.Value = centerUi.DefaultValue;
            centerUi.SelectedKey = (DataDictionary["Input Port"] as global::Keysight.SA.Data.IEnumParameter)?.Value;
            foreach (var shared in new global::Keysight.SA.Data.ISetting[] { freqOffset, freqOffsetRf, centerUi })
                ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(shared.Key, shared);
            // h1: the host's info on the application it made.
            ApplicationInfo = new global::Keysight.SA.Data.ApplicationInfo(this);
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
    }
}
