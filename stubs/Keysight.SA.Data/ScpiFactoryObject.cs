// Stand-in for the host platform's data model: ScpiFactoryObject (Keysight.SA.Data), a data object
// that the SCPI and UI layers reach.
namespace Keysight.SA.Data
{
    public abstract class ScpiFactoryObject : DataObject, IScpiFactoryObject
    {
        // The command and query the SCPI layer builds for this object's node, per numeric suffix.
        protected virtual global::BriroDor.GPSA.SAScpiCommand OnCreateScpiCommand(CdfExtensions.SANumericSuffixDataElement numericSuffix) { return null; }
        protected virtual global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(CdfExtensions.SANumericSuffixDataElement numericSuffix) { return null; }

        // The node under the given name, carrying this object's command and/or query.
        public global::Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateScpiNode(string name, bool withCommand, bool withQuery, object numericSuffix, bool p4)
        {
            var suffix = numericSuffix as CdfExtensions.SANumericSuffixDataElement;
            object command = withCommand ? OnCreateScpiCommand(suffix) : null;
            return new global::Keysight.Ccl.Api.UI.Scpi.ScpiNode(name, command as global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand, withQuery ? OnCreateScpiQuery(suffix) : null);
        }
    }
}
