// Stand-in for the host platform's measurement engines and signal processing: BebopParameterDataWrapper (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class BebopParameterDataWrapper : System.Collections.Hashtable
    {
        public void CreateParameterData() { }
        public System.Collections.Hashtable ParameterData { get; set; }
        public BebopParameterDataWrapper() { }
        public double this[string key] { get { return base[key] is double v ? v : 0; } set { base[key] = value; } }
    }
}
