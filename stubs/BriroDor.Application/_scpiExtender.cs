// Stand-in for the host platform's services: _scpiExtender (BriroDor.Application).
namespace BriroDor.Application
{
    public class _scpiExtender
    {
        public static void SetArrayScpiAlias(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1, bool a2, bool a3, bool a4) { }
        public static void SetArrayScpiAlias(global::Keysight.SA.Data.IEnumParameterArray a0, string a1, bool a2, bool a3, bool a4) { }
        public static void SetArrayScpiAlias(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1, bool a2, bool a3, bool a4) { }
        public static void SetArrayScpiAlias(global::Keysight.SA.Data.IIntParameterArray a0, string a1, bool a2, bool a3, bool a4) { }
        public static void SetArrayScpiAlias(global::Keysight.SA.Data.ITimeParameterArray a0, string a1, bool a2, bool a3, bool a4) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IIntParameterArray a0, string a1) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IEnumParameterArray a0, string a1) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IRelativeAmplitudeParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IFrequencyParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IEnumParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IIntParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.IAmplitudeParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiCommand(global::Keysight.SA.Data.ITimeParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IIntParameterArray a0, string a1) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IEnumParameterArray a0, string a1) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IBooleanParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IDoubleParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IRelativeAmplitudeParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IFrequencyParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IEnumParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IIntParameterArray a0, string a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.IAmplitudeParameterArray a0, object a1, bool a2) { }
        public static void SetArrayScpiQuery(global::Keysight.SA.Data.ITimeParameterArray a0, string a1, bool a2) { }
        public static void SetImmediateActionCommand(global::Keysight.SA.Data.ImmediateAction a0, string a1) { }
        public static void SetScpiAlias(object a0, string a1) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IBooleanParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IEnumParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IDoubleParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IFrequencyParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IIntParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.BooleanParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IRelativeAmplitudeParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IStringParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IOnOffParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.ITimeParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, object>>>> a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, object>>>> a0, string a1, bool a2, bool a3) { }
        public static void SetScpiAlias(global::Keysight.SA.Data.IExpRepeatParameter a0, string a1, bool a2, bool a3) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IFrequencyParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IBooleanParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IDoubleParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IEnumParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IIntParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.ITimeParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IAmplitudeParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IListParameter a0, object a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IRelativeAmplitudeParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IStringParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IParameter a0, object a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.IOnOffParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.BooleanParameter a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, object>>>> a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, object>>>> a0, string a1) { }
        public static void SetScpiCommand(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, object>>>> a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IFrequencyParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IBooleanParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.ITimeParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IDoubleParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IIntParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IEnumParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IAmplitudeParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IListParameter a0, object a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IRelativeAmplitudeParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IStringParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IParameter a0, object a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.IOnOffParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.BooleanParameter a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwFilterBw, object>>>> a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.RbwShape, object>>>> a0, string a1) { }
        public static void SetScpiQuery(global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, global::Keysight.SA.Data.EnumParamPreDefMemberBase<global::BriroDor.GPSA.SwpTypeAutoRule, object>>>> a0, string a1) { }
        public static void SuppressAmbiguousMnemonicCollisionWarning(global::Keysight.SA.Data.IBooleanParameter a0) { }
    }
}
