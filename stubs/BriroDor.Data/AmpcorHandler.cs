// Stand-in for the host platform's data model: AmpcorHandler (BriroDor.Data), a set of amplitude
// correction tables that a measurement keeps beside its engine's.
namespace BriroDor.Data
{
    public class AmpcorHandler : global::BriroDor.GPSA.EngineAmpcorHandler
    {
        public AmpcorHandler(int length) : base(length) { }
    }
}
