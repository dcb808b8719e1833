/*
 * Registers SCPI commands and queries under CALCulate:<measurement>:MARKer[n] that read and set
 * per-marker values of a VSA measurement. AddScpi must run first: it stores the measurement and
 * its data dictionary, builds the marker node with a numeric suffix, and attaches command and
 * query objects made by the Create methods. Each Create method binds a private callback delegate
 * and the suffix element into a UI action, and each callback maps the marker number to
 * Markers[index - 1]. Query results pass through three lazily created parameters, each shared by
 * every query of its result type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using Keysight.SA.Data.CdfExtensions;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.VSA
{
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed", Justification = "This class is the base class of other classes and has no use by itself.")]
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes", Justification = "Code generated.")]
    public class CalcMarker 
    {
        #region protected variables / Keysight.Ccl.Api.UI.IScpiString-Int-Double

        /// <summary>
        /// Both stay null until AddScpi runs, and every callback dereferences _meas, so no
        /// registered node may execute before AddScpi.
        /// </summary>
        IVsaMeasurementBase _meas;
        IDataDictionary _data;

        /// <summary>
        /// One instance per CalcMarker, shared by the X, Y and Z unit queries, so all three write
        /// their answer into the same result element.
        /// </summary>
        private StringParameter _stringQueryParameter = null;

        /// <summary>
        /// Used only by the X position query; the double-query parameter serves the frequency count
        /// and Y queries.
        /// </summary>
        private DecimalNumericParameter _intQueryParameter = null;
        private DecimalNumericParameter _doubleQueryParameter = null;

        #endregion

        #region delegate
        /// <summary>
        /// Command callbacks take the marker number and the parsed value; query callbacks take the
        /// marker number and return the answer.
        /// </summary>
        private delegate void DoubleInxDelegate(int index, double value);
        private delegate double DoubleInxQueryDelegate(int index);

        private delegate string StringInxQueryDelegate(int index);
        #endregion

        #region properties

        private StringParameter StringQueryParameter
        {
            get
            {
                if (_stringQueryParameter == null)
                {
                    // The element starts empty and holds whatever the last string query wrote into
                    // it.
                    _stringQueryParameter = new StringParameter(new StringDataElement(""));
                }
                return _stringQueryParameter;
            }
        }

        private DecimalNumericParameter IntQueryParameter
        {
            get
            {
                if (_intQueryParameter == null)
                {
                    // Fixed zero accuracy matches the whole-number point that CalcMarkXPosQuery
                    // returns.
                    _intQueryParameter = new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Fixed(0)));
                }
                return _intQueryParameter;
            }
        }

        private DecimalNumericParameter DoubleQueryParameter
        {
            get
            {
                if (_doubleQueryParameter == null)
                {
                    // Relative accuracy, unlike the fixed accuracy of the position parameter,
                    // because frequency counts and Y values are not whole numbers.
                    _doubleQueryParameter = new DecimalNumericParameter(new DoubleDataElement(0, AccuracyFactory.Relative(10)));
                }
                return _doubleQueryParameter;
            }
        }

        #endregion
        #region Scpi

        public void AddScpi(ScpiTree theTree, IVsaMeasurementBase meas)
        {
            _meas = meas;
            // Cached so the callbacks and later lookups use the same dictionary as the
            // measurement.
            _data = _meas.DataDictionary;

            // Extend SA Tm Model SCPI tree - add elements to ScpiNode
            int calc_marker_maxInx = (int)_data[NameStringMarker.NumMarkers];
            SANumericSuffixDataElement numericSuffix = new SANumericSuffixDataElement(false, calc_marker_maxInx, false);
            // For a measurement whose ScpiName is SPEC, the marker node becomes
            // CALCulate:SPEC:MARKer.
            string myRoot = "CALCulate:" + meas.ScpiName;
            // The suffix is passed by ref, so AddScpiNode may replace it; the child nodes below
            // receive whatever element it leaves.
            ScpiNode calcMarkerNode = MeasUtil.AddScpiNode(theTree.Root, myRoot + ":MARKer", ref numericSuffix);
            MeasUtil.AddScpiNode(calcMarkerNode, "X:POSition", CreateCalcMarkXPosCommand(numericSuffix), CreateCalcMarkXPosQuery(numericSuffix));
            // POSition is a second path to the same behaviour as X:POSition, built from fresh but
            // identical command and query objects.
            MeasUtil.AddScpiNode(calcMarkerNode, "POSition", CreateCalcMarkXPosCommand(numericSuffix), CreateCalcMarkXPosQuery(numericSuffix));
            // Query-only nodes pass null as the command.
            MeasUtil.AddScpiNode(calcMarkerNode, "FCOunt:X", null, CreateCalcMarkFcoXQuery(numericSuffix));
            MeasUtil.AddScpiNode(calcMarkerNode, "X:UNIT", null, CreateCalcMarkXUnitQuery(numericSuffix));
            // Y[:REAL] is the only node besides the position nodes that accepts a value.
            MeasUtil.AddScpiNode(calcMarkerNode, "Y[:REAL]", CreateCalcMarkYCommand(numericSuffix), CreateCalcMarkYQuery(numericSuffix));
            MeasUtil.AddScpiNode(calcMarkerNode, "Y:UNIT", null, CreateCalcMarkYUnitQuery(numericSuffix));
            MeasUtil.AddScpiNode(calcMarkerNode, "Z:UNIT", null, CreateCalcMarkZUnitQuery(numericSuffix));
        }

        #region SCPI queries and commands


        /// <summary>
        /// Unlike the queries, each call creates its own value element, so the X:POSition and
        /// POSition commands never share an input element.
        /// </summary>
        public ScpiCommand CreateCalcMarkXPosCommand(NumericSuffixDataElement numericSuffix)
        {
            // Create data element (parameter types)
            DoubleDataElement _doubleValueDataElement = new DoubleDataElement(0, AccuracyFactory.Fixed(0));

            // Create parameters from data elements
            DecimalNumericParameter _valueDoubleParameter = new DecimalNumericParameter(_doubleValueDataElement);

            // The action pairs the callback with the suffix element and the value element, from
            // which the callback's index and value arguments come.
            CommandUIAction _commandUIAction = new CommandUIAction(new DoubleInxDelegate(CalcMarkXPosCommand), null, numericSuffix, _doubleValueDataElement);

            ScpiCommand _command = new ScpiCommand(new ScpiParameter[] { _valueDoubleParameter }, _commandUIAction);

            return _command;
        }

        public ScpiQuery CreateCalcMarkXPosQuery(NumericSuffixDataElement numericSuffix)
        {
            // Create parameters from data elements
            DecimalNumericParameter _returnIntParameter = IntQueryParameter;
            // The cast to the generic parameter exposes the typed element that receives the
            // callback's return value.
            TypedDataElement<double> resultPara = ((DecimalNumericParameter<double>)_returnIntParameter).DataElement; // parameter return is XXXXDataElement type.

            QueryUIAction queryUIAction = new QueryUIAction(new DoubleInxQueryDelegate(CalcMarkXPosQuery), resultPara, numericSuffix );
            // Null parameters mean the query takes no arguments; the marker comes only from the
            // suffix.
            return new ScpiQuery(null, queryUIAction, _returnIntParameter);
        }

        public ScpiQuery CreateCalcMarkFcoXQuery(NumericSuffixDataElement numericSuffix)
        {
            // Create parameters from data elements
            DecimalNumericParameter _returnDoubleParameter = DoubleQueryParameter;
            TypedDataElement<double> resultPara = ((DecimalNumericParameter<double>)_returnDoubleParameter).DataElement; // parameter return is XXXXDataElement type.
            // Same pattern as the position query, but over the shared double parameter.
            QueryUIAction queryUIAction = new QueryUIAction(new DoubleInxQueryDelegate(CalcMarkFcoXQuery), resultPara, numericSuffix);
            return new ScpiQuery(null, queryUIAction, _returnDoubleParameter);
        }

        public ScpiQuery CreateCalcMarkXUnitQuery(NumericSuffixDataElement numericSuffix)
        {
            // Create parameters from data elements
            StringParameter _returnStringParameter = StringQueryParameter;
            // String parameters expose their element directly, so no cast is needed.
            StringDataElement resultPara = _returnStringParameter.DataElement; // parameter return is XXXXDataElement type.
            QueryUIAction queryUIAction = new QueryUIAction(new StringInxQueryDelegate(CalcMarkXUnitQuery), resultPara, numericSuffix);
            return new ScpiQuery(null, queryUIAction, _returnStringParameter);
        }

        public ScpiCommand CreateCalcMarkYCommand(NumericSuffixDataElement numericSuffix)
        {
            // Create data element (parameter types)
            DoubleDataElement _doubleValueDataElement = new DoubleDataElement(0, AccuracyFactory.Relative(10)); 

            // Create parameters from data elements
            DecimalNumericParameter _valueDoubleParameter = new DecimalNumericParameter(_doubleValueDataElement);

            CommandUIAction _commandUIAction = new CommandUIAction(new DoubleInxDelegate(CalcMarkYCommand), null, numericSuffix, _doubleValueDataElement);

            ScpiCommand _command = new ScpiCommand(new ScpiParameter[] { _valueDoubleParameter }, _commandUIAction);

            return _command;
        }

        public ScpiQuery CreateCalcMarkYQuery(NumericSuffixDataElement numericSuffix)
        {
            // Create parameters from data elements
            DecimalNumericParameter _returnDoubleParameter = DoubleQueryParameter;
            TypedDataElement<double> resultPara = ((DecimalNumericParameter<double>)_returnDoubleParameter).DataElement; // parameter return is XXXXDataElement type.

            QueryUIAction queryUIAction = new QueryUIAction(new DoubleInxQueryDelegate(CalcMarkYQuery), resultPara, numericSuffix);
            return new ScpiQuery(null, queryUIAction, _returnDoubleParameter);
        }

        public ScpiQuery CreateCalcMarkYUnitQuery(NumericSuffixDataElement numericSuffix)
        {
            // Create parameters from data elements
            StringParameter _returnStringParameter = StringQueryParameter;
            StringDataElement resultPara = _returnStringParameter.DataElement; // parameter return is XXXXDataElement type.
            QueryUIAction queryUIAction = new QueryUIAction(new StringInxQueryDelegate(CalcMarkYUnitQuery), resultPara, numericSuffix);
            return new ScpiQuery(null, queryUIAction, _returnStringParameter);
        }

        public ScpiQuery CreateCalcMarkZUnitQuery(NumericSuffixDataElement numericSuffix)
        {
            // Create parameters from data elements
            StringParameter _returnStringParameter = StringQueryParameter;
            StringDataElement resultPara = _returnStringParameter.DataElement; // parameter return is XXXXDataElement type.
            QueryUIAction queryUIAction = new QueryUIAction(new StringInxQueryDelegate(CalcMarkZUnitQuery), resultPara, numericSuffix);
            return new ScpiQuery(null, queryUIAction, _returnStringParameter);
        }
        #endregion

        #region SCPI Call Backs
        private void CalcMarkXPosCommand(int index, double value)
        {
            // Marker numbers start at 1: MARKer1 addresses Markers[0], MARKer4 addresses
            // Markers[3].
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // Markers without X data ignore the command silently and report no error.
            if (markerHandle.IsXData)
            {
                try
                {
                    // Convert.ToInt32 rounds half to even, so 2.5 sets point 2 and 3.5 sets point
                    // 4; NaN or an out-of-range value throws, and the empty catch leaves the point
                    // unchanged.
                    markerHandle.Point = Convert.ToInt32(value);
                }
                catch
                {
                }
            }
        }

        private double CalcMarkXPosQuery(int index)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // Markers without X data answer 0 instead of a point.
            if (markerHandle.IsXData)
                return markerHandle.Point;
            else
                return 0;
        }

        private double CalcMarkFcoXQuery(int index)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // An invalid count answers NaN rather than whatever CountResult still holds.
            if (!markerHandle.IsCountValid)
            {
                return double.NaN;
            }
            return markerHandle.CountResult;
        }

        private string CalcMarkXUnitQuery(int index)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // The unit string comes straight from the marker, so its text depends on the marker
            // view.
            return markerHandle.XUnit;
        }

        private void CalcMarkYCommand(int index, double value)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // No IsXData check here; the YScpi setter decides how the value is applied.
            markerHandle.YScpi = value;
        }

        private double CalcMarkYQuery(int index)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // Reads the same YScpi property that CalcMarkYCommand writes.
            return markerHandle.YScpi;
        }

        private string CalcMarkYUnitQuery(int index)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // Pairs with CalcMarkYQuery so the Y value and its unit come from the same marker.
            return markerHandle.YScpiUnit;
        }

        private string CalcMarkZUnitQuery(int index)
        {
            IMarkerView markerHandle = _meas.Markers[index - 1];
            // Same lookup as the other unit queries, answered through the shared string parameter.
            return markerHandle.ZUnit;
        }

        #endregion
        #endregion
    }
}
