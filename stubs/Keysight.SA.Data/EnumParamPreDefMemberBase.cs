// Stand-in for the host platform's data model: EnumParamPreDefMemberBase (Keysight.SA.Data), the base
// of the enum parameters whose class lists their own members (TSelf is the deriving class).
namespace Keysight.SA.Data
{
    public class EnumParamPreDefMemberBase<TEnum, TSelf> : EnumParameter<TEnum>
    {
        public EnumParamPreDefMemberBase() : base(false) { }
        public EnumParamPreDefMemberBase(bool autoGenerateMembers) : base(autoGenerateMembers) { }
        public EnumParamPreDefMemberBase(bool autoGenerateMembers, EnumDisplayNameDelegate displayNames) : base(autoGenerateMembers, displayNames) { }
    }
}
