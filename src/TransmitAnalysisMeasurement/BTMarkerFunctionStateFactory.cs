/*
 * Builds the marker parameters and actions for the "TX" measurement, and supplies two step
 * providers for a marker width value. The factory constructor adds to the base marker state one
 * array per setting: trace number, function type, and band span, right and left. Each array is
 * sized to markerCount with element keys "0" to "n-1", and most get a SCPI command. The band
 * arrays read their values through query callbacks on the data handler. Immediate actions for
 * all-off and peak and minimum searches route to the handler and are registered in DataDictionary
 * under fixed names for lookup elsewhere. The two providers turn display span and sweep point
 * count into the next width value, one for step keys and one for knob ticks.
 */
#region

using BriroDor.BackusDsp;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System;

#endregion

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    
    /// <summary>
    /// Marker state factory for the TX measurement; all parameter creation and action wiring
    /// happens in the constructor, so the object is fully set up once it returns.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class BTMarkerFunctionStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Trace number shown by each marker, one element per marker.
        /// </summary>
        IIntParameterArray m_markerIntTraceArray;
        IEnumParameterArray m_markerFuncTypeArray;
        /// <summary>
        /// Band span, right and left edge per marker; each value comes from a query on the data
        /// handler rather than from a stored setting alone.
        /// </summary>
        ExtendedFrequencyParameterArray m_bandSpanArray;
        ExtendedFrequencyParameterArray m_bandRightArray;
        ExtendedFrequencyParameterArray m_bandLeftArray;
        /// <summary>
        /// The search actions are protected so derived factories can reach them; each is also
        /// exposed through DataDictionary below.
        /// </summary>
        protected ImmediateAction m_markerAllOff;
        protected ImmediateAction m_markerMax;
        protected ImmediateAction m_markerNextLower;
        protected ImmediateAction m_markerNextLeft;
        protected ImmediateAction m_markerNextRight;
        protected ImmediateAction m_markerPkToPk;
        protected ImmediateAction m_markerMin;

        public BTMarkerFunctionStateFactory(int markerCount, BluetoothMarkerDataHandler dataHandler)
            : base("TX", markerCount, typeof(ExtendedDoubleParameterArray), typeof(ExtendedDoubleParameterArray), 
                   MarkerTrace.RfSpectrum, dataHandler)
        {
            System.Collections.Hashtable platformDatabase = this.DataDictionary["PlatformDatabase"] as System.Collections.Hashtable;
            // Must agree with the "TX" passed to the base constructor, since every SCPI path below
            // is built from it.
            string demodMeasurement = "TX";

            //marker trace
            {
                m_markerIntTraceArray = new IntParameterArray();
                m_markerIntTraceArray.Key = CBluetoothNames.MarkerIntTraceArray;
                // Size has to be set before the loop indexes elements 0 to markerCount-1.
                m_markerIntTraceArray.Size = markerCount;
                m_markerIntTraceArray.DefaultValue = 1;
                m_markerIntTraceArray.SaveRecallType = PersistenceInfo.PrefKey;
                for (int i = 0; i < markerCount; i++)
                {
                    // Element keys are the zero-based marker index as text, the same scheme used
                    // by every array in this constructor.
                    m_markerIntTraceArray[i].Key = i.ToString();
                    m_markerIntTraceArray[i].DefaultValue = 1;
                    // A marker may select trace 1 to 12; both step and knob move one trace at a
                    // time.
                    m_markerIntTraceArray[i].MaxValue = 12;
                    m_markerIntTraceArray[i].MinValue = 1;

                    m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1);
                    m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1);
                }                
            }

            {
                // The enum array is created with Off as its default, and every marker also gets
                // Off as its array default.
                m_markerFuncTypeArray = EnumParameterArray<MarkerFunctionType>.EasyCreateEnumParameterArray(MarkerFunctionType.Off, true);
                m_markerFuncTypeArray.Key = CBluetoothNames.MarkerFunctionType;
                m_markerFuncTypeArray.Size = markerCount;
                m_markerFuncTypeArray.DefaultValue = MarkerFunctionType.Off;
                m_markerFuncTypeArray.SaveRecallType = PersistenceInfo.PrefKey;
                // The suffix in angle brackets is built from markerCount, so a count of 12 yields
                // "CALCulate:TX:MARKer<12>:FUNCtion".
                SetScpiCommand(m_markerFuncTypeArray, "CALCulate:" + demodMeasurement + ":MARKer<" + markerCount.ToString() + ">:FUNCtion", false);
                for (int i = 0; i < markerCount; i++)
                {
                    m_markerFuncTypeArray[i].Key = i.ToString();
                }

            }

            {
                // The query delegate binds the displayed value to dataHandler.GetBandSpan.
                m_bandSpanArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandSpan));
                m_bandSpanArray.Key = CBluetoothNames.MarkerBandSpan;
                m_bandSpanArray.Size = markerCount;
                m_bandSpanArray.SaveRecallType = PersistenceInfo.PrefKey;
                SetScpiCommand(m_bandSpanArray, "CALCulate:" + demodMeasurement + ":MARKer<" + markerCount.ToString() + ">:FUNCtion:BAND:SPAN", false);
                for (int i = 0; i < markerCount; i++)
                {
                    m_bandSpanArray[i].Key = i.ToString();
                    m_bandSpanArray[i].DisplayName = "Band Span";
                    m_bandSpanArray[i].FormatString = "{0:A8}Hz";
                    // NaN is accepted, so a marker with no band can report an empty value instead
                    // of failing validation.
                    m_bandSpanArray[i].NanAllowed = true;
                    m_bandSpanArray[i].AllowReentrantCalls = true;
                    // Default span is 1 MHz, limited to 100 kHz through 200 MHz.
                    m_bandSpanArray[i].DefaultValue = 1.0e6;
                    m_bandSpanArray[i].MaxValue = 2.0e8;
                    m_bandSpanArray[i].MinValue = 100e3;
                    m_bandSpanArray[i].RpgTicksPerRevolution = 160;
                }
            }

            {
                m_bandRightArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandRight));
                m_bandRightArray.Key = CBluetoothNames.MarkerBandRight;
                m_bandRightArray.Size = markerCount;
                m_bandRightArray.SaveRecallType = PersistenceInfo.PrefKey;
                SetScpiCommand(m_bandRightArray, "CALCulate:" + demodMeasurement + ":MARKer<" + markerCount.ToString() + ">:FUNCtion:BAND:RIGHt", false);
                for (int i = 0; i < markerCount; i++)
                {
                    m_bandRightArray[i].Key = i.ToString();
                    m_bandRightArray[i].DisplayName = "Band Right";
                    m_bandRightArray[i].FormatString = "{0:A8}Hz";
                    m_bandRightArray[i].NanAllowed = true;
                    m_bandRightArray[i].AllowReentrantCalls = true;
                    // The default right edge of 2402.5e6 Hz and left edge of 2401.5e6 Hz differ by
                    // 1e6 Hz, which matches the default band span; the edges themselves have no
                    // practical limit.
                    m_bandRightArray[i].DefaultValue = 2402.5e6;
                    m_bandRightArray[i].MaxValue = double.MaxValue;
                    m_bandRightArray[i].MinValue = double.MinValue;
                    m_bandRightArray[i].RpgTicksPerRevolution = 160;
                }
            }

            {
                m_bandLeftArray = new ExtendedFrequencyParameterArray(new DoubleParameterArrayQuery(dataHandler.GetBandLeft));
                m_bandLeftArray.Key = CBluetoothNames.MarkerBandLeft;
                m_bandLeftArray.Size = markerCount;
                m_bandLeftArray.SaveRecallType = PersistenceInfo.PrefKey;
                SetScpiCommand(m_bandLeftArray, "CALCulate:" + demodMeasurement + ":MARKer<" + markerCount.ToString() + ">:FUNCtion:BAND:LEFT", false);
                for (int i = 0; i < markerCount; i++)
                {
                    m_bandLeftArray[i].Key = i.ToString();
                    m_bandLeftArray[i].DisplayName = "Band Left";
                    m_bandLeftArray[i].FormatString = "{0:A8}Hz";
                    m_bandLeftArray[i].NanAllowed = true;
                    m_bandLeftArray[i].AllowReentrantCalls = true;
                    m_bandLeftArray[i].DefaultValue = 2401.5e6;
                    m_bandLeftArray[i].MaxValue = double.MaxValue;
                    m_bandLeftArray[i].MinValue = double.MinValue;
                    m_bandLeftArray[i].RpgTicksPerRevolution = 160;
                }
            }

            {
                m_markerAllOff = new ImmediateAction();
                m_markerMax = new ImmediateAction();
                m_markerNextLower = new ImmediateAction();
                m_markerNextLeft = new ImmediateAction();
                m_markerNextRight = new ImmediateAction();
                m_markerMin = new ImmediateAction();
                m_markerPkToPk = new ImmediateAction();

                // Every action starts with null callbacks and parameters. The real callbacks are
                // assigned further down. All-off is the only non-array action because it is not
                // tied to one marker.
                m_markerAllOff.CallbackDelegate = null;
                m_markerAllOff.CustomerVisible = true;
                m_markerAllOff.DisabledErrorMessage = "";
                m_markerAllOff.IsArray = false;
                m_markerAllOff.MethodParameters = null;
                m_markerAllOff.ScpiParameters = null;

                m_markerMax.CallbackDelegate = null;
                m_markerMax.CustomerVisible = true;
                m_markerMax.DisabledErrorMessage = "";
                m_markerMax.IsArray = true;
                m_markerMax.MethodParameters = null;
                m_markerMax.ScpiParameters = null;

                m_markerNextLower.CallbackDelegate = null;
                m_markerNextLower.CustomerVisible = true;
                m_markerNextLower.DisabledErrorMessage = "";
                m_markerNextLower.IsArray = true;
                m_markerNextLower.MethodParameters = null;
                m_markerNextLower.ScpiParameters = null;

                m_markerNextLeft.CallbackDelegate = null;
                m_markerNextLeft.CustomerVisible = true;
                m_markerNextLeft.DisabledErrorMessage = "";
                m_markerNextLeft.IsArray = true;
                m_markerNextLeft.MethodParameters = null;
                m_markerNextLeft.ScpiParameters = null;

                m_markerNextRight.CallbackDelegate = null;
                m_markerNextRight.CustomerVisible = true;
                m_markerNextRight.DisabledErrorMessage = "";
                m_markerNextRight.IsArray = true;
                m_markerNextRight.MethodParameters = null;
                m_markerNextRight.ScpiParameters = null;

                m_markerMin.CallbackDelegate = null;
                m_markerMin.CustomerVisible = true;
                m_markerMin.DisabledErrorMessage = "";
                m_markerMin.IsArray = true;
                m_markerMin.MethodParameters = null;
                m_markerMin.ScpiParameters = null;

                m_markerPkToPk.CallbackDelegate = null;
                m_markerPkToPk.CustomerVisible = true;
                m_markerPkToPk.DisabledErrorMessage = "";
                m_markerPkToPk.IsArray = true;
                m_markerPkToPk.MethodParameters = null;
                m_markerPkToPk.ScpiParameters = null;

                // scpi commands for marker search

                m_markerAllOff.CallbackDelegate = new Action(dataHandler.MarkerAllOff);
                // The DataDictionary names are the keys other code uses to find these actions, so
                // renaming one breaks that lookup.
                DataDictionary.Add("AllOffAction", m_markerAllOff);
                // AOFF uses an empty suffix because it addresses no single marker. The search
                // commands below use a fixed <12> instead of markerCount.
                SetScpiCommand(m_markerAllOff, "CALCulate:" + demodMeasurement + ":MARKer<>:AOFF");

                // Each search callback is a PeakSearchDelegate bound to the matching handler
                // method, so the handler does the actual search on the current data.
                m_markerMax.CallbackDelegate = new BluetoothMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMax);
                SetScpiCommand(m_markerMax, "CALCulate:" + demodMeasurement + ":MARKer<12>:MAXimum");

                m_markerNextLower.CallbackDelegate = new BluetoothMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLower);
                SetScpiCommand(m_markerNextLower, "CALCulate:" + demodMeasurement + ":MARKer<12>:MAXimum:NEXT");

                m_markerNextLeft.CallbackDelegate = new BluetoothMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextLeft);
                SetScpiCommand(m_markerNextLeft, "CALCulate:" + demodMeasurement + ":MARKer<12>:MAXimum:LEFT");

                m_markerNextRight.CallbackDelegate = new BluetoothMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerNextRight);
                SetScpiCommand(m_markerNextRight, "CALCulate:" + demodMeasurement + ":MARKer<12>:MAXimum:RIGHt");

                m_markerMin.CallbackDelegate = new BluetoothMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerMin);
                SetScpiCommand(m_markerMin, "CALCulate:" + demodMeasurement + ":MARKer<12>:MINimum");

                m_markerPkToPk.CallbackDelegate = new BluetoothMarkerDataHandler.PeakSearchDelegate(dataHandler.MarkerPkToPk);
                SetScpiCommand(m_markerPkToPk, "CALCulate:" + demodMeasurement + ":MARKer<12>:PTPeak");

                this.DataDictionary.Add("PeakSearchAction", m_markerMax);
                this.DataDictionary.Add("NextPeakAction", m_markerNextLower);
                this.DataDictionary.Add("NextPeakLeftAction", m_markerNextLeft);
                this.DataDictionary.Add("NextPeakRightAction", m_markerNextRight);
                this.DataDictionary.Add("MinSearchAction", m_markerMin);
                this.DataDictionary.Add("PeakToPeakAction", m_markerPkToPk);
            }
        }
    }
    /// <summary>
    /// Step-key provider for a marker width. Each key press moves the value by about a tenth of the
    /// display span.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerWidthStepProvider : INumericStepProvider<double>
    {
        IIntParameter m_sweepPoints;
        IDoubleParameter m_span;

        /// <summary>
        /// Construct a MarkerWidthStepProvider, using the current display span to control interactive
        /// adjustments to the marker X-Axis value. The delta between marker X-axis value is
        /// proportional to the ratio of the displaySpan to the number of sweepPoints
        /// </summary>
        /// <param name="span">Display Span</param>
        /// <param name="sweepPoints">sweep points to control step size</param>
        public MarkerWidthStepProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            // The parameters are kept as references, not copied values, so every step reads the
            // span and point count as they are at that moment.
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        #region INumericStepProvider Members
        /// <summary>
        /// stepScale is Hz per sweep point and k is a tenth of the point intervals, truncated. For
        /// span 1e6 Hz and 1001 points, stepScale is 1000 and k is 100. From 0 with stepCount 1,
        /// the result is 1*1000*100*1000/1001, about 99900 Hz. From a nonzero value each step adds
        /// exactly 100000 Hz. With fewer than 11 points k is 0 and the value does not move. Nonzero
        /// values are not clamped at zero.
        /// </summary>
        public virtual double GetNextValue(double curVal, int stepCount)
        {
            // The span is divided by an int point interval count. This runs before the guard, but
            // for one point or fewer the result is discarded.
            double stepScale = m_span.Value / (m_sweepPoints.Value - 1); // hz per sample
            int m = m_sweepPoints.Value;
            if (m <= 1)
            {
                return 0;
            }

            int k = (int)(0.1 * (m - 1));
            if (curVal == 0)
            {
                return stepCount * stepScale * k * (m - 1) / m;
            }
            else
            {
                return curVal + stepCount * stepScale * k;
            }
        }
        #endregion
    }
    /// <summary>
    /// Knob (RPG) provider for a marker width. Each tick moves the value by a few sweep-point
    /// spacings.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerWidthRpgProvider : INumericStepProvider<double>
    {
        IIntParameter m_sweepPoints;
        IDoubleParameter m_span;

        /// <summary>
        /// Construct a MarkerWidthRpgProvider, using the current display span to control interactive
        /// adjustments to the marker X-Axis value. The delta between marker X-axis value is
        /// proportional to the ratio of the displaySpan to the number of sweepPoints
        /// </summary>
        /// <param name="span">Display Span</param>
        /// <param name="sweepPoints">sweep points to control step size</param>
        public MarkerWidthRpgProvider(IDoubleParameter span, IIntParameter sweepPoints)
        {
            m_sweepPoints = sweepPoints;
            m_span = span;
        }

        #region INumericStepProvider Members
        /// <summary>
        /// With span 1e6 Hz and 1001 points, stepScale is 1000 Hz. From 0 with 2 ticks the result
        /// is 6000 Hz, using three spacings per tick. From 6000 Hz with -5 ticks it is max(0, 6000
        /// - 10000) = 0, using two spacings per tick. A value of zero or less is replaced, not
        /// added to, so negative ticks from zero return a negative result such as -3000 for one
        /// tick.
        /// </summary>
        public virtual double GetNextValue(double curVal, int rawTicks)
        {
            double stepScale = m_span.Value / (m_sweepPoints.Value - 1); // hz per sample
            
            if (curVal <= 0)
            {
                // first move from 0 will add n times step scale instead of n-1
                curVal = stepScale * 3 * rawTicks;
            }
            else
            {
                // Only this branch clamps at zero, so turning down from a positive width stops at
                // 0.
                curVal = Math.Max(0, curVal + stepScale * 2 * rawTicks);
            }
            return curVal;
        }
        #endregion
    }
}
