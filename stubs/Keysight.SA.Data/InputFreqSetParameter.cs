// Stand-in for the host platform's data model: InputFreqSetParameter (Keysight.SA.Data), the center
// frequency kept per signal input; its limits are those of the platform's frequency range. One made for a
// data dictionary selects the input its "Input Port" names.
namespace Keysight.SA.Data
{
    public class InputFreqSetParameter : FrequencySetParameter
    {
        private string _scpiCommand;

        public static InputFreqSetParameter CreateInputFreqSetParameter(string scpiRoot, string scpiNode, object activeIF, string key)
        {
            var p = new InputFreqSetParameter { Key = key, _scpiCommand = scpiRoot + scpiNode };
            var data = activeIF as global::BriroDor.InstInterfaces.IDataDictionary;
            p.MinValue = LookupPlatformMinFrequency(data);
            p.MaxValue = LookupPlatformMaxFrequency(data);
            return p;
        }
        public static InputFreqSetParameter CreateInputFreqSetParameter(string scpiRoot, string scpiNode, global::BriroDor.InstInterfaces.IDataDictionary data, SaveRecallType saveRecallType, string prefix)
        {
            var p = new InputFreqSetParameter { Key = prefix, _scpiCommand = scpiRoot + scpiNode };
            p.SaveRecallType = saveRecallType;
            p.MinValue = LookupPlatformMinFrequency(data);
            p.MaxValue = LookupPlatformMaxFrequency(data);
            p.FollowInputPort(data);
            return p;
        }
        public void CreateScpi(global::Keysight.SA.AppCommon.ScpiExtender scpiExtender) { scpiExtender?.SetScpiCommand(this, _scpiCommand); }
        public IFrequencyParameter GetParameter(global::BriroDor.Types.SignalInput input) { return GetFreqParm(input); }
        public static double LookupPlatformAbsMaxFrequency(global::BriroDor.InstInterfaces.IDataDictionary data) { return LookupPlatformMaxFrequency(data); }
        public static double LookupPlatformAbsMinFrequency(global::BriroDor.InstInterfaces.IDataDictionary data) { return LookupPlatformMinFrequency(data); }
        public static double LookupPlatformMaxFrequency(global::BriroDor.InstInterfaces.IDataDictionary data) { var cf = CenterFrequency(data); return cf != null ? cf.MaxValue : double.MaxValue; }
        public static double LookupPlatformMinFrequency(global::BriroDor.InstInterfaces.IDataDictionary data) { var cf = CenterFrequency(data); return cf != null ? cf.MinValue : double.MinValue; }
        public static double LookupPlatformMaxFrequency(global::BriroDor.Types.SignalInput input, object data) { return LookupPlatformMaxFrequency(data as global::BriroDor.InstInterfaces.IDataDictionary); }
        public static double LookupPlatformMinFrequency(global::BriroDor.Types.SignalInput input, object data) { return LookupPlatformMinFrequency(data as global::BriroDor.InstInterfaces.IDataDictionary); }

        // The platform's frequency range is the range of the center frequency stored in the data.
        private static IFrequencyParameter CenterFrequency(global::BriroDor.InstInterfaces.IDataDictionary data)
        {
            return data != null && data.Contains("Center Frequency") ? data["Center Frequency"] as IFrequencyParameter : null;
        }
        // The measurement type names the parameter, as the string key does in the other form.
        public static InputFreqSetParameter CreateInputFreqSetParameter(string scpiRoot, string scpiNode, object activeIF, System.Enum measurementType)
        {
            return CreateInputFreqSetParameter(scpiRoot, scpiNode, activeIF, measurementType.ToString());
        }

        // The selected key is the signal input the host's "Input Port" names, now and when it changes.
        private void FollowInputPort(global::BriroDor.InstInterfaces.IDataDictionary data)
        {
            if (!(data?["Input Port"] is IEnumParameter port)) return;
            if (port.Value is global::BriroDor.Types.SignalInput input) SelectedKey = input;
            port.ValueChanged += (s, e) => { if (port.Value is global::BriroDor.Types.SignalInput changed) SelectedKey = changed; };
        }
    }
}
