// Part of the stand-in for the host platform's services: the image-protect rule of PhysicsTypeRules
// (BriroDor.GPSA.Rules), called on the user's preselection setting.
namespace BriroDor.GPSA.Rules
{
    public static class PhysicsTypeRuleExtensions
    {
        public static global::Keysight.Physics.ImageProtectMode ToPhysics(this global::Keysight.SA.Data.SWPreselectionEnum mode, bool on) => PhysicsTypeRules.ToPhysics(mode, on);
    }
}
