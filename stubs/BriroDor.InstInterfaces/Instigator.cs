// Stand-in for the host platform's data model: Instigator (BriroDor.InstInterfaces), a dependency
// rule that can start a resolution: the rules on data objects and on parameter arrays.
namespace BriroDor.InstInterfaces
{
    public abstract class Instigator : global::Common.DR.DependencyInfo
    {
        protected Instigator() { }
        protected Instigator(System.Collections.IEnumerable superiors, string name) : base(superiors, name) { }
    }
}
