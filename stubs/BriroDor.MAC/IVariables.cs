// Stand-in for the host platform's measurement engines and signal processing: IVariables (BriroDor.MAC),
// the named variables of an engine; MacVariables keeps them in a table, a variable is made on first use.
namespace BriroDor.MAC
{
    public interface IVariables
    {
        MacVariable this[string name] { get; }
        bool Contains(string name);
        void Add(string name, object value);
        T SafeGetValue<T>(string name);
    }

    public class MacVariable : Keysight.SA.Data.IValObject
    {
        public MacVariable(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; set; }
        double Keysight.SA.Data.IValObject.Value { get => Value == null ? 0 : System.Convert.ToDouble(Value); set => Value = value; }
    }

    public class MacVariables : System.Collections.Hashtable, IVariables
    {
        public MacVariable this[string name]
        {
            get
            {
                if (!(base[name] is MacVariable v)) base[name] = v = new MacVariable(name, null);
                return v;
            }
        }
        public bool Contains(string name) => base.Contains(name);
        public void Add(string name, object value) => base[name] = new MacVariable(name, value);
        public T SafeGetValue<T>(string name) => base[name] is MacVariable v && v.Value is T t ? t : default;
    }
}
