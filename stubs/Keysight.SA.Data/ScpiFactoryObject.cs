// Stand-in for the host platform's data model: ScpiFactoryObject (Keysight.SA.Data), a data object
// that the SCPI and UI layers reach.
namespace Keysight.SA.Data
{
    public abstract class ScpiFactoryObject : DataObject, IScpiFactoryObject
    {
        // The command and query the SCPI layer builds for this object's node, per numeric suffix.
        protected virtual global::BriroDor.GPSA.SAScpiCommand OnCreateScpiCommand(CdfExtensions.SANumericSuffixDataElement numericSuffix) { return null; }
        protected virtual global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(CdfExtensions.SANumericSuffixDataElement numericSuffix) { return null; }
    }
}
