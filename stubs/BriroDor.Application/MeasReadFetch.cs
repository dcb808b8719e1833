// Stand-in for the host platform's services: MeasReadFetch (BriroDor.Application).
namespace BriroDor.Application
{
    // The MEASure, READ and FETCh list queries of a measurement: each index is answered by the measurement's update function.
    public class MeasReadFetch
    {
        protected string _nodeName;
        protected int _maxSuffix;
        protected bool _isZeroBase;
        readonly ListValueQueryDelagate _update;
        public MeasReadFetch() { }
        public MeasReadFetch(string nodeName, int maxSuffix, bool isZeroBase, ListValueQueryDelagate update)
        {
            _nodeName = nodeName; _maxSuffix = maxSuffix; _isZeroBase = isZeroBase; _update = update;
        }
        // Results whose values carry their unit prefix.
        public MeasReadFetch(string nodeName, int maxSuffix, bool needPrefixUnit, ListValueQueryDelagate update, bool isZeroBase = false)
            : this(nodeName, maxSuffix, isZeroBase, update) { _needPrefixUnit = needPrefixUnit; }
        protected bool _needPrefixUnit;
        // The handler of the result queries, none when the measurement gave none; an index below the first answers null. The
        // SCPI nodes take suffixes up to the highest; the measurement's own calls may ask for any of its fetch kinds.
        public ListValueQueryDelagate OnUpdate => _update == null ? null : new ListValueQueryDelagate(Update);
        global::Keysight.Ccl.Api.UI.ListValue Update(int index)
        {
            int first = _isZeroBase ? 0 : 1;
            if (index < first) return null;
            return _update(index);
        }
        protected static readonly global::BriroDor.Application.ScpiListQuery.ListQueryParameter ListQueryParameter = new global::BriroDor.Application.ScpiListQuery.ListQueryParameter();
        // Builds :MEASure:<node>[n]?, :READ:<node>[n]? and :FETCh:<node>[n]? with the handlers attached by then.
        public virtual void ConnectScpi(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
        {
            Connect(theTree, "MEASure", OnMeasureQuery);
            Connect(theTree, "READ", OnReadQuery);
            Connect(theTree, "FETCh", OnFetchQuery);
        }
        void Connect(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree, string root, global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate query)
        {
            if (query == null || string.IsNullOrEmpty(_nodeName)) return;
            var parent = ApplicationBase.FindOrCreateScpiNode(theTree.Root, root);
            var old = parent.FindChild(_nodeName);
            if (old != null) parent.DeleteGrandchild(old);
            var node = global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.CreateScpiNode(_nodeName, _isZeroBase, System.Math.Max(_maxSuffix, _isZeroBase ? 0 : 1), query);
            if (old != null) foreach (var child in old.Children.ToArray()) node.AddChild(child);
            parent.AddChild(node);
        }
        public event global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchQuery;
        public event global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureQuery;
        public event global::Keysight.Ccl.Api.UI.Scpi.ScpiListQuery.ListNumericSuffixQueryDelegate OnReadQuery;
        public delegate global::Keysight.Ccl.Api.UI.ListValue ListValueQueryDelagate(int index);
    }
}
