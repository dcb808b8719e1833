// Stand-in for the host platform's services: ScpiExtender (Keysight.SA.AppCommon).
namespace Keysight.SA.AppCommon
{
    public class ScpiExtender
    {
        public global::System.Collections.ArrayList GetArrayScpiAlias(global::Keysight.SA.Data.IParameterArray a0) => default;
        public string GetArrayScpiCommand(global::Keysight.SA.Data.IParameterArray a0) => default;
        public string GetArrayScpiQuery(global::Keysight.SA.Data.IParameterArray a0) => default;
        public global::System.Collections.ArrayList GetScpiAlias(global::Keysight.SA.Data.IParameter a0) => default;
        public string GetScpiCommand(global::Keysight.SA.Data.IParameter a0) => default;
        public string GetScpiQuery(global::Keysight.SA.Data.IParameter a0) => default;
        public void SetArrayScpiAlias(global::Keysight.SA.Data.DoubleParameterArray a0, string a1, bool a2, bool a3) { }
        public void SetArrayScpiAlias(global::Keysight.SA.Data.TimeFreqParameterArray a0, string a1, bool a2, bool a3) { }
        public void SetArrayScpiAlias(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1, bool a2, bool a3) { }
        public void SetArrayScpiAlias(global::Keysight.SA.Data.ITimeFreqParameterArray a0, string a1, bool a2, bool a3, bool a4) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IBooleanParameterArray a0) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.BooleanParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IntParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IEnumParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.FrequencyParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.TimeParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.SwitchableParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.EnumParameterArray<object> a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.EnumParameterArray<global::Keysight.SA.Data.MarkerReadOutType> a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.DoubleParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.TimeFreqParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IIntParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.ITimeParameterArray a0, string a1) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IEnumParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.ITimeFreqParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiCommand(global::Keysight.SA.Data.ParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IBooleanParameterArray a0) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.BooleanParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IntParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.FrequencyParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.TimeFreqParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IEnumParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.TimeParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.SwitchableParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.EnumParameterArray<object> a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.EnumParameterArray<global::Keysight.SA.Data.MarkerReadOutType> a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.DoubleParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IIntParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.ITimeParameterArray a0, string a1) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IEnumParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.ITimeFreqParameterArray a0, string a1, bool a2) { }
        public void SetArrayScpiQuery(global::Keysight.SA.Data.ParameterArray a0, string a1, bool a2) { }
        public static void SetImmediateActionCommand(global::Keysight.SA.Data.ImmediateAction a0, string a1) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IBooleanParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IEnumParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IIntParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.ITimeParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IDoubleParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.ITimeFreqParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IFrequencyParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IRelativeAmplitudeParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IListParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IAmplitudeParameter a0, string a1, bool a2, bool a3) { }
        public void SetScpiCommand(global::Keysight.SA.Data.IBooleanParameter a0) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IBooleanParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IEnumParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IIntParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IFrequencyParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IRelativeAmplitudeParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.ITimeParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IStringParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IDoubleParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IAmplitudeParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.TriggerSourceSetParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IntParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.BooleanParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.EnumParameter<global::Keysight.SA.Data.PkSortType> a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, object>>>> a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IListParameter a0, string a1) { }
        public void SetScpiQuery(global::Keysight.SA.Data.IBooleanParameter a0) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IBooleanParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IIntParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IEnumParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IFrequencyParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IRelativeAmplitudeParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.ITimeParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IStringParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IDoubleParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IAmplitudeParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.ITimeFreqParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IntParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.BooleanParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.EnumParameter<global::Keysight.SA.Data.PkSortType> a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.Utils.FixedPosType, object>>>> a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IListParameter a0, string a1) { }
        public void SuppressAmbiguousMnemonicCollisionWarning(global::Keysight.SA.Data.IBooleanParameter a0) { }
        public void SuppressAmbiguousMnemonicCollisionWarning(global::Keysight.SA.Data.ImmediateAction a0) { }
        public object ScpiTable { get; set; }
    }
}
