/*
 * Extends MeasReadFetch with one extra list query, named by the alias, under each of MEASure:RHO,
 * READ:RHO and FETCh:RHO, each answered through its own event. The constructor stores the alias,
 * and ConnectScpi builds the base nodes first and then the three alias nodes. Each event's current
 * delegate is passed when the node is built, so handlers must be subscribed before ConnectScpi
 * runs; handlers added later are not seen by those nodes.
 */
using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.RhoCdma1xev
{
    public class RhoMeasReadFetch : MeasReadFetch
    {
        protected string _aliasname = null;

        // This version of the QueryDelegate provides for the addition of a suffix to the measurement command, in this case
        // the suffix will be a sub-array number
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureQueryAlias;
        // Delegates for Read and Fetch queries with list data based on subarray number
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnReadQueryAlias;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchQueryAlias;

        public RhoMeasReadFetch(string nodeName, string aliasname, int maxSuffix, bool isZeroBase, ListValueQueryDelagate update)
            : base(nodeName, maxSuffix, isZeroBase, update)
        {
            _aliasname = aliasname;
        }

        public override void ConnectScpi(ScpiTree theTree)
        {
            // Base registration runs first, so the alias nodes are added next to whatever the base
            // built.
            base.ConnectScpi(theTree);

            // Looked up or created from the root, so the alias joins an existing MEASure:RHO
            // branch rather than duplicating it.
            ScpiNode measure = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "MEASure", (NumericSuffixDataElement)null);
            ScpiNode zerosla = ApplicationBase.FindOrCreateScpiNode(measure, "RHO", (NumericSuffixDataElement)null);
            // Uses the base's zero-base flag and max suffix, so the sub-array suffix range matches
            // the base query.
            zerosla.AddChild(ScpiListQuery.CreateScpiNode(_aliasname, _isZeroBase, _maxSuffix, OnMeasureQueryAlias));

            ScpiNode read = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "READ", (NumericSuffixDataElement)null);
            ScpiNode readslanten = ApplicationBase.FindOrCreateScpiNode(read, "RHO", (NumericSuffixDataElement)null);
            readslanten.AddChild(ScpiListQuery.CreateScpiNode(_aliasname, _isZeroBase, _maxSuffix, OnReadQueryAlias));

            ScpiNode fetch = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh", (NumericSuffixDataElement)null);
            ScpiNode fetchslanten = ApplicationBase.FindOrCreateScpiNode(fetch, "RHO", (NumericSuffixDataElement)null);
            fetchslanten.AddChild(ScpiListQuery.CreateScpiNode(_aliasname, _isZeroBase, _maxSuffix, OnFetchQueryAlias));
        }
    }
}
