// Stand-in for the host platform's services: the system data service that the host registers with
// the InstrumentServiceProvider as ISystemDataService, the data container of the instrument-wide
// settings. It holds the selected input port, the RF input at first, the low noise path lock, the
// external digitizer's state and the instrument's platform database.
namespace BriroDor.InstInterfaces
{
    public class SimulatedSystemDataService : ISystemDataService
    {
        public SimulatedSystemDataService()
        {
            var inputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SignalInput>(true) { Key = "Input Port" };
            inputPort.DefaultValue = inputPort.Value = global::BriroDor.Types.SignalInput.Rf;
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("Input Port", inputPort);
            // No lock on the low noise path.
            var lowNoisePathLock = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.LowNoisePathLockEnum>(true) { Key = "LowNoisePathLock" };
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("LowNoisePathLock", lowNoisePathLock);
            ((global::Keysight.SA.Data.DataDictionary)DataDictionary).Add("PlatformDatabase", global::BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create());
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
