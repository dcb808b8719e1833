// Stand-in for the host platform's services: the system data service (BriroDor.InstInterfaces), the data
// container of the settings the whole instrument shares: its platform database and the selected input port
// (the RF input at first). It is also the system application that holds them.
namespace BriroDor.InstInterfaces
{
    public class SystemDataService : ISystemDataService, ISystemApplication
    {
        public SystemDataService()
        {
            var data = new global::Keysight.SA.Data.DataDictionary("System");
            data.Add("PlatformDatabase", global::BriroDor.PlatformDatabase.SimulatedPlatformDatabase.Create());
            var inputPort = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.SignalInput>(true) { Key = "Input Port" };
            inputPort.DefaultValue = inputPort.Value = global::BriroDor.Types.SignalInput.Rf;
            data.Add("Input Port", inputPort);
            // Auto alignment: the normal one.
            var autoAlign = new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.AutoAlignType>(true) { Key = "Auto Align Type" };
            autoAlign.DefaultValue = autoAlign.Value = global::BriroDor.Types.AutoAlignType.Standard;
            data.Add("Auto Align Type", autoAlign);
            // The display is on (:DISPlay:ENABle).
            data.Add("DisplayEnable", new global::Keysight.SA.Data.BooleanParameter { Key = "DisplayEnable", DefaultValue = true, Value = true });
            DataDictionary = data;
        }

        public IDataDictionary DataDictionary { get; set; }
        public object this[string key] { get { return DataDictionary[key]; } set { DataDictionary[key] = value; } }
        // As the system application it names no particular model (nor model name).
        public string Model { get; set; } = "";
        public string ModelName { get; set; } = "";
        public string ModuleModelNumber { get; set; }
        public global::Keysight.SA.InstConfInterfaces.ProductFamilyEnum ProductFamily { get; set; }
        // The instrument's user interface languages: English.
        public global::System.Globalization.CultureInfo[] SupportedCultures { get; set; } = { global::System.Globalization.CultureInfo.GetCultureInfo("en-US") };

        // The one the host runs, made when first asked for.
        public static ISystemDataService Current
        {
            get
            {
                var s = InstrumentServiceProvider.GetService<ISystemDataService>();
                if (s == null)
                {
                    var system = new SystemDataService();
                    InstrumentServiceProvider.AddService<ISystemDataService>(s = system);
                    InstrumentServiceProvider.AddService<ISystemApplication>(system);
                }
                return s;
            }
        }
    }
}
