using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;


namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMeasReadFetch : MeasReadFetch
    {
        protected string _aliasname;
        public RhoMeasReadFetch(string nodeName, string aliasname, int maxSuffix, bool isZeroBase, ListValueQueryDelagate update)
            : base(nodeName, maxSuffix, isZeroBase, update)
        {
            _aliasname = aliasname;
        }

        /// <summary>
        /// Registers the same alias query under MEASure:RHO, READ:RHO and FETCh:RHO, each with its
        /// own event, so a handler attached to one tree does not answer the others.
        /// </summary>
        public override void ConnectScpi(ScpiTree theTree)
        {
            base.ConnectScpi(theTree);

            ScpiNode measureRoot, readRoot, fetchRoot;
            // FindOrCreate lets several instances share the MEASure, READ and FETCh roots and
            // their RHO children without creating duplicate nodes.
            measureRoot = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "MEASure");
            ScpiNode measureRhoRoot = ApplicationBase.FindOrCreateScpiNode(measureRoot, "RHO");
            // The suffix range and zero-base choice match the base node, so every tree accepts the
            // same suffixes.
            measureRhoRoot.AddChild(ScpiListQuery.CreateScpiNode(_aliasname, _isZeroBase, _maxSuffix, OnMeasureQueryAlias));

            readRoot = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "READ");
            ScpiNode readRhoRoot = ApplicationBase.FindOrCreateScpiNode(readRoot, "RHO");
            readRhoRoot.AddChild(ScpiListQuery.CreateScpiNode(_aliasname, _isZeroBase, _maxSuffix, OnReadQueryAlias));

            fetchRoot = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh");
            ScpiNode fetchRhoRoot = ApplicationBase.FindOrCreateScpiNode(fetchRoot, "RHO");
            fetchRhoRoot.AddChild(ScpiListQuery.CreateScpiNode(_aliasname, _isZeroBase, _maxSuffix, OnFetchQueryAlias));

        }

        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureQueryAlias;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnReadQueryAlias;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchQueryAlias;
    }
}
