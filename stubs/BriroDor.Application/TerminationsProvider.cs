// Stand-in for the host platform's services: TerminationsProvider (BriroDor.Application).
namespace BriroDor.Application
{
    public class TerminationsProvider
    {
        public virtual void GetTermination(global::Keysight.SA.Data.IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) { displayTerms = default; actualTerms = default; defaultTerm = default; }
        public virtual void GetTermination(global::Keysight.SA.Data.IIntParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) { displayTerms = default; actualTerms = default; defaultTerm = default; }
        public virtual void GetTermination(global::Keysight.SA.Data.IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) { displayTerms = default; actualTerms = default; defaultTerm = default; }
        public virtual void GetTermination(global::Keysight.SA.Data.IRelativeAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) { displayTerms = default; actualTerms = default; defaultTerm = default; }
        public virtual void GetTermination(global::Keysight.SA.Data.IMarkerYParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) { displayTerms = default; actualTerms = default; defaultTerm = default; }
        protected readonly global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        public TerminationsProvider(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dataDictionary = dataDictionary; }
        public TerminationsProvider() { }
    }
}
