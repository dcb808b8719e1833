/*
 * Wraps amplitude and list parameter arrays so that each element's value is read through a query
 * delegate. It also builds SCPI queries for those arrays, where the command's numeric suffix picks
 * one element. In each query, a pre-step first pushes the delegate's fresh value into the
 * element's inner data element, and the main step then reads the parameter. The file also has
 * standalone static helpers: one sets hue positions from a trace's extremes relative to the
 * amplitude display window, one decides whether hardware averaging is available, and one converts
 * between sample rate, sample interval and IF bandwidth.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace BriroDor.Measurements
{
    /// <summary>
    /// An empty designer category keeps the IDE from opening these component-derived classes in a
    /// visual designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class ExtendedAmplitudeParameterArray : Keysight.SA.Data.AmplitudeParameterArray
    {
        /// <summary>
        /// The same delegate is handed to every element created by CreateParameter and to the SCPI
        /// factory, so elements and SCPI queries read from one source.
        /// </summary>
        readonly DoubleParameterArrayQuery _queryDelegate;

        public ExtendedAmplitudeParameterArray(DoubleParameterArrayQuery del)
        {
            _queryDelegate = del;
        }
        /// <summary>
        /// A similar array shares this array's delegate, so copies keep querying the same source
        /// rather than plain stored values.
        /// </summary>
        protected override Keysight.SA.Data.IParameterArray CreateSimilar()
        {
            var tInstance = typeof(ExtendedAmplitudeParameterArray);
            return new ExtendedAmplitudeParameterArray(_queryDelegate);
        }

        /// <summary>
        /// Each element copies the array's bounds, key and enabled state. The default value goes
        /// through the invariant culture, so a textual default such as "1.5" converts the same
        /// under any locale. Value starts equal to DefaultValue.
        /// </summary>
        protected override Keysight.SA.Data.IParameter CreateParameter()
        {
            return new ExtendedAmplitudeParameter(_queryDelegate)
            {
                StepProvider = null,
                MaxValue = MaximumValue,
                MinValue = MinimumValue,
                Key = Key,
                Enabled = Enabled,
                FormatProvider = null,

                DefaultValue = Convert.ToDouble(DefaultValue, System.Globalization.CultureInfo.InvariantCulture),
                Value = Convert.ToDouble(DefaultValue, System.Globalization.CultureInfo.InvariantCulture)
            };
        }

        protected override Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(Keysight.Ccl.Api.UI.Scpi.ScpiParameterArray parameterArray, Keysight.SA.Data.CdfExtensions.SANumericSuffixDataElement numericSuffixDataElement)
        {
            // The double factory reads Value, MaxValue or MinValue from the element chosen by the
            // suffix.
            var factory = new ExtendedDoubleParameterArrayScpiQueryFactory(this, _queryDelegate);
            return factory.Create(parameterArray, numericSuffixDataElement);
        }
    }

    [System.ComponentModel.DesignerCategory("")]
    public class ExtendedListParameter : Keysight.SA.Data.ListParameter
    {
        /// <summary>
        /// Takes the element's position in its owning array and returns that element's current list
        /// value.
        /// </summary>
        readonly ListParameterArrayQuery _queryDelegate;
        /// <summary>
        /// A flag to ignore the ValueChanged or Touched events when the get of the Listvalue is in progress
        /// </summary>
        volatile bool _getterInProgress = false;
        public ExtendedListParameter(ListParameterArrayQuery del)
        {
            _queryDelegate = del;
        }

        /// <summary>
        /// Ignore the ValueChanged or Touched events when the get of the Listvalue is in progress 
        /// </summary>
        public bool IgnoreValueChangedOrTouchedEvent { get { return _getterInProgress; } }

        /// <summary>
        /// Reads go to the delegate, and writes go to base storage. The delegate's result is
        /// returned but not stored, so a later read queries again.
        /// </summary>
        protected override object ValueAsObject
        {
            get
            {
                lock (SyncRoot)
                {
                    // The lock is a monitor, and a monitor lets the same thread enter again. If
                    // the delegate reads this Value, the flag makes that inner read return the
                    // stored base value instead of recursing without end. During a data event, the
                    // stored value is returned too.
                    if (DataEventInProgress || _getterInProgress)
                    {
                        return base.ValueAsObject;
                    }
                    _getterInProgress = true;
                    try
                    {
                        // The element's position in its owning array is the key the delegate uses
                        // to find its value.
                        int iIndex = ((Keysight.SA.Data.IParameter)this).ParameterArray.FindIndex(this);
                        Keysight.Ccl.Api.UI.ListValue retValue = _queryDelegate(iIndex);
                        return retValue;
                    }
                    finally
                    {
                        // The flag is reset in finally, so a delegate that throws does not leave
                        // every later read stuck on the base value.
                        _getterInProgress = false;
                    }
                }
            }

            set
            {
                // A written value is only seen again by the getter while a data event or a
                // re-entrant read is in progress.
                base.ValueAsObject = value;
            }
        }

        protected override void AssertValueIsConsistent()
        {
            // Reading Value here runs the getter above and so calls the delegate. The values read
            // are only held in locals and never compared, so no consistency failure is raised
            // here.
            Keysight.Ccl.Api.UI.ListValue a = Value;
            if (DataElement.Value != null)
            {
                Keysight.Ccl.Api.UI.ListValue b = DataElement.Value;
            }
            if (this.InternalCachedValue is Keysight.Ccl.Api.UI.ListValue)
            {
                Keysight.Ccl.Api.UI.ListValue c = Value;
                var b = this.InternalCachedValue;
            }
            return;
        }

    }

    [System.ComponentModel.DesignerCategory("")]
    public class ExtendedListParameterArray : Keysight.SA.Data.ListParameterArray
    {
        /// <summary>
        /// The delegate is shared by every element this array creates and by its SCPI factory.
        /// </summary>
        readonly ListParameterArrayQuery _queryDelegate;

        public ExtendedListParameterArray(ListParameterArrayQuery del)
        {
            _queryDelegate = del;
        }

        protected override Keysight.SA.Data.IParameterArray CreateSimilar()
        {
            var tInstance = typeof(ExtendedListParameterArray);
            // The copy keeps the same delegate, so it reads list values from the same source.
            return new ExtendedListParameterArray(_queryDelegate);
        }

        protected override Keysight.SA.Data.IParameter CreateParameter()
        {
            // List elements get only the key and enabled state. They carry no min, max or default
            // because their value is a whole list.
            return new ExtendedListParameter(_queryDelegate)
            {
                Key = this.Key,
                Enabled = this.Enabled,
                FormatProvider = null,
                FormatString = ""//Fix for SCPI query blocked with string format issue
            };
        }

        protected override Keysight.Ccl.Api.UI.Scpi.ScpiQuery OnCreateScpiQuery(Keysight.Ccl.Api.UI.Scpi.ScpiParameterArray parameterArray, Keysight.SA.Data.CdfExtensions.SANumericSuffixDataElement numericSuffixDataElement)
        {
            // The list factory builds a query that takes no arguments beyond the numeric suffix.
            var factory = new ExtendedListParameterArrayScpiQueryFactory(this, _queryDelegate);
            return factory.Create(parameterArray, numericSuffixDataElement);
        }
    }

    /// <summary>
    /// The base factory holds the target array. It supplies suffix-to-index mapping and the refresh
    /// step that copies a delegate value into an element's inner data element. Subclasses provide
    /// Create and the typed QueryCallback.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    abstract class ExtendedParameterArrayScpiQueryFactoryBase
    {
        protected ExtendedParameterArrayScpiQueryFactoryBase(Keysight.SA.Data.IParameterArray parameterArray)
        {
            ParameterArray = parameterArray;
        }

        protected Keysight.SA.Data.IParameterArray ParameterArray { get; private set; }

        public abstract Keysight.Ccl.Api.UI.Scpi.ScpiQuery Create(Keysight.Ccl.Api.UI.Scpi.ScpiParameterArray scpiParameterArray, Keysight.SA.Data.CdfExtensions.SANumericSuffixDataElement numericSuffixDataElement);

        protected abstract object QueryCallback(int index);

        /// <summary>
        /// Example: suffix 3 maps to index 2. The delegate is queried for index 2, and the result
        /// is written into element 2's inner data element. The query comes first so that the write
        /// holds the newest value.
        /// </summary>
        protected void UpdateInnerDataElement(int numericSuffix)
        {
            var index = GetArrayIndex(numericSuffix);
            var value = QueryCallback(index);

            var saDataElement = ParameterArray[index].DataElement;
            var innerDataElement = saDataElement.InnerDataElement;

            saDataElement.HookSetValue(innerDataElement, value, false);
        }

        protected int GetArrayIndex(int numericSuffix)
        {
            // SCPI suffixes count from 1 and array indices from 0, so suffix 1 is element 0. A
            // suffix of 0 would give index -1.
            return numericSuffix - 1;
        }
    }

    [System.ComponentModel.DesignerCategory("")]
    class ExtendedDoubleParameterArrayScpiQueryFactory : ExtendedParameterArrayScpiQueryFactoryBase
    {
        /// <summary>
        /// Returns the current double value for a zero-based index.
        /// </summary>
        readonly DoubleParameterArrayQuery _queryCallback;

        public ExtendedDoubleParameterArrayScpiQueryFactory(Keysight.SA.Data.IDoubleParameterArray parameterArray, DoubleParameterArrayQuery queryCallback)
            : base(parameterArray)
        {
            _queryCallback = queryCallback;
        }

        double PreScpiQuery(int numericSuffix, Keysight.Ccl.Api.UI.Scpi.QueryParameterValue queryParameterValue)
        {
            // The source is refreshed only for a Preset query, because Max and Min read the fixed
            // bounds, not the live value. Preset is also what the optional argument defaults to.
            if (queryParameterValue == Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Preset)
            {
                UpdateInnerDataElement(numericSuffix);
            }
            // The pre-step returns 0.0 in every case. The value sent back comes from ScpiQuery.
            return 0.0;
        }
        double ScpiQuery(int numericSuffix, Keysight.Ccl.Api.UI.Scpi.QueryParameterValue queryParameterValue)
        {
            var index = GetArrayIndex(numericSuffix);
            // The indexer is cast to the double array interface because the base class stores the
            // array under the general interface.
            var parameter = ((Keysight.SA.Data.IDoubleParameterArray)ParameterArray)[index];

            // Preset and any other enum value return the element's current value. Max and Min
            // return its bounds.
            switch (queryParameterValue)
            {
                case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Preset:
                    return parameter.Value;
                case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Max:
                    return parameter.MaxValue;
                case Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Min:
                    return parameter.MinValue;
                default:
                    return parameter.Value;
            }
        }

        public override Keysight.Ccl.Api.UI.Scpi.ScpiQuery Create(Keysight.Ccl.Api.UI.Scpi.ScpiParameterArray scpiParameterArray, Keysight.SA.Data.CdfExtensions.SANumericSuffixDataElement numericSuffixDataElement)
        {
            // The optional enum argument's data element starts at Preset, so a query sent without
            // an argument reports the current value.
            var queryValueParameterDataElement = new Keysight.Ccl.Api.UI.EnumDataElement(Keysight.Ccl.Api.UI.Scpi.QueryParameterValue.Preset);
            var queryValueParameter = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(queryValueParameterDataElement) { IsOptional = true };

            // The two trailing data elements (suffix, then query value) are listed in the same
            // order as the int and enum arguments taken by PreScpiQuery and ScpiQuery.
            var queryAction = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(
                new Func<int, Keysight.Ccl.Api.UI.Scpi.QueryParameterValue, double>(this.PreScpiQuery),
                new Func<int, Keysight.Ccl.Api.UI.Scpi.QueryParameterValue, double>(this.ScpiQuery),
                scpiParameterArray.DataElement,
            //--------------------------------------------------------
            // arg2 : Pre-called DataElements
            //--------------------------------------------------------
                numericSuffixDataElement, queryValueParameterDataElement);

            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(
            //--------------------------------------------------------
            // arg1 : Arguments for SCPI Query
            //--------------------------------------------------------
                new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { queryValueParameter },
            //--------------------------------------------------------
            // arg2 : Query Action
            //--------------------------------------------------------
                queryAction,
            //--------------------------------------------------------
            // arg3 : Supplemental Elements (Post-called DataElements)
            //--------------------------------------------------------
                new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { scpiParameterArray }
            );
        }

        protected override object QueryCallback(int index)
        {
            // The double is boxed so that UpdateInnerDataElement can pass it on as an object.
            return _queryCallback(index);
        }
    }

    [System.ComponentModel.DesignerCategory("")]
    class ExtendedListParameterArrayScpiQueryFactory : ExtendedParameterArrayScpiQueryFactoryBase
    {
        /// <summary>
        /// Returns the current list value for a zero-based index.
        /// </summary>
        readonly ListParameterArrayQuery _queryCallback;

        public ExtendedListParameterArrayScpiQueryFactory(Keysight.SA.Data.IListParameterArray parameterArray, ListParameterArrayQuery queryCallback)
            : base(parameterArray)
        {
            _queryCallback = queryCallback;
        }

        Keysight.Ccl.Api.UI.ListValue PreScpiQuery(int numericSuffix)
        {
            // Unlike the double factory, there is no argument to test, so every list query
            // refreshes the inner data element first. The null return is not the reply.
            UpdateInnerDataElement(numericSuffix);
            return null;
        }

        Keysight.Ccl.Api.UI.ListValue ScpiQuery(int numericSuffix)
        {
            var index = GetArrayIndex(numericSuffix);
            // For elements created by ExtendedListParameterArray, reading Value runs that getter
            // and so calls the delegate again.
            var parameter = ((Keysight.SA.Data.IListParameterArray)ParameterArray)[index];

            return parameter.Value;
        }

        public override Keysight.Ccl.Api.UI.Scpi.ScpiQuery Create(Keysight.Ccl.Api.UI.Scpi.ScpiParameterArray scpiParameterArray, Keysight.SA.Data.CdfExtensions.SANumericSuffixDataElement numericSuffixDataElement)
        {
            // Only the numeric suffix is pre-called, matching the single int argument of both
            // functions.
            var queryAction = new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(
                new Func<int, Keysight.Ccl.Api.UI.ListValue>(this.PreScpiQuery),
                new Func<int, Keysight.Ccl.Api.UI.ListValue>(this.ScpiQuery),
                scpiParameterArray.DataElement,
            //--------------------------------------------------------
            // arg2 : Pre-called DataElements, p1, p2, ...
            //--------------------------------------------------------
                numericSuffixDataElement);

            // A null argument list means the query takes no parameters after the suffix.
            return new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(
            //--------------------------------------------------------
            // arg1 : Arguments for SCPI Query
            //--------------------------------------------------------
                null,
            //--------------------------------------------------------
            // arg2 : Query Action
            //--------------------------------------------------------
                queryAction,
            //--------------------------------------------------------
            // arg3 : Supplemental Elements (Post-called DataElements)
            //--------------------------------------------------------
                new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { scpiParameterArray }
            );
        }


        protected override object QueryCallback(int index)
        {
            var value = _queryCallback(index);

            // Lists already of double pass through unchanged. Any other element type is converted
            // item by item, so an int list {1, 2} becomes a new double list {1.0, 2.0}.
            return (value.ElementType == typeof(double))
                ? value
                : new Keysight.Ccl.Api.UI.ListValue(value.Cast<object>().Select(Convert.ToDouble).ToArray());
        }
    }
    /// <summary>
    /// Contains functions relating to auto adjust hue position.
    /// </summary>
    public static class HueAutoAdjust
    {
        /// <summary>
        /// Method to adjust the hue positions based on the current amplitude settings of the trace.
        /// Reference: VSA 82AdvOneClickMeas implementation
        /// </summary>
        /// <param name="meas">GPSA template measurement</param>
        /// <param name="trace">Hue center traceview</param>
        /// <param name="hue">Hue parameter output</param>
        /// <param name="refHue">Reference hue parameter output</param>
        /// <param name="bottomHue">Bottom hue parameter output</param>
        /// <param name="refLevel">Amplitude reference level parameter</param>
        /// <param name="scalePdiv">Relative amplitude vertical scale divison</param>
        public static void AutoAdjustHuePositions(GPSAMeasurement meas, int trace, Keysight.SA.Data.IDoubleParameter hue, Keysight.SA.Data.IIntParameter refHue, Keysight.SA.Data.IIntParameter bottomHue, Keysight.SA.Data.IAmplitudeParameter refLevel, Keysight.SA.Data.IRelativeAmplitudeParameter scalePdiv)
        {
            // Min and max are fractions of the display window, where 0 is the bottom and 1 is the
            // reference level.
            double minPercentage;
            double maxPercentage;
            DetermineMinMaxPercentage(meas, trace, refLevel, scalePdiv, out minPercentage, out maxPercentage);

            // Fractions become whole percentages by rounding. For example, 0.2 and 0.8 give a
            // bottom hue of 20 and a reference hue of 80. The hue parameter passed in is left
            // unchanged.
            int newBottomHue = Convert.ToInt32(minPercentage * 100.0);
            int newRefHue = Convert.ToInt32(maxPercentage * 100.0);
            refHue.Value = newRefHue;
            bottomHue.Value = newBottomHue;
        }

        /// <summary>
        /// Determine the percentages for the bottom hue position and reference hue position.
        /// Reference: VSA 82AdvOneClickMeas implementation
        /// </summary>
        static void DetermineMinMaxPercentage(GPSAMeasurement meas, int trace, Keysight.SA.Data.IAmplitudeParameter refLevel, Keysight.SA.Data.IRelativeAmplitudeParameter scalePdiv, out double minPercentage, out double maxPercentage)
        {
            // Impedance is needed only for the linear-scale conversion to volts. The Y scale type
            // picks which percentage formula is used.
            var data = meas.DataDictionary;
            var impedance = data.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance");
            var yScale = data.SafeGet<Keysight.SA.Data.IEnumParameter<BriroDor.Types.ScaleType>>("Y Scale Type");

            double minAmpl;
            double maxAmpl;
            // The window spans ten vertical divisions. A reference of 0 dBm at 10 dB per division
            // gives a range of 100, so the bottom is at -100 dBm.
            double range = scalePdiv.Value * 10.0;
            double maxLevel = refLevel.Value;
            double minLevel = refLevel.Value - range;

            // The trace extremes come back in the same log units as the reference level.
            CalculateTraceMinMax(meas.Engine, trace, out minAmpl, out maxAmpl);

            // On a linear scale, all four levels are converted to volts so that the clamps compare
            // like with like. The range stays in the log units used above.
            if (yScale.Value == BriroDor.Types.ScaleType.Lin)
            {
                minAmpl = Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmToVrms(minAmpl, impedance.Value);
                maxAmpl = Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmToVrms(maxAmpl, impedance.Value);
                maxLevel = Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmToVrms(maxLevel, impedance.Value);
                minLevel = Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower.DbmToVrms(minLevel, impedance.Value);
            }

            // if trace is above the reference level
            if (minAmpl > maxLevel)
            {
                // A trace wholly above the top gets a very low minimum, which the next clamp lifts
                // to minLevel, so the bottom hue sits at the window bottom.
                minAmpl = -1000.0;
            }

            if (minAmpl < minLevel)
            {
                minAmpl = minLevel;
            }

            // if trace is below the bottom
            if (maxAmpl < minLevel)
            {
                // A trace wholly below the bottom gets a very high maximum, which the next clamp
                // cuts to maxLevel, so the reference hue sits at the top.
                maxAmpl = 1000;
            }

            if (maxAmpl > maxLevel)
            {
                maxAmpl = maxLevel;
            }

            if (yScale.Value == BriroDor.Types.ScaleType.Lin)
            {
                // On the linear scale, each amplitude in volts is divided by the window span in
                // volts without subtracting minLevel. For example, a 0.5 V minimum with levels of
                // 1 V and 0.1 V gives 0.5/0.9, about 0.56.
                minPercentage = (minAmpl) / (maxLevel - minLevel);
                maxPercentage = (maxAmpl) / (maxLevel - minLevel);
            }
            else
            {
                // Example: reference 0, range 100 and bottom -100, with a trace spanning -80 to
                // -20. The minimum fraction is |20/100| = 0.2, and the maximum fraction is |1 -
                // 20/100| = 0.8.
                minPercentage = Math.Abs((minAmpl - minLevel) / range);
                maxPercentage = Math.Abs(1.0 - ((maxLevel - maxAmpl) / range));
            }
        }

        /// <summary>
        /// Method to calculate the amplitude min & max of the specified trace
        /// Reference: VSA 82AdvOneClickMeas implementation
        /// </summary>
        static void CalculateTraceMinMax(BriroDor.GPSA.GpsaEngine engine, int trace, out double minAmpl, out double maxAmpl)
        {
            // The trace argument indexes the engine's user traces. The y values are taken from the
            // trace's current slot.
            var t = engine.UserTraces[trace].Output;
            var yValues = t.FindYArrayFromZIndex(t.SlotNumber);

            // Only the first NumValidPoints values are scanned, so data past that count is
            // ignored.
            int numPoints = t.NumValidPoints;

            // The min starts at 1000 and the max at -1000, so any real point replaces them. If no
            // point is valid, these values stay put, and the clamps in DetermineMinMaxPercentage
            // then widen the hues to the full window.
            minAmpl = 1000;
            maxAmpl = -1000;

            for (int i = 0; i < numPoints; i++)
            {
                double val = yValues[i];
                // NaN points are skipped. Infinite values are taken as extremes like any other
                // value.
                if (!Double.IsNaN(val))
                {
                    if ((Double.IsNegativeInfinity(val)) || (val < minAmpl))
                    {
                        minAmpl = val;
                    }
                    if ((Double.IsPositiveInfinity(val)) || (val > maxAmpl))
                    {
                        maxAmpl = val;
                    }
                }
            }
        }
    }

    public class HwAvgUtilities
    {
        /// <summary>
        /// Averaging counts as on only when the HwAveraging parameter is enabled and greater than
        /// 1. A count of 1 or an disabled parameter means off.
        /// </summary>
        public static bool IsHwAvgOn(BriroDor.InstInterfaces.IDataDictionary data)
        {
            var isHwAvgOn = false;

            var hwAvg = data.SafeGet<Keysight.SA.Data.IIntParameter>("HwAveraging");
            var hwAvgAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("HwAveragingAuto");
            if (hwAvg.Enabled && hwAvg.Value > 1)
            {
                isHwAvgOn = true;
            }
            return isHwAvgOn;
        }

        public static bool CheckHwAvgCondition(BriroDor.InstInterfaces.IDataDictionary data, string sampleRateKey, string acqTimeKey)
        {
            // The overloads chain from keys to values. This one looks up the acquisition time, and
            // the next looks up the sample rate, ending in the version that takes both numbers.
            double acqTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>(acqTimeKey).Value;
            return CheckHwAvgCondition(data, sampleRateKey, acqTime);
        }

        public static bool CheckHwAvgCondition(BriroDor.InstInterfaces.IDataDictionary data, string sampleRateKey, double acqTime)
        {
            double sampleRate = data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(sampleRateKey).Value;
            return CheckHwAvgCondition(data, sampleRate, acqTime);
        }

        /// <summary>
        /// Starts false, so streaming input, or a path without hardware vector averaging, gives
        /// false.
        /// </summary>
        public static bool CheckHwAvgCondition(BriroDor.InstInterfaces.IDataDictionary data, double sampleRate, double acqTime)
        {
            bool condition = false;

            if (BriroDor.Utils.IoUtils.InputPortValue != BriroDor.Types.SignalInput.Streaming)
            {
                // Check for IF_Path_State required for HWAvg.
                if (IFPathStateHelpers.IsHWVectorAverageAvailable && IFPathStateHelpers.IsHWVectorAverageAvailableForCurPath(data))
                {
                    BriroDor.Utils.ActiveIFDatabase adb = data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
                    // With dual DIF, a sample rate above the transition rate rules averaging out
                    // before either of the later checks.
                    if (adb.IsDualDIF())
                    {
                        double transitionSampleRate = adb.GetDualDIFTransitionSampleRate();
                        if (sampleRate > transitionSampleRate)
                        {
                            return false;
                        }
                    }

                    // A sample rate within the maximum averaging rate is enough on its own.
                    // Otherwise the acquisition must fit within the point limit.
                    if (CheckHwAvgSampleRateCondition(data, sampleRate))
                    {
                        condition = true;
                    }
                    else
                    {
                        int acqPntLimit = adb.GetHwAvgAcqPointLimit();
                        // The expected point count is the time multiplied by the rate. For
                        // example, 1 ms at 10 MHz gives 10000 points, which are compared with the
                        // database limit.
                        double ptCnt = acqTime * sampleRate;
                        int expectedAcqPntSize = BriroDor.Utils.ConvertUtil.SafeConvertToInt32(ptCnt);

                        if (expectedAcqPntSize <= acqPntLimit)
                        {
                            condition = true;
                        }
                    }
                }
            }
            return condition;
        }

        /// <summary>
        /// This applies the same streaming and path checks as above, then passes only when the
        /// sample rate is at or below the database's maximum averaging sample rate.
        /// </summary>
        public static bool CheckHwAvgSampleRateCondition(BriroDor.InstInterfaces.IDataDictionary data, double sampleRate)
        {
            bool condition = false;
            if (BriroDor.Utils.IoUtils.InputPortValue != BriroDor.Types.SignalInput.Streaming)
            {
                // Check for IF_Path_State required for HWAvg.
                if (IFPathStateHelpers.IsHWVectorAverageAvailable && IFPathStateHelpers.IsHWVectorAverageAvailableForCurPath(data))
                {
                    var adb = data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
                    double maxHwAvgSampleRate = adb.GetMaxHwAvgSampleRate();
                    if (sampleRate <= maxHwAvgSampleRate)
                    {
                        condition = true;
                    }
                }
            }
            return condition;
        }
    }

    public class IFBwUtilities
    {
        /// <summary>
        /// Helper method to get the sample rate from sample interval
        /// <param name="sampleInterval">Sample interval value</param>
        /// </summary>
        public static double GetSampleRate(double sampleInterval)
        {
            // Example: an interval of 1e-6 s gives 1e6 Sa/s. An interval of 0 returns 0 instead of
            // dividing by zero.
            double sampleRate;

            if (sampleInterval != 0)
            {
                sampleRate = 1 / sampleInterval;
            }
            else
            {
                sampleRate = 0;
            }
            return sampleRate;
        }

        /// <summary>
        /// Helper method to get the sample interval from sample rate
        /// <param name="sampleRate">Sample rate value</param>
        /// </summary>
        public static double GetSampleInterval(double sampleRate)
        {
            // This is the inverse of GetSampleRate, with the same zero guard, so a rate of 0
            // returns an interval of 0.
            double sampleInterval;

            if (sampleRate != 0)
            {
                sampleInterval = 1 / sampleRate;
            }
            else
            {
                sampleInterval = 0;
            }
            return sampleInterval;
        }

        /// <summary>
        /// Don't call this method directly, use data.IFBwSampleRateParameter.Value
        /// </summary>
        public static double GetSampleRateFromIFBW(BriroDor.Utils.ActiveIFDatabase activeIFDB, double ifBW)
        {
            // The sample rate is the bandwidth times the oversample ratio the database gives for
            // that bandwidth. For example, 10 MHz at a ratio of 1.25 gives 12.5 MHz.
            double computedOSR = activeIFDB.GetOverSampleRatio(ifBW, false, false);
            double actualSR = ifBW * computedOSR;
            return actualSR;
        }

        /// <summary>
        /// Don't call this method directly, use data.IFBwSampleRateParameter.Value
        /// </summary>
        public static double GetIFBwFromSampleRate(BriroDor.Utils.ActiveIFDatabase activeIFDB, double sampleRate)
        {
            // The ratio is looked up with the first flag set to true, because the input here is a
            // sample rate. The bandwidth is the rate divided by that ratio.
            double computedOSR = activeIFDB.GetOverSampleRatio(sampleRate, true, false);
            double actualRBW = sampleRate / computedOSR;
            return actualRBW;
        }
    }
}
