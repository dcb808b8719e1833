// Stand-in for the host platform's services: TerminationsProvider (BriroDor.Application).
namespace BriroDor.Application
{
    public class TerminationsProvider
    {
        public virtual void GetTermination(global::Keysight.SA.Data.IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) { displayTerms = default; actualTerms = default; defaultTerm = default; }
        public TerminationsProvider(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public TerminationsProvider() { }
    }
}
