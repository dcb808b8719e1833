/*
 * Exposes harmonics results as SCPI queries under MEASure, READ and FETCh by forwarding each query
 * to one of three caller-supplied delegates with a fixed result index. The constructor stores the
 * measure, read and fetch delegates and builds one list parameter. ConnectScpi then subscribes
 * private handlers to the public query events and adds AMPLitude, DISTortion, FREQuency and
 * FUNDamental nodes, with ALL children under AMPLitude and FREQuency, below each HARMonics node.
 * Each handler only adds its offset and calls its delegate, so the index layout lives entirely in
 * the handlers. Every node shares the one list parameter object, which each node-building call
 * reconfigures.
 */
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;


namespace BriroDor.Measurements.Harmonics
{
    /// <summary>
    /// Maps each of the eighteen harmonics queries to a MEASure, READ or FETCh delegate plus an
    /// integer index; it holds no result data itself.
    /// </summary>
    internal class HarmonicsMeasReadFetch : MeasReadFetch
    {
        /// STANDARD MeasReadFetch INTERFACE DECLARATIONS:
        private MeasReadFetch.ListValueQueryDelagate _measCommand;
        /// <summary>
        /// These take the same signature as _measCommand and receive the same indexes the MEASure
        /// path uses, so the three command paths differ only in which delegate is called.
        /// </summary>
        private MeasReadFetch.ListValueQueryDelagate _readCommand;
        private MeasReadFetch.ListValueQueryDelagate _fetchCommand;

        /// All data are all pre-scaled by a library into a floating point double.
        /// All data arrays are returned in a CCL ListValue object and reference
        /// an index into an array.       
        private ListParameter _listQueryParameter;

        /// CCL status events for supported MEAS&gt;&gt;Harmonics&gt;&gt; queries
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureAmplitude;
        /// <summary>
        /// Suffixed events receive the node's numeric suffix as an int; ConnectScpi subscribes one
        /// handler to each before the event is handed to a node.
        /// </summary>
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnReadAmplitude;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchAmplitude;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnMeasureFrequency;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnReadFrequency;
        public event ScpiListQuery.ListNumericSuffixQueryDelegate OnFetchFrequency;

        /// <summary>
        /// Parameterless events serve nodes without a numeric suffix: the ALL children, DISTortion
        /// and FUNDamental.
        /// </summary>
        public event ScpiListQuery.ListQueryDelegate OnMeasureAmplitudeAll;
        public event ScpiListQuery.ListQueryDelegate OnReadAmplitudeAll;
        public event ScpiListQuery.ListQueryDelegate OnFetchAmplitudeAll;
        public event ScpiListQuery.ListQueryDelegate OnMeasureDistortion;
        public event ScpiListQuery.ListQueryDelegate OnReadDistortion;
        public event ScpiListQuery.ListQueryDelegate OnFetchDistortion;
        public event ScpiListQuery.ListQueryDelegate OnMeasureFrequencyAll;
        public event ScpiListQuery.ListQueryDelegate OnReadFrequencyAll;
        public event ScpiListQuery.ListQueryDelegate OnFetchFrequencyAll;
        public event ScpiListQuery.ListQueryDelegate OnMeasureFundamental;
        public event ScpiListQuery.ListQueryDelegate OnReadFundamental;
        public event ScpiListQuery.ListQueryDelegate OnFetchFundamental;

        /// Constructor initializes the Harmonics measurement node for SCPI
        public HarmonicsMeasReadFetch(MeasReadFetch.ListValueQueryDelagate update,
            MeasReadFetch.ListValueQueryDelagate measCommand,
            MeasReadFetch.ListValueQueryDelagate readCommand,
            MeasReadFetch.ListValueQueryDelagate fetchCommand)
            : base("HARMonics", 2, false, update)
        {
            // The delegates are stored without a null check; a null one only fails when its query
            // is first answered.
            _measCommand = measCommand;
            _readCommand = readCommand;
            _fetchCommand = fetchCommand;

            // The one-element array is a placeholder so the parameter has a data element to bind
            // to before any query has run.
            _listQueryParameter = new ListParameter(new ListDataElement(new ListValue(new double[1])));
            // UseSadSingleDoublePatch is set here once, while output format and output parameter
            // are reset on every node creation.
            _listQueryParameter.DoLittleEndian = false;
            _listQueryParameter.UseSadSingleDoublePatch = true;
        }

        ///  Binds this MeasReadFetch class to the SCPI tree and adds the
        ///  Harmonics query nodes below MEASure, READ and FETCh.
        public override void ConnectScpi(ScpiTree theTree)
        {            
            // _nodeName is assigned before base.ConnectScpi so the base class sees the HARMonics
            // name when it connects.
            _nodeName = "HARMonics";           
            // The base call comes before the FindChild calls below, which dereference their
            // results without a null check, so a HARMonics child must already exist under MEASure,
            // READ and FETCh by then.
            base.ConnectScpi(theTree);

            /// Assignment of lexically scoped functions to CCL query events
            OnMeasureAmplitude += new ScpiListQuery.ListNumericSuffixQueryDelegate(HarmonicsMeasReadFetch_OnMeasureAmplitude);
            // Handlers are added on every ConnectScpi call; a second call would attach each
            // handler twice and run the delegate twice per query.
            OnReadAmplitude += new ScpiListQuery.ListNumericSuffixQueryDelegate(HarmonicsMeasReadFetch_OnReadAmplitude);
            OnFetchAmplitude += new ScpiListQuery.ListNumericSuffixQueryDelegate(HarmonicsMeasReadFetch_OnFetchAmplitude);
            OnMeasureAmplitudeAll += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnMeasureAmplitudeAll);
            OnReadAmplitudeAll += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnReadAmplitudeAll);
            OnFetchAmplitudeAll += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnFetchAmplitudeAll);
            OnMeasureDistortion += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnMeasureDistortion);
            OnReadDistortion += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnReadDistortion);
            OnFetchDistortion += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnFetchDistortion);
            OnMeasureFrequency += new ScpiListQuery.ListNumericSuffixQueryDelegate(HarmonicsMeasReadFetch_OnMeasureFrequency);
            OnReadFrequency += new ScpiListQuery.ListNumericSuffixQueryDelegate(HarmonicsMeasReadFetch_OnReadFrequency);
            OnFetchFrequency += new ScpiListQuery.ListNumericSuffixQueryDelegate(HarmonicsMeasReadFetch_OnFetchFrequency);            
            OnMeasureFrequencyAll += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnMeasureFrequencyAll);
            OnReadFrequencyAll += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnReadFrequencyAll);
            OnFetchFrequencyAll += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnFetchFrequencyAll);
            OnMeasureFundamental += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnMeasureFundamental);
            OnReadFundamental += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnReadFundamental);
            OnFetchFundamental += new ScpiListQuery.ListQueryDelegate(HarmonicsMeasReadFetch_OnFetchFundamental);

            //  Create SCPI tree nodes and bind the query events to the nodes.
            ScpiNode measNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "MEASure", null);
            // FindOrCreateScpiNode makes the MEASure root when it is absent, but HARMonics below
            // it is only looked up, never created here.
            ScpiNode measHarmNode = measNode.FindChild("HARMonics");
            // Inside the class an event name yields its current delegate value, so this captures
            // the handler subscribed above; anything subscribed to OnMeasureAmplitude after this
            // line never reaches the node.
            ScpiNode child = CreateScpiArrayNode("AMPLitude", OnMeasureAmplitude);
            measHarmNode.AddChild(child);
            // ALL is added under the AMPLitude node rather than under HARMonics, giving
            // MEASure:HARMonics:AMPLitude:ALL.
            child.AddChild(CreateScpiNode("ALL", OnMeasureAmplitudeAll));
            measHarmNode.AddChild(CreateScpiNode("DISTortion", OnMeasureDistortion));
            child = CreateScpiArrayNode("FREQuency", OnMeasureFrequency);
            measHarmNode.AddChild(child);
            child.AddChild(CreateScpiNode("ALL", OnMeasureFrequencyAll));
            measHarmNode.AddChild(CreateScpiNode("FUNDamental", OnMeasureFundamental));

            //  Create SCPI tree nodes and bind the query events to the nodes.
            ScpiNode readNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "READ", null);
            // Same layout as the MEASure branch, bound to the READ events and therefore to
            // _readCommand.
            ScpiNode readHarmNode = readNode.FindChild("HARMonics");
            child = CreateScpiArrayNode("AMPLitude", OnReadAmplitude);
            readHarmNode.AddChild(child);
            child.AddChild(CreateScpiNode("ALL", OnReadAmplitudeAll));
            readHarmNode.AddChild(CreateScpiNode("DISTortion", OnReadDistortion));
            child = CreateScpiArrayNode("FREQuency", OnReadFrequency);
            readHarmNode.AddChild(child);
            child.AddChild(CreateScpiNode("ALL", OnReadFrequencyAll));
            readHarmNode.AddChild(CreateScpiNode("FUNDamental", OnReadFundamental));

            //  Create SCPI tree nodes and bind the query events to the nodes.
            ScpiNode fetchNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "FETCh", null);
            // Same layout again for FETCh, bound to the FETCh events and therefore to
            // _fetchCommand.
            ScpiNode fetchHarmNode = fetchNode.FindChild("HARMonics");
            child = CreateScpiArrayNode("AMPLitude", OnFetchAmplitude);
            fetchHarmNode.AddChild(child);
            child.AddChild(CreateScpiNode("ALL", OnFetchAmplitudeAll));
            fetchHarmNode.AddChild(CreateScpiNode("DISTortion", OnFetchDistortion));
            child = CreateScpiArrayNode("FREQuency", OnFetchFrequency);
            fetchHarmNode.AddChild(child);
            child.AddChild(CreateScpiNode("ALL", OnFetchFrequencyAll));          
            fetchHarmNode.AddChild(CreateScpiNode("FUNDamental", OnFetchFundamental));
        }


        #region Harmonics SCPI Event Handlers
        /////////////////////  Event Handler definitions

        private ListValue HarmonicsMeasReadFetch_OnMeasureAmplitude(int index)
        {
            // Amplitude indexes start at 2, so AMPLitude3 requests index 5 and AMPLitude10
            // requests index 12; index 13 is taken by the AMPLitude:ALL query below.
            return _measCommand(2 + index);
        }

        private ListValue HarmonicsMeasReadFetch_OnReadAmplitude(int index)
        {
            return _readCommand(2 + index);
        }

        private ListValue HarmonicsMeasReadFetch_OnFetchAmplitude(int index)
        {
            return _fetchCommand(2 + index);
        }

        private ListValue HarmonicsMeasReadFetch_OnMeasureAmplitudeAll()
        {
            // Index 13 sits right after the suffixed amplitude range that ends at 12.
            return _measCommand(13);
        }

        private ListValue HarmonicsMeasReadFetch_OnReadAmplitudeAll()
        {
            return _readCommand(13);
        }
       

        private ListValue HarmonicsMeasReadFetch_OnFetchAmplitudeAll()
        {
            return _fetchCommand(13);
        }

        private ListValue HarmonicsMeasReadFetch_OnMeasureDistortion()
        {
            // Distortion uses index 14, which is also the base offset of the frequency range
            // below.
            return _measCommand(14);
        }

        private ListValue HarmonicsMeasReadFetch_OnReadDistortion()
        {
            return _readCommand(14);
        }

        private ListValue HarmonicsMeasReadFetch_OnFetchDistortion()
        {
            return _fetchCommand(14);
        }

        private ListValue HarmonicsMeasReadFetch_OnMeasureFrequency(int index)
        {
            // FREQuency3 requests 14 + 3 = 17 and FREQuency10 requests 24, leaving 25 for
            // FREQuency:ALL.
            return _measCommand(14 + index);
        }

        private ListValue HarmonicsMeasReadFetch_OnReadFrequency(int index)
        {
            return _readCommand(14 + index);
        }

        private ListValue HarmonicsMeasReadFetch_OnFetchFrequency(int index)
        {
            return _fetchCommand(14 + index);
        }

        private ListValue HarmonicsMeasReadFetch_OnMeasureFrequencyAll()
        {
            // Index 25 follows the suffixed frequency range that ends at 24.
            return _measCommand(25);
        }

        private ListValue HarmonicsMeasReadFetch_OnReadFrequencyAll()
        {
            return _readCommand(25);
        }

        private ListValue HarmonicsMeasReadFetch_OnFetchFrequencyAll()
        {
            return _fetchCommand(25);
        }

        private ListValue HarmonicsMeasReadFetch_OnMeasureFundamental()
        {
            // Index 26 is the highest fixed index used by any handler.
            return _measCommand(26);
        }

        private ListValue HarmonicsMeasReadFetch_OnReadFundamental()
        {
            return _readCommand(26);
        }


        private ListValue HarmonicsMeasReadFetch_OnFetchFundamental()
        {
            return _fetchCommand(26);
        }

        /////////////////////  End of Event Handler definitions.

        #endregion Harmonics SCPI Event Handlers

        #region Scpi Tree Node Generation
        //////////////////////  Create SCPI nodes bound to event handlers
        private ScpiNode CreateScpiNode(string mnemonic, ScpiListQuery.ListQueryDelegate listQuery)
        {
            // This writes to the shared _listQueryParameter, so every node built so far sees the
            // same format and output parameter; changing them for one node changes them for all.
            _listQueryParameter.OutputFormat = ListResponseFormat.FloatDigit;
            _listQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            _listQueryParameter.DoLittleEndian = false;

            // The query action pairs the event delegate with the shared parameter's data element,
            // into which the returned ListValue is placed for output.
            QueryUIAction querySet = new QueryUIAction(listQuery, _listQueryParameter.DataElement);
            // The same parameter instance is passed to every ScpiQuery this class builds.
            ScpiQuery query = new ScpiQuery(null, querySet, new ScpiParameter[] { _listQueryParameter });
            return new ScpiNode(mnemonic, null, query);
        }

        private ScpiNode CreateScpiArrayNode(string mnemonic, ScpiListQuery.ListNumericSuffixQueryDelegate listQuery)
        {
            // A fresh suffix element is made per node, so AMPLitude and FREQuency under each root
            // keep separate suffix values.
            NumericSuffixDataElement arraySuffix = new NumericSuffixDataElement(10);

            _listQueryParameter.OutputFormat = ListResponseFormat.FloatDigit;
            _listQueryParameter.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            _listQueryParameter.DoLittleEndian = false;

            // Passing arraySuffix here lets the query action read the node's numeric suffix and
            // hand it to the ListNumericSuffixQueryDelegate as its index.
            QueryUIAction querySet = new QueryUIAction(listQuery, _listQueryParameter.DataElement, arraySuffix);
            ScpiQuery query = new ScpiQuery(null, querySet, new ScpiParameter[] { _listQueryParameter });
            ScpiNode scpiNode = new ScpiNode(mnemonic, null, query);
            // The node and its query action share this one suffix element, which is how the parsed
            // suffix reaches the handler.
            scpiNode.NumericSuffix = arraySuffix;

            return scpiNode;
        }
        ///////////  End of SCPI Node generation
        #endregion Scpi Tree Node Generation
    }
}
