// Stand-in for the host platform's data model: NumericConstraint (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum NumericConstraint
    {
        None,
    }
}
