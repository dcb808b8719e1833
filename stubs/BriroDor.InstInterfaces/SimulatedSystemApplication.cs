// Stand-in for the host platform's services: the system application that the host registers with
// the InstrumentServiceProvider as ISystemApplication. It describes the simulated instrument and holds
// the instrument's data dictionary with its platform database under "PlatformDatabase". The same
// object is the system data service (ISystemDataService), the container of the system-wide settings.
// It also holds the instrument-wide amplitude correction settings, and the active set-up's values (IActiveDatabase).
// Beside it the host registers its physics request factories (IPhysicsRequestFactories) of the local instrument.
namespace BriroDor.InstInterfaces
{
    public class SimulatedSystemApplication : ISystemApplication, ISystemDataService, IDataContainer
    {
        public SimulatedSystemApplication()
        {
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("PlatformDatabase", global::BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create());
            // The input settings: the signal comes in at the RF input (its first port), AC coupled (the default the project's own stored
            // coupling takes), no external mixer band chosen, on the internal reference oscillator, with a 10 MHz external
            // reference for when it is chosen.
            var inputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SignalInput>(true) { Key = "Input Port" };
            inputPort.DefaultValue = global::BriroDor.Types.SignalInput.RFInput;
            var coupling = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.InputCoupling>(true) { Key = "Input Coupling" };
            coupling.DefaultValue = global::BriroDor.Types.InputCoupling.AC;
            var rfSignalInput = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.RFSignalInput>(true) { Key = "RF Signal Input" };
            rfSignalInput.DefaultValue = global::BriroDor.Types.RFSignalInput.FpMainRF;
            var rfInputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.RfInputPort>(true) { Key = "RF Input Port" };
            rfInputPort.DefaultValue = global::BriroDor.Types.RfInputPort.RfInput1;
            var extMixBand = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.ExtMixSelection>(true) { Key = "ExtMixBand" };
            var refOsc = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.ReferenceOscillator>(true) { Key = "Reference Oscillator" };
            refOsc.DefaultValue = global::BriroDor.Types.ReferenceOscillator.Internal;
            var extRef = new global::Keysight.SA.Data.FrequencyParameter { Key = "Ext. FreqRef", DefaultValue = 10e6 };
            // No low noise path to lock: the lock is off and cannot be changed.
            var lowNoisePathLock = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.LowNoisePathLockEnum>(true) { Key = "LowNoisePathLock", DefaultEnableState = false, Enabled = false };
            foreach (var setting in new global::Keysight.SA.Data.DataObject[] { inputPort, rfInputPort, coupling, rfSignalInput, extMixBand, refOsc, extRef, lowNoisePathLock })
            {
                setting.Value = setting.DefaultValue;
                this[setting.Key] = setting;
            }
            // The amplitude corrections of the instrument and of the multiport adapter: none described, none applied.
            foreach (var prefix in new[] { "Ampcor", "MPAdapterAmpcor" })
            {
                this[prefix + "Description"] = new global::Keysight.SA.Data.ListParameter { Key = prefix + "Description" };
                this[prefix + "ApplyCorrections"] = new global::Keysight.SA.Data.BooleanParameter { Key = prefix + "ApplyCorrections" };
            }
            this["AmpcorGroupState"] = new global::Keysight.SA.Data.BooleanParameter { Key = "AmpcorGroupState" };
            this["AmpcorGroupBreakState"] = new global::Keysight.SA.Data.BooleanParameter { Key = "AmpcorGroupBreakState" };
            // The values the platform works out for the active set-up: the RF input's centre frequency limits, in the user
            // interface and in the hardware, are the instrument's frequency range.
            var platform = (global::System.Collections.Hashtable)DataDictionary["PlatformDatabase"];
            foreach (var limit in new[] { "CurrentCfUiClip", "CurrentCfHwClip", "CurrentCfHw" })
            {
                ActiveDatabase[limit + "Min"] = (double)platform["FreqMin"];
                ActiveDatabase[limit + "Max"] = (double)platform["FreqMax"];
            }
        }

        public global::Keysight.SA.Data.ActiveDatabase ActiveDatabase { get; } = new global::Keysight.SA.Data.ActiveDatabase();

        public static readonly string[] CorrectionSettingKeys = { "AmpcorDescription", "AmpcorApplyCorrections", "MPAdapterAmpcorDescription", "MPAdapterAmpcorApplyCorrections", "AmpcorGroupState", "AmpcorGroupBreakState" };

        public static readonly string[] InputSettingKeys = { "Input Port", "RF Input Port", "Input Coupling", "RF Signal Input", "ExtMixBand", "Reference Oscillator", "Ext. FreqRef", "LowNoisePathLock" };

        public IDataDictionary DataDictionary { get; set; } = new global::Keysight.SA.Data.DataDictionary();
        public string Model { get; set; } = "Simulated";
        public string ModelName { get; set; } = "Simulated";
        public string ModuleModelNumber { get; set; } = "";
        public global::Keysight.SA.InstConfInterfaces.ProductFamilyEnum ProductFamily { get; set; }
        public global::System.Globalization.CultureInfo[] SupportedCultures { get; set; } = { global::System.Globalization.CultureInfo.InvariantCulture };

        public object this[string key] { get => DataDictionary[key]; set => ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(key, value); }

        // The host registers its system application once, before it creates any application.
        public static void Register()
        {
            if (InstrumentServiceProvider.GetService<ISystemApplication>() != null) return;
            var system = new SimulatedSystemApplication();
            InstrumentServiceProvider.AddService<ISystemApplication>(system);
            if (InstrumentServiceProvider.GetService<ISystemDataService>() == null) InstrumentServiceProvider.AddService<ISystemDataService>(system);
            if (InstrumentServiceProvider.GetService<global::Keysight.SA.Data.IActiveDatabase>() == null) InstrumentServiceProvider.AddService<global::Keysight.SA.Data.IActiveDatabase>(system.ActiveDatabase);
            if (InstrumentServiceProvider.GetService<IPhysicsRequestFactories>() == null) InstrumentServiceProvider.AddService<IPhysicsRequestFactories>(new SimulatedPhysicsRequestFactories());
        }
    }

    public class SimulatedPhysicsRequestFactories : IPhysicsRequestFactories
    {
        public string HostName { get; set; } = "localhost";
        public global::Agilent.Physics.PhysicsRequestFactory SAPhysicsRequestFactory { get; set; } = new global::Agilent.Physics.PhysicsRequestFactory();
    }
}
