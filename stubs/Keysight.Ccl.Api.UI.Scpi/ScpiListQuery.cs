// Stand-in for the host platform's command (SCPI) and UI layer: ScpiListQuery (Keysight.Ccl.Api.UI.Scpi).
using Keysight.Ccl.Api.UI.UIAdapters;

namespace Keysight.Ccl.Api.UI.Scpi
{
    // Builds query nodes whose handler answers with a list of values, with or without a numeric suffix.
    public class ScpiListQuery
    {
        public delegate ListValue ListNumericSuffixQueryDelegate(int numericSuffix);
        public delegate ListValue ListQueryDelegate();

        // The list reply parameter, one shared by every caller: each sets it up before it builds a query on it, and hands
        // its data element to the query's action, which the reply then reads.
        public static ListParameter ListQueryParameter { get; } = new ListParameter(new ListDataElement(new double[0]));

        public static ScpiNode CreateScpiNode(string name, System.Delegate query)
        {
            var result = new ListDataElement(new double[0]);
            return new ScpiNode(name, null, new ScpiQuery(null, new QueryUIAction(query, result), new ScpiParameter(result)));
        }

        // The node takes a suffix from 0 (zero-based) or 1 up to maxSuffix and hands it to the handler.
        public static ScpiNode CreateScpiNode(string name, bool isZeroBase, int maxSuffix, ListNumericSuffixQueryDelegate query)
        {
            var suffix = new NumericSuffixDataElement(maxSuffix);
            if (isZeroBase) { suffix.MinValue = 0; suffix.Value = 0; }
            var result = new ListDataElement(new double[0]);
            var node = new ScpiNode(name, null, new ScpiQuery(null, new QueryUIAction(query, result, suffix), new ScpiParameter(result)));
            node.NumericSuffix = suffix;
            return node;
        }
    }
}
