// Stand-in for the host platform's data model: FrequencySetParameter (Keysight.SA.Data), a frequency
// parameter that keeps one frequency parameter per key (per signal input): its value follows the
// item of the selected key, and a change of its value goes to that item.
using System.Collections.Generic;

namespace Keysight.SA.Data
{
    public class FrequencySetParameter : FrequencyParameter
    {
        private readonly Dictionary<object, SetItemInfo<IFrequencyParameter>> _items = new Dictionary<object, SetItemInfo<IFrequencyParameter>>();
        private object _selectedKey;

        public FrequencySetParameter()
        {
            ValueChanged += (s, e) => { if (_selectedKey != null) GetFreqParm(_selectedKey).Value = Value; };
            // Each item takes the set's default (an item never set holds it).
            DefaultValueChanged += (s, e) => { foreach (var info in _items.Values) info.TypedParm.DefaultValue = DefaultValue; };
        }

        public SetItemInfo<IFrequencyParameter> GetFreqItemInfo(object key)
        {
            if (!_items.TryGetValue(key, out var info))
            {
                var item = new FrequencyParameter { Key = Key + ":" + key, MinValue = MinValue, MaxValue = MaxValue, DefaultValue = DefaultValue };
                item.Value = DefaultValue;
                // The set's value is its selected item's: a change of that item shows in the set.
                item.ValueChanged += (s, e) => Refresh();
                _items[key] = info = new SetItemInfo<IFrequencyParameter> { TypedParm = item };
            }
            return info;
        }
        public IFrequencyParameter GetFreqParm(object key) { return GetFreqItemInfo(key).TypedParm; }
        public IFrequencyParameter GetParameter(object key) { return GetFreqParm(key); }
        public object[] GetKeys() { var keys = new object[_items.Count]; _items.Keys.CopyTo(keys, 0); return keys; }
        public double GetPlatformMaxFrequency(object key, global::BriroDor.Utils.ActiveIFDatabase activeIF) { return GetFreqParm(key).MaxValue; }
        public double GetPlatformMinFrequency(object key, global::BriroDor.Utils.ActiveIFDatabase activeIF) { return GetFreqParm(key).MinValue; }
        public void Preset() { foreach (var info in _items.Values) info.TypedParm.Value = info.TypedParm.DefaultValue; Value = DefaultValue; Refresh(); }
        // A set that no one has given an input takes the instrument's input port.
        public void Refresh()
        {
            if (_selectedKey == null) _selectedKey = ((global::BriroDor.InstInterfaces.SystemDataService.Current as global::BriroDor.InstInterfaces.SystemDataService)?.DataDictionary?["Input Port"] as IEnumParameter)?.Value;
            if (_selectedKey != null) Value = GetFreqParm(_selectedKey).Value;
        }
        public object SelectedKey { get { return _selectedKey; } set { _selectedKey = value; Refresh(); } }
    }
}
