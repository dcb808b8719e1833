// Stand-in for the host platform's data model: TriggerSourceSetParameter (Keysight.SA.Data), a
// trigger source parameter with, besides its own value, one trigger source parameter per key (per
// signal input), made when first asked for. The key of the input the host's "Input Port" selects is made
// with the set; its value and default are the set's own, both ways.
using System.Collections.Generic;
using BriroDor.Types;

namespace Keysight.SA.Data
{
    public class TriggerSourceSetParameter : EnumParameter<TriggerSource>
    {
        private readonly Dictionary<object, IEnumParameter<TriggerSource>> _set = new Dictionary<object, IEnumParameter<TriggerSource>>();

        public static TriggerSourceSetParameter CreateTriggerSourceSetParameter(string nodeName, string scpiName, BriroDor.InstInterfaces.IDataDictionary data)
        {
            var set = new TriggerSourceSetParameter { Key = nodeName, _data = data };
            set.FollowSelectedInput();
            return set;
        }

        public void CreateScpi(object scpiExtender) { }
        public object[] GetKeys() { var keys = new object[_set.Count]; _set.Keys.CopyTo(keys, 0); return keys; }
        public object GetParameter(object key) { return GetTrigSrcParm(key); }

        public IEnumParameter<TriggerSource> GetTrigSrcParm(object key)
        {
            IEnumParameter<TriggerSource> p;
            if (key == null) return this;
            if (!_set.TryGetValue(key, out p))
            {
                p = new EnumParameter<TriggerSource> { Members = Members, DefaultValue = DefaultValue, Value = DefaultValue };
                _set[key] = p;
            }
            return p;
        }

        public bool SelectedKeyChangeInProcess { get; set; }

        // The set shows the trigger source of the selected input port: that input's parameter is made with the set,
        // and the set follows its value.
        private BriroDor.InstInterfaces.IDataDictionary _data;
        private object SelectedInput => (_data?["Input Port"] as IEnumParameter)?.Value;
        private void FollowSelectedInput()
        {
            var key = SelectedInput;
            if (key == null) return;
            var p = GetTrigSrcParm(key);
            Value = p.Value;
            p.ValueChanged += (s, e) => { if (Equals(SelectedInput, key)) Value = p.Value; };
        }
    }
}
