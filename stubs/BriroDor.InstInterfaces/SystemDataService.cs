// Stand-in for the host platform's services: the system data service (BriroDor.InstInterfaces), the data
// container of the settings the whole instrument shares: its platform database and the selected input port
// (the RF input at first).
namespace BriroDor.InstInterfaces
{
    public class SystemDataService : ISystemDataService
    {
        public SystemDataService()
        {
            var data = new global::Keysight.SA.Data.DataDictionary("System");
            data.Add("PlatformDatabase", global::BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create());
            var inputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SignalInput>(true) { Key = "Input Port" };
            inputPort.DefaultValue = inputPort.Value = global::BriroDor.Types.SignalInput.Rf;
            data.Add("Input Port", inputPort);
            DataDictionary = data;
        }

        public IDataDictionary DataDictionary { get; set; }
        public object this[string key] { get { return DataDictionary[key]; } set { DataDictionary[key] = value; } }

        // The one the host runs, made when first asked for.
        public static ISystemDataService Current
        {
            get
            {
                var s = InstrumentServiceProvider.GetService<ISystemDataService>();
                if (s == null) InstrumentServiceProvider.AddService<ISystemDataService>(s = new SystemDataService());
                return s;
            }
        }
    }
}
