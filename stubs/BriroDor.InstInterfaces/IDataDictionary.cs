// Stand-in for the host platform's data model: IDataDictionary (BriroDor.InstInterfaces), the
// settings of an application or measurement stored by name; the project also reads it as a plain dictionary.
using System;
using System.Collections;

namespace BriroDor.InstInterfaces
{
    public interface IDataDictionary : IDictionary
    {
        string Name { get; }
        IDataDictionary Parent { get; set; }
        object this[string key] { get; set; }
        new ICollection Keys { get; }
        new int Count { get; }
        System.Collections.Generic.List<string> NonClippingList { get; }
        System.Collections.Generic.IDictionary<string, string> KeyConversionTable { get; set; }
        void Add(string key, object value);
        void Remove(string key);
        new void Clear();
        bool Contains(string key);
        bool ContainsKey(string key);
        bool Contains(string key, bool searchUpper);
        object SafeGet(string key);
        object SafeGet(string key, bool searchUpper);
        T SafeGet<T>(string key);
        T SafeGetIfExists<T>(string key);
        T SafeGetValue<T>(string key);
        T SafeVGetEnum<T>(string key);
        bool SafeVGetBool(string key);
        int SafeVGetInt(string key);
        double SafeVGetDouble(string key);
        bool SearchUpper { get; set; }
        object SafeBind(string key, Type type);
        Hashtable GetDataCollection(object policy);
        void SetDataCollection(Hashtable collection);
        new IDictionaryEnumerator GetEnumerator();
        event EventHandler Presetting;
        event EventHandler Presetted;
        event EventHandler Recalled;
    }
}
