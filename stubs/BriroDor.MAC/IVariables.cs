// Stand-in for the host platform's measurement engines and signal processing: IVariables (BriroDor.MAC),
// the named variables of an engine; MacVariables keeps them in a table, a variable is made on first use. A
// variable named like a writable property of the engine that owns the table reads and writes that property.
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
        internal MacVariable(string name, object owner, System.Reflection.PropertyInfo property) { Name = name; _owner = owner; _property = property; }
        readonly object _owner;
        readonly System.Reflection.PropertyInfo _property;
        object _value;
        public string Name { get; }
        public object Value
        {
            get => _property != null ? _property.GetValue(_owner) : _value;
            set
            {
                if (_property == null) { _value = value; return; }
                var type = System.Nullable.GetUnderlyingType(_property.PropertyType) ?? _property.PropertyType;
                if (value != null && !type.IsInstanceOfType(value))
                    value = type.IsEnum ? System.Enum.ToObject(type, System.Convert.ToInt64(value)) : value is System.IConvertible && typeof(System.IConvertible).IsAssignableFrom(type) ? System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture) : value;
                if (value == null || type.IsInstanceOfType(value)) _property.SetValue(_owner, value);
            }
        }
        double Keysight.SA.Data.IValObject.Value { get => Value == null ? 0 : System.Convert.ToDouble(Value); set => Value = value; }
    }

    public class MacVariables : System.Collections.Hashtable, IVariables
    {
        readonly object _owner;
        public MacVariables() { }
        public MacVariables(object owner) { _owner = owner; }
        System.Reflection.PropertyInfo Property(string name)
        {
            System.Reflection.PropertyInfo p = null;
            // The most derived declaration, where an engine hides a property of its base.
            for (var t = _owner?.GetType(); t != null && p == null; t = t.BaseType)
                p = t.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            return p != null && p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 ? p : null;
        }
        public MacVariable this[string name]
        {
            get
            {
                if (!(base[name] is MacVariable v))
                    base[name] = v = Property(name) is System.Reflection.PropertyInfo p ? new MacVariable(name, _owner, p) : new MacVariable(name, null);
                return v;
            }
        }
        public bool Contains(string name) => base.ContainsKey(name) || Property(name) != null;
        public override bool Contains(object key) => key is string name ? Contains(name) : base.ContainsKey(key);
        public void Add(string name, object value) => base[name] = new MacVariable(name, value);
        public T SafeGetValue<T>(string name) => Contains(name) && this[name].Value is T t ? t : default;
    }
}
