// Stand-in for the host platform's services: the system data service that the host registers with
// the InstrumentServiceProvider as ISystemDataService, the data container of the instrument-wide
// settings. It holds the selected input port, the RF input (its first port) at first, the low noise
// path lock, the amplitude corrections' switch and descriptions, the external digitizer's state, the
// external mixer's frequency limits and the instrument's platform database.
namespace BriroDor.InstInterfaces
{
    public class SimulatedSystemDataService : ISystemDataService
    {
        public SimulatedSystemDataService()
        {
            var inputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SignalInput>(true) { Key = "Input Port" };
            inputPort.DefaultValue = inputPort.Value = global::BriroDor.Types.SignalInput.Rf;
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("Input Port", inputPort);
            var rfInputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.RfInputPort>(true) { Key = "RF Input Port" };
            rfInputPort.DefaultValue = rfInputPort.Value = global::BriroDor.Types.RfInputPort.RfInput1;
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("RF Input Port", rfInputPort);
            // No lock on the low noise path.
            var lowNoisePathLock = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.LowNoisePathLockEnum>(true) { Key = "LowNoisePathLock" };
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("LowNoisePathLock", lowNoisePathLock);
            var platformDatabase = global::BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create();
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("PlatformDatabase", platformDatabase);
            // With no external mixer set up, the mixer's frequency limits are the instrument's own tuning range.
            var extMixFreqLimits = new global::Keysight.SA.Data.FrequencyParameter { Key = "ExtMixFreqLimits", MinValue = (double)platformDatabase["FreqMin"], MaxValue = (double)platformDatabase["FreqMax"] };
            extMixFreqLimits.DefaultValue = extMixFreqLimits.Value = (double)platformDatabase["CFDefault"];
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("ExtMixFreqLimits", extMixFreqLimits);
            // No amplitude corrections (nor correction groups) applied, none described, for the RF input or an adapter.
            foreach (var key in new[] { "AmpcorApplyCorrections", "AmpcorGroupState", "AmpcorGroupBreakState", "MPAdapterAmpcorApplyCorrections" })
                ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(key, new global::Keysight.SA.Data.BooleanParameter { Key = key });
            foreach (var key in new[] { "AmpcorDescription", "MPAdapterAmpcorDescription" })
                ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(key, new global::Keysight.SA.Data.ListParameter { Key = key });
            // No external digitizer: none available, none selected.
            foreach (var key in new[] { "ExternalDifAvailable", "ExternalDifSelected" })
                ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(key, new global::Keysight.SA.Data.BooleanParameter { Key = key });
        }

        public IDataDictionary DataDictionary { get; set; } = new global::Keysight.SA.Data.DataDictionary();
        public object this[string p0] { get => DataDictionary.Contains(p0) ? DataDictionary[p0] : null; set => ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add(p0, value); }

        // The host registers its system data service once, before it creates any application.
        public static ISystemDataService Register()
        {
            var service = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (service == null) InstrumentServiceProvider.AddService<ISystemDataService>(service = new SimulatedSystemDataService());
            return service;
        }
    }
}
