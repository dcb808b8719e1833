/*
 * Exposes a measurement's result queries under one more name: after the base class connects its
 * own SCPI nodes, the same alias is attached as a list query below CDPower under each of the
 * MEASure, READ and FETCh roots, each branch raising its own event.
 */
using Keysight.SA.Data;
using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class CdpMeasReadFetch : MeasReadFetch
    {
        private readonly string _aliasName;

        /// <summary>
        /// Each event's current handler is passed to the node when ConnectScpi runs, so handlers
        /// must be attached before that call; later subscriptions do not reach the node.
        /// </summary>
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureQueryAlias;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnReadQueryAlias;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchQueryAlias;

        public CdpMeasReadFetch(string nodeName, string aliasname, int maxSuffix, bool isZeroBase, MeasReadFetch.ListValueQueryDelagate update)
            : base(nodeName, maxSuffix, isZeroBase, update)
        {
            _aliasName = aliasname;
            
        }

        public override void ConnectScpi(ScpiTree theTree)
        {
            // Connect the Core MeasReadFetch (which handles the normal MEAS:name query)
            base.ConnectScpi(theTree);

            // Casting null to NumericSuffixDataElement picks that overload of
            // FindOrCreateScpiNode; the alias nodes reuse the base class's suffix limit and
            // zero-base setting.
            ScpiNode measNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "MEASure", (NumericSuffixDataElement)null);
            ScpiNode cdpMeasNode = ApplicationBase.FindOrCreateScpiNode(measNode, "CDPower", (NumericSuffixDataElement)null);
            cdpMeasNode.AddChild(ScpiListQuery.CreateScpiNode(_aliasName, _isZeroBase, _maxSuffix, OnMeasureQueryAlias));

            ScpiNode readNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "READ", (NumericSuffixDataElement)null);
            ScpiNode cdpReadNode = ApplicationBase.FindOrCreateScpiNode(readNode, "CDPower", (NumericSuffixDataElement)null);
            cdpReadNode.AddChild(ScpiListQuery.CreateScpiNode(_aliasName, _isZeroBase, _maxSuffix, OnReadQueryAlias));

            ScpiNode fetchNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh", (NumericSuffixDataElement)null);
            ScpiNode cdpFetchNode = ApplicationBase.FindOrCreateScpiNode(fetchNode, "CDPower", (NumericSuffixDataElement)null);
            cdpFetchNode.AddChild(ScpiListQuery.CreateScpiNode(_aliasName, _isZeroBase, _maxSuffix, OnFetchQueryAlias));
        }
    }
}
