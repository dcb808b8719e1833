// Stand-in for the host platform's measurement engines and signal processing: BebopParameterDataWrapper (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class BebopParameterDataWrapper
    {
        public void Clear() { }
        public void CreateParameterData() { }
        public int Count { get; set; }
        public System.Collections.Hashtable ParameterData { get; set; }
        public BebopParameterDataWrapper() { }
        private readonly System.Collections.Generic.Dictionary<string, double> _items = new System.Collections.Generic.Dictionary<string, double>();
        public double this[string key] { get { _items.TryGetValue(key, out var v); return v; } set { _items[key] = value; } }
    }
}
