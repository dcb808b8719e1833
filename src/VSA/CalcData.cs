/*
 * Builds the SCPI query and command nodes that read calculated trace data, limit-line failure,
 * data-register state and the equalizer-relative flag for a VSA measurement, and binds each node
 * to a private handler here. AddScpi must run first, because it stores the application,
 * measurement and data dictionary that every handler reads. It also takes the trace and register
 * counts that bound the numeric suffixes. The equalizer, register and limit nodes are shared
 * across measurements and are added only when the tree lacks them, while the CALCulate:<meas>:DATA
 * subtree is added on every call. Each Create method pairs a delegate with the data elements that
 * carry its result, its suffix and its parameters. Trace handlers forward to the stored
 * measurement, while register, limit and equalizer handlers look up the application's current
 * measurement each time they run.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using SANumericSuffixDataElement = Keysight.SA.Data.CdfExtensions.SANumericSuffixDataElement;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// CalcData category.
    /// </summary>
    public class CalcData
    {
        // Instrument default value for limit line testing when the parameter is not provided
        public const bool DEF_SCALELIMIT = true;

        #region delegates

        // UI action
        private delegate CalcDataValueType CalcDataHeadTypeQueryDelegate(int index, string name);

        /// <summary>
        /// Delegates named Inx take the numeric suffix of the SCPI node as their first argument;
        /// handlers treat it as one-based.
        /// </summary>
        private delegate bool BoolInxQueryDelegate(int index);

        private delegate bool BoolQueryDelegate();

        /// <summary>
        /// The argument order must match the data elements passed to the QueryUIAction after the
        /// result element: suffix, then part type, then the scale-limit flag.
        /// </summary>
        private delegate Keysight.Ccl.Api.UI.ListValue CalcDataQueryDelegate(int index, CalcDataPartType partType, bool isScaleLimit);

        /// <summary>
        /// Returns double rather than int because its result element is the DoubleDataElement
        /// inside IntQueryParameter.
        /// </summary>
        private delegate double DoubleInxLimitQueryDelegate(int index, bool isScaleLimit);

        private delegate double DoubleInxQueryDelegate(int index);

        private delegate Keysight.Ccl.Api.UI.ListValue ListInxNameQueryDelegate(int index, string name);
        private delegate Keysight.Ccl.Api.UI.ListValue ListInxQueryDelegate(int index);
        private delegate string StringInxNameQueryDelegate(int index, string name);
        private delegate string StringInxQueryDelegate(int index);
        private delegate void VoidCommandDelegate();
        private delegate void VoidInxCommandDelegate(int index);

        #endregion delegates

        #region members

        /// <summary>
        /// Set in AddScpi; handlers that resolve the current measurement go through it, so it must
        /// be an ApplicationBase by the time any of them run.
        /// </summary>
        private ApplicationBase _app;
        /// <summary>
        /// The measurement that registered these nodes; every trace-data handler forwards to it,
        /// whichever measurement is current.
        /// </summary>
        private IVsaMeasurementBase _meas;
        /// <summary>
        /// The registering measurement's data dictionary; CorrFeqRelQuery falls back to it when the
        /// current measurement is not a VSA measurement.
        /// </summary>
        private IDataDictionary _data;
        #endregion members

        /// <summary>
        /// Evaluated fresh on each read against the application's current measurement, so it needs
        /// AddScpi to have set _app.
        /// </summary>
        public bool CalcClimFail
        {
            // Shares its logic with the CALCulate:CLIMits:FAIL? handler, so the property and the
            // SCPI query always agree.
            get { return CalcClimFailQuery(); }
        }

        #region scpi

        /// <summary>
        /// :CALCulate:<meas>:DATA?
        /// :CALCulate:<meas>:DATA:POINts?
        /// :CALCulate:<meas>:DATA:RAW?
        /// :CALCulate:<meas>:DATA:RAW:POINts?
        /// :CALCulate:<meas>:DATA:RAW:COMPlex?
        /// :CALCulate:<meas>:DATA:NAMes?
        /// :CALCulate:<meas>:DATA:HEADer:NAMes?
        /// :CALCulate:<meas>:DATA:HEADer:TYPE? <Str>
        /// :CALCulate:<meas>:DATA:HEADer[:NUMBer]? <Str>
        /// :CALCulate:<meas>:DATA:HEADer:STRing? <Str>
        /// :CALCulate:<meas>:DATA:TABLe:NAMes?
        /// :CALCulate:<meas>:DATA:TABLe:UNIT? [Str]
        /// :CALCulate:<meas>:DATA:TABLe[:NUMBer]? [Str]
        /// :CALCulate:<meas>:DATA:TABLe:STRing? [Str]
        /// :CALCulate:CLIMits:FAIL?
        /// :CALCulate:DATA:REGister:EMPTy? <index>
        /// :CALCulate:DATA:REGister:REMove <index>
        /// :CALCulate:DATA:REGister:ALL:REMove
        /// [:SENSe]:CORRection:FEQualizer:RELative?
        /// </summary>
        /// <param name="theTree"></param>
        /// <param name="meas"></param>
        public void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree, IVsaMeasurementBase meas)
        {
            // A parent that is not an ApplicationBase leaves _app null; the register, limit and
            // equalizer handlers all dereference it.
            _app = meas.ParentApplication as ApplicationBase;
            _meas = meas;
            _data = meas.DataDictionary;
            // Both counts are unboxed from the dictionary with an int cast, so the stored values
            // must be boxed ints.
            int numTraces = (int)_data[NameStringTrace.NumTraces];
            // This count bounds the REGister suffix, and the handlers subtract one from the suffix
            // to index DataRegisters.
            int numRegisters = (int)_data[NameStringApp.NumDataRegisters];

            // Common definition for all measurements
            if (theTree.FindNode("SENSe:CORRection:FEQualizer:RELative") == null)
            {
                MeasUtil.AddScpiNode(
                    theTree.Root,
                    "[:SENSe]:CORRection:FEQualizer:RELative",
                    null,
                    CreateCorrFeqRelQuery());    
                }
            
            // Register nodes do not depend on the measurement, so only the first AddScpi call
            // creates them; later measurements reuse that subtree.
            if (theTree.FindNode("CALCulate:DATA:REGister") == null)
            {
                // The upper bound of the suffix is the register count; the two bool arguments are
                // passed through as they stand.
                SANumericSuffixDataElement registerID = new SANumericSuffixDataElement(false, numRegisters, false);

                // CALCulate:DATA
                var calc = MeasUtil.AddScpiNode(theTree.Root, "CALCulate:DATA");
                // registerID is passed by ref, so AddScpiNode may replace it; the EMPTy and REMove
                // creators below must run after this line so they bind the element the node
                // actually uses.
                var register = MeasUtil.AddScpiNode(calc, "REGister", ref registerID);
                MeasUtil.AddScpiNode(register, "EMPTy", null, CreateCalcDataEmptyQuery(registerID));
                MeasUtil.AddScpiNode(register, "REMove", CreateCalcDataRemoveCommand(registerID), null);
                // ALL:REMove takes no suffix, so its command is built without registerID even
                // though it sits under the suffixed REGister node.
                MeasUtil.AddScpiNode(register, "ALL:REMove", CreateCalcDataRemoveAllCommand(), null);
            }

            // CALCulate:CLIMits
            if (theTree.FindNode("CALCulate:CLIMits") == null)
            {
                // Guarded like the register subtree, so one FAIL? node serves every measurement
                // and reports on whichever is current.
                var climits = MeasUtil.AddScpiNode(theTree.Root, "CALCulate:CLIMits");
                MeasUtil.AddScpiNode(climits, "FAIL", null, CreateCalcClimFailQuery());
            }

            // CALCulate:<meas>

            SANumericSuffixDataElement inx = new SANumericSuffixDataElement(false, numTraces, false);
            // Unlike the shared nodes above, this subtree is keyed by the measurement's ScpiName
            // and carries no FindNode guard, so each call adds nodes under its own name.
            string path = "CALCulate:" + _meas.ScpiName;
            // inx goes in by ref and may be replaced, so the child nodes below are built only
            // after this call and see the final suffix element; for example, with numTraces 4,
            // DATA3 reaches the handlers as index 3 and reads Traces[2].
            var cdata = MeasUtil.AddScpiNode(
                theTree.Root,
                path + ":DATA",
                null,
                CreateCalcDataQuery(inx),
                ref inx);
            MeasUtil.AddScpiNode(cdata, "POINts", null, CreateCalcDataPointsQuery(inx));
            MeasUtil.AddScpiNode(cdata, "RAW:POINts", null, CreateCalcDataRawPointsQuery(inx));
            MeasUtil.AddScpiNode(cdata, "NAMes", null, CreateCalcDataNamesQuery(inx));
            MeasUtil.AddScpiNode(cdata, "RAW", null, CreateCalcRawDataQuery(inx));
            MeasUtil.AddScpiNode(cdata, "RAW:COMPlex", null, CreateCalcRawDataComplexQuery(inx));
            MeasUtil.AddScpiNode(cdata, "HEADer:NAMes", null, CreateCalcDataHeadNamesQuery(inx));
            MeasUtil.AddScpiNode(cdata, "HEADer:TYPE", null, CreateCalcDataHeadTypeQuery(inx));
            MeasUtil.AddScpiNode(cdata, "HEADer[:NUMBer]", null, CreateCalcDataHeadNumbQuery(inx));
            MeasUtil.AddScpiNode(cdata, "HEADer:STRing", null, CreateCalcDataHeadStrQuery(inx));
            MeasUtil.AddScpiNode(cdata, "TABLe:NAMes", null, CreateCalcDataTablNamesQuery(inx));
            MeasUtil.AddScpiNode(cdata, "TABLe:UNIT", null, CreateCalcDataTablUnitQuery(inx));
            MeasUtil.AddScpiNode(cdata, "TABle[:NUMBer]", null, CreateCalcDataTablNumbQuery(inx));
            MeasUtil.AddScpiNode(cdata, "TABle:STRing", null, CreateCalcDataTablStrQuery(inx));
        }

        /// <summary>
        /// Create query for [:SENSe]:CORRection:FEQualizer:RELative?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCorrFeqRelQuery()
        {
            // The cached BoolParameter is reused by every bool query in the class, so each of them
            // writes its result into the same BooleanDataElement.
            var p1 = BoolQueryParameter;

            //Construct the Query UI action to do all the UI action
            var b = p1.DataElement;
            // The parameterless delegate means the action passes no arguments; b only receives the
            // returned bool.
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new BoolQueryDelegate(CorrFeqRelQuery), b);
            // A null input array means the query takes no parameters; p1 is the response.
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:CLIMits:FAIL?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcClimFailQuery()
        {
            var p1 = BoolQueryParameter;
            var b = p1.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new BoolQueryDelegate(CalcClimFailQuery), b);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:DATA:REGister:EMPTy? <index>
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataEmptyQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            Keysight.Ccl.Api.UI.Scpi.BoolParameter p1 = BoolQueryParameter;

            //Construct the Query UI action to do all the UI action
            var b = p1.DataElement;
            // The suffix element follows the result element, so the REGister suffix reaches
            // CalcDataEmptyQuery as its index.
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new BoolInxQueryDelegate(CalcDataEmptyQuery), b, numericSuffix);
            var query = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });

            return query;
        }

        /// <summary>
        /// Create command for :CALCulate:DATA:REGister:REMove <index>
        /// </summary>
        /// <returns>new ScpiCommand</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiCommand CreateCalcDataRemoveCommand(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // Commands produce no response, so null takes the result element's place and the
            // suffix comes right after it.
            var ca = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new VoidInxCommandDelegate(CalcDataRemoveCommand), null, numericSuffix);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(null, ca);
        }

        /// <summary>
        /// Create command for :CALCulate:DATA:REGister:ALL:REMove
        /// </summary>
        /// <returns>new ScpiCommand</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiCommand CreateCalcDataRemoveAllCommand()
        {
            // No suffix element is passed, which matches the parameterless VoidCommandDelegate.
            var ca = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new VoidCommandDelegate(CalcDataRemoveAllCommand), null);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(null, ca);
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA? [Type[,Select]] 
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // A fresh list parameter is made for each list query instead of a cached one, so this
            // query's result element belongs to it alone.
            var p1 = new BriroDor.Application.ScpiListQuery.ListQueryParameter();

            // CalcDataPartType
            var partType = new Keysight.Ccl.Api.UI.EnumDataElement(CalcDataPartType.Y);

            // ScaleLimit or not
            var scaleLimit = new Keysight.Ccl.Api.UI.BooleanDataElement(DEF_SCALELIMIT);

            //Construct the Query UI action to do all the UI action and create the query.
            var d = p1.DataElement;
            // When the optional parameters are omitted, DataQuery receives the defaults set above:
            // CalcDataPartType.Y and DEF_SCALELIMIT, which is true.
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new CalcDataQueryDelegate(DataQuery), d, numericSuffix, partType, scaleLimit);

            // p2 and p3 wrap the same elements the action reads, so parsed values reach the
            // delegate directly.
            var p2 = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(partType);
            var p3 = new Keysight.Ccl.Api.UI.Scpi.BoolParameter(scaleLimit);
            // Both are optional, and p2 comes first in the input array, so the scale-limit flag
            // can only be given after a part type.
            p2.IsOptional = true;
            p3.IsOptional = true;

            var query = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(
                new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { p2, p3 },
                qa,
                new[] { p1 });

            return query;
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:POINts? [Select]
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataPointsQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // IntQueryParameter uses a zero-digit fixed accuracy, so point counts are formatted as
            // whole numbers even though the element holds a double.
            var p1 = IntQueryParameter;
            var d = p1.DataElement;

            // scaleLimit
            var scaleLimit = new Keysight.Ccl.Api.UI.BooleanDataElement(DEF_SCALELIMIT);

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new DoubleInxLimitQueryDelegate(CalcDataPointsQuery), d, numericSuffix, scaleLimit);

            // The omitted-value default is again DEF_SCALELIMIT, which matches the default of
            // DATA? so the two queries count the same data.
            var p2 = new Keysight.Ccl.Api.UI.Scpi.BoolParameter(scaleLimit);
            p2.IsOptional = true;

            var query = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(
                new[] { p2 },
                qa,
                new[] { p1 });
            
            return query;
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:RAW:POINts?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataRawPointsQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // This query shares the cached IntQueryParameter, and so its result element, with
            // DATA:POINts?.
            var p1 = IntQueryParameter;
            var d = p1.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(
                new DoubleInxQueryDelegate(CalcDataRawPointsQuery),
                d,
                numericSuffix);

            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:NAMes?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataNamesQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // Every string query without its own result parameter writes into the single cached
            // StringQueryParameter element.
            var p1 = StringQueryParameter;
            var d = p1.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(
                new StringInxQueryDelegate(DataNamesQuery),
                d,
                numericSuffix);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:RAW?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcRawDataQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // A separate list parameter again, so RAW? and DATA? do not share a result element.
            var p1 = new BriroDor.Application.ScpiListQuery.ListQueryParameter();
            var d = p1.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new ListInxQueryDelegate(RawDataQuery), d, numericSuffix);
            var query = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });

            return query;
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:RAW:COMPlex?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcRawDataComplexQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // Shares the cached bool result element with the limit, empty and equalizer queries.
            Keysight.Ccl.Api.UI.Scpi.BoolParameter p1 = BoolQueryParameter;
            var d = p1.DataElement;
            
            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new BoolInxQueryDelegate(RawDataComplexQuery), d, numericSuffix);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:HEADer:NAMes?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataHeadNamesQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = StringQueryParameter;
            var d = p1.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(
                new StringInxQueryDelegate(DataHeadNamesQuery),
                d,
                numericSuffix);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }


        /// <summary>
        /// Each of these lazily built fields is created on first use and then returned unchanged,
        /// so every query that reads one property shares one parameter object.
        /// </summary>
        private Keysight.Ccl.Api.UI.Scpi.BoolParameter _boolQueryParameter;
        private Keysight.Ccl.Api.UI.Scpi.BoolParameter BoolQueryParameter
        {
            get
            {
                if (_boolQueryParameter == null)
                {
                    // The false initial value only seeds the result element; each query overwrites
                    // it with its handler's return.
                    _boolQueryParameter = new Keysight.Ccl.Api.UI.Scpi.BoolParameter(new Keysight.Ccl.Api.UI.BooleanDataElement(false));
                }
                return _boolQueryParameter;
            }
        }

        private Keysight.Ccl.Api.UI.Scpi.StringParameter _stringQueryParameter;
        private Keysight.Ccl.Api.UI.Scpi.StringParameter StringQueryParameter
        {
            get
            {
                if (_stringQueryParameter == null)
                {
                    // Seeded with an empty string; string queries replace it with the handler
                    // result.
                    _stringQueryParameter = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));
                }
                return _stringQueryParameter;
            }
        }

        private Keysight.Ccl.Api.UI.Scpi.EnumParameter _enumValueTypeParameter;
        private Keysight.Ccl.Api.UI.Scpi.EnumParameter EnumValueTypeQueryParameter
        {
            get
            {
                if (_enumValueTypeParameter == null)
                {
                    // Seeded with CalcDataValueType.Number; HEADer:TYPE? overwrites it with the
                    // type its handler returns.
                    _enumValueTypeParameter = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(new Keysight.Ccl.Api.UI.EnumDataElement(CalcDataValueType.Number));
                }
                return _enumValueTypeParameter;
            }
        }

        private Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter _intQueryParameter;
        private Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter IntQueryParameter
        {
            get
            {
                if (_intQueryParameter == null)
                {
                    // A zero value with Fixed(0) accuracy makes this the integer-style count
                    // result for both POINts queries.
                    _intQueryParameter = new Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter(
                        new Keysight.Ccl.Api.UI.DoubleDataElement(0d, Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(0)));
                }
                return _intQueryParameter;
            }
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:HEADer:TYPE? <Str>
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataHeadTypeQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            // Only HEADer:TYPE? uses this enum parameter, so it returns a CalcDataValueType
            // instead of text.
            var p1 = EnumValueTypeQueryParameter;

            // p2
            var p2 = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));

            // Construct the Query UI action to do all the UI action
            var d = p1.DataElement;
            var s = p2.DataElement;
            // Element order after the result is suffix, then name, which matches the (index, name)
            // signature of the delegate.
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new CalcDataHeadTypeQueryDelegate(DataHeadTypeQuery), d, numericSuffix, s);

            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new[] { p2 }, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:HEADer[:NUMBer]? <Str>
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataHeadNumbQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = new BriroDor.Application.ScpiListQuery.ListQueryParameter();
            var d = p1.DataElement;

            // p2
            var p2 = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));
            var s = p2.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new ListInxNameQueryDelegate(DataHeadNumbQuery), d, numericSuffix, s);

            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new[] { p2 }, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:HEADer:STRing? <Str>
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataHeadStrQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = StringQueryParameter;
            var d = p1.DataElement;

            // p2
            var p2 = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));
            var s = p2.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new StringInxNameQueryDelegate(DataHeadStrQuery), d, numericSuffix, s);

            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new[] { p2 }, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:TABLe:NAMes?
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataTablNamesQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = StringQueryParameter;
            var d = p1.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new StringInxQueryDelegate(DataTablNamesQuery), d, numericSuffix);
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(null, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:TABLe:UNIT? [Str]
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataTablUnitQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = StringQueryParameter;
            var d = p1.DataElement;

            // p2, optional
            var p2 = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));
            var s = p2.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new StringInxNameQueryDelegate(DataTablUnitQuery), d, numericSuffix, s);

            // Marking p2 optional after the action is built still works, because the action holds
            // the element and not the parameter.
            p2.IsOptional = true;

            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new[] { p2 }, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:TABle[:NUMBer]? [Str]
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataTablNumbQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = new BriroDor.Application.ScpiListQuery.ListQueryParameter();
            var d = p1.DataElement;

            // p2, optional
            var p2 = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));
            var s = p2.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new ListInxNameQueryDelegate(DataTablNumbQuery), d, numericSuffix, s);

            // As with TABLe:UNIT?, an omitted name leaves the element at its empty-string value
            // when the handler runs.
            p2.IsOptional = true;
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new[] { p2 }, qa, new[] { p1 });
        }

        /// <summary>
        /// Create query for :CALCulate:<meas>:DATA:TABle:STRing? [Str]
        /// </summary>
        /// <returns>new ScpiQuery</returns>
        public Keysight.Ccl.Api.UI.Scpi.ScpiQuery CreateCalcDataTablStrQuery(Keysight.Ccl.Api.UI.Scpi.NumericSuffixDataElement numericSuffix)
        {
            var p1 = StringQueryParameter;
            var d = p1.DataElement;

            // p2, optional
            var p2 = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new Keysight.Ccl.Api.UI.StringDataElement(""));
            var s = p2.DataElement;

            // Construct the Query UI action to do all the UI action
            var qa = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new StringInxNameQueryDelegate(DataTablStrQuery), d, numericSuffix, s);

            // All three TABLe queries with a name make the name optional, while the HEADer queries
            // require it.
            p2.IsOptional = true;
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new[] { p2 }, qa, new[] { p1 });
        }

        #endregion scpi


        #region definition for UI action and command

        private bool CorrFeqRelQuery()
        {
            // The current measurement is checked first, so the answer follows whichever
            // measurement is active, not only the one that registered this node.
            var vsaMeas = _app.CurrentMeasurement as IVsaMeasurementBase;
            // A non-VSA current measurement falls back to the registering measurement's dictionary
            // instead of failing.
            var data = vsaMeas != null ? vsaMeas.DataDictionary : _data;
            // The dictionary entry must be an IBooleanParameter; its Value is returned as the
            // query result.
            var param = (data[NameStringMeas.EqualizeFreqRelative] as IBooleanParameter).Value;

            return param;
        }

        private bool CalcClimFailQuery()
        {
            // This casts to the concrete VsaMeasurementBase, because MeasStatus is read through
            // its Measurement member.
            var vsaMeas = _app.CurrentMeasurement as VsaMeasurementBase;
            if (vsaMeas == null)
            {
                // With no VSA measurement current, no limit failure is reported.
                return false;
            }
            // A bitwise test, so other status bits do not matter: a status that holds
            // AnalysisLimitLineFail plus any other flag still gives a nonzero result, and so true.
            return (vsaMeas.Measurement.MeasStatus & MeasurementOperationResult.AnalysisLimitLineFail) != 0;
        }

        private bool CalcDataEmptyQuery(int index)
        {
            var vsaMeas = _app.CurrentMeasurement as VsaMeasurementBase;
            if (vsaMeas == null)
            {
                // With no VSA measurement current, every register reads as empty.
                return true;
            }
            // The SCPI suffix is one-based and DataRegisters is zero-based, so REGister2 reads
            // DataRegisters[1].
            return vsaMeas.DataRegisters[index - 1].IsEmpty;
        }

        private void CalcDataRemoveCommand(int index)
        {
            var vsaMeas = _app.CurrentMeasurement as VsaMeasurementBase;
            if (vsaMeas == null)
            {
                // With no VSA measurement current, nothing is removed and no error is raised.
                return;
            }
            // The same one-based to zero-based shift as EMPTy?, so the two address the same
            // register.
            vsaMeas.DataRegisters[index - 1].Remove();
        }

        private void CalcDataRemoveAllCommand()
        {
            var vsaMeas = _app.CurrentMeasurement as VsaMeasurementBase;
            if (vsaMeas == null)
            {
                return;
            }
            // Clears every register of the current measurement in one call instead of removing
            // them one by one.
            vsaMeas.DataRegisters.RemoveAll();
        }
        private Keysight.Ccl.Api.UI.ListValue DataQuery(
            int index, CalcDataPartType partType, bool isScaleLimit)
        {
            // Forwards to the registering measurement, which applies the part type and scale-limit
            // choice itself.
            return _meas.CalcDataQuery(index, partType, isScaleLimit);
        }

        private double CalcDataPointsQuery(int index, bool isScaleLimit)
        {
            // Reports zero points when the measurement has no trace collection.
            if (_meas.Traces == null)
            {
                return 0;
            }

            // Always counts the Y part, whatever part type DATA? was asked for, and applies only
            // the scale-limit flag; for example, a Y array of 401 values returns 401.
            var pdata = _meas.Traces[index - 1].Data(CalcDataPartType.Y, isScaleLimit);

            // A null data array also gives zero, so a trace with no result yet reports 0 points.
            return pdata != null ? pdata.Length : 0;
        }

        private double CalcDataRawPointsQuery(int index)
        {
            if (_meas.Traces == null)
            {
                return 0;
            }

            // Raw points come from the trace itself, not from the length of a processed array, so
            // they can differ from DATA:POINts?.
            return _meas.Traces[index - 1].RawDataPoints;
        }

        private string DataNamesQuery(int index)
        {
            // Name lookups are done by the registering measurement, which receives the suffix
            // unchanged.
            return _meas.CalcDataNamesQuery(index);
        }

        private Keysight.Ccl.Api.UI.ListValue RawDataQuery(int index)
        {
            // The list result goes straight into this query's own list element.
            return _meas.CalcRawDataQuery(index);
        }

        private bool RawDataComplexQuery(int index)
        {
            if (_meas.Traces == null)
            {
                // With no traces there is nothing to read, so the raw data is reported as not
                // complex.
                return false;
            }

            // The same one-based trace index as the POINts handlers.
            return _meas.Traces[index - 1].IsRawDataComplex;
        }


        private string DataHeadNamesQuery(int index)
        {
            return _meas.CalcDataHeadNamesQuery(index);
        }

        private CalcDataValueType DataHeadTypeQuery(int index, string name)
        {
            // The header name is passed through as given; the measurement decides what an unknown
            // name returns.
            return _meas.CalcDataHeadTypeQuery(index, name);
        }

        private Keysight.Ccl.Api.UI.ListValue DataHeadNumbQuery(int index, string name)
        {
            return _meas.CalcDataHeadNumbQuery(index, name);
        }

        private string DataHeadStrQuery(int index, string name)
        {
            return _meas.CalcDataHeadStrQuery(index, name);
        }

        private string DataTablNamesQuery(int index)
        {
            // Like the other table handlers, this forwards the suffix unchanged and leaves the
            // one-based shift to the measurement.
            return _meas.CalcDataTablNamesQuery(index);
        }

        private string DataTablUnitQuery(int index, string name)
        {
            // The name may be the empty string when the optional argument was left out.
            return _meas.CalcDataTablUnitQuery(index, name);
        }

        private Keysight.Ccl.Api.UI.ListValue DataTablNumbQuery(int index, string name)
        {
            // Returns a list, so a named table entry can hold several numbers.
            return _meas.CalcDataTablNumbQuery(index, name);
        }

        private string DataTablStrQuery(int index, string name)
        {
            return _meas.CalcDataTablStrQuery(index, name);
        }

        #endregion definition for UI action and command
    }
}
