/*
 * Publishes TOI results under the MEASure, READ and FETCh SCPI trees with both TOI and TOINtercept
 * node names. It also adds an IP3 child under each of those nodes. Each IP3 query calls the
 * matching delegate passed to the constructor with result index 3. ConnectScpi registers the base
 * nodes first, because the IP3 children are attached to nodes found by name.
 */
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application.ScpiListQuery;

namespace BriroDor.Measurements.Toi
{
    internal class ToiMeasReadFetch : MeasReadFetch
    {
        /// <summary>
        /// Caller-supplied queries, each invoked with result index 3 by the IP3 handlers below.
        /// </summary>
        private readonly ListValueQueryDelagate _measCommand;
        private readonly ListValueQueryDelagate _readCommand;
        private readonly ListValueQueryDelagate _fetchCommand;

        public event ListQueryDelegate OnMeasureIp3;
        public event ListQueryDelegate OnReadIp3;
        public event ListQueryDelegate OnFetchIp3;

        public ToiMeasReadFetch(ListValueQueryDelagate update,
            ListValueQueryDelagate measCommand,
            ListValueQueryDelagate readCommand,
            ListValueQueryDelagate fetchCommand)
            : base("TOI", 3, true, update)
        {
            _measCommand = measCommand;
            _readCommand = readCommand;
            _fetchCommand = fetchCommand;
        }

        /// <summary>
        /// The base connection runs twice with _nodeName switched, so both spellings exist before
        /// the FindChild calls below; a missing child leaves toi null and AddChild throws.
        /// </summary>
        public override void ConnectScpi(ScpiTree theTree)
        {
            _nodeName = "TOI";
            base.ConnectScpi(theTree);

            _nodeName = "TOINtercept";
            base.ConnectScpi(theTree);

            // Handlers must be attached before CreateScpiNode, because passing an event from
            // inside the class passes its current delegate, which is null with no subscribers.
            OnMeasureIp3 += ToiMeasReadFetch_OnMeasureIp3;
            OnReadIp3 += ToiMeasReadFetch_OnReadIp3;
            OnFetchIp3 += ToiMeasReadFetch_OnFetchIp3;

            ScpiNode measure = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "MEASure", null);
            ScpiNode toi = measure.FindChild("TOI");
            toi.AddChild(CreateScpiNode("IP3", OnMeasureIp3));
            toi = measure.FindChild("TOINtercept");
            toi.AddChild(CreateScpiNode("IP3", OnMeasureIp3));

            ScpiNode read = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "READ", null);
            toi = read.FindChild("TOI");
            toi.AddChild(CreateScpiNode("IP3", OnReadIp3));
            toi = read.FindChild("TOINtercept");
            toi.AddChild(CreateScpiNode("IP3", OnReadIp3));

            ScpiNode fetch = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh", null);
            toi = fetch.FindChild("TOI");
            toi.AddChild(CreateScpiNode("IP3", OnFetchIp3));
            toi = fetch.FindChild("TOINtercept");
            toi.AddChild(CreateScpiNode("IP3", OnFetchIp3));
        }

        private ListValue ToiMeasReadFetch_OnMeasureIp3()
        {
            return _measCommand(3);
        }

        private ListValue ToiMeasReadFetch_OnReadIp3()
        {
            return _readCommand(3);
        }

        private ListValue ToiMeasReadFetch_OnFetchIp3()
        {
            return _fetchCommand(3);
        }

        /// <summary>
        /// Called from a static method, ListQueryParameter is shared, so each call reconfigures the
        /// same object: ASCII output, a double with relative accuracy 10, and big-endian order.
        /// </summary>
        private static ScpiNode CreateScpiNode(string mnemonic, ListQueryDelegate listQuery)
        {
            ListQueryParameter.OutputFormat = ListResponseFormat.Ascii;
            ListQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10)));
            ListQueryParameter.DoLittleEndian = false;

            QueryUIAction quA = new QueryUIAction(listQuery, (IScpiSetting)ListQueryParameter.DataElement, new IScpiSetting[0]);
            ScpiQuery query = new ScpiQuery(null, quA, new ScpiParameter[] { ListQueryParameter });
            return new ScpiNode(mnemonic, null, query);
        }
    }
}
