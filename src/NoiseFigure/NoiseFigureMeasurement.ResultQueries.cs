/*
 * Exposes noise-figure results as scalar fetches, as SCPI trace queries and as trace and
 * strip-chart updates, and manages the measurement's activation and deactivation. The Meas*
 * helpers preset and restart, then call a Fetch* helper, and each Fetch* helper waits for
 * completion and reads m_Results. The SCPI grammar under TRACe:NFIGure binds delegates to thin
 * Get* wrappers, which forward to four shared workers with a fixed corrected or uncorrected flag.
 * Each worker waits for the measurement, reads m_Results under m_TotalResultLock and maps array
 * positions to m_DisplayFrequencyList. PrepareResources subscribes MAC and calibration-recall
 * handlers, and ReleaseResources unsubscribes the same set.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.PlatformDatabase;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Serialize;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Agilent.TMFrameworkInternal.DataVisualization;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Class defining the Noise Figure Measurement App.
    /// </summary>
    public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
    {
        #region Helper functions
        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasCorrectedGAINScalar()
        {
            // The preset comes first so the restarted run uses the preset settings; the Fetch call
            // then blocks until that new run completes before the gain scalar is read.
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchCorrectedGAINScalar();
        }

        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasUncorrectedYFACScalar()
        {
            // Same preset, restart and fetch order as the gain helper; only the result read at the
            // end differs.
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchUncorrectedYFACScalar();
        }

        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasCorrectedTEFFScalar()
        {
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchCorrectedTEFFScalar();
        }

        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasUncorrectedTEFFScalar()
        {
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchUncorrectedTEFFScalar();
        }
        
        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasCorrectedPHOTScalar()
        {
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchCorrectedPHOTScalar();
        }

        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasUncorrectedPHOTScalar()
        {
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchUncorrectedPHOTScalar();
        }

        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasCorrectedPCOLScalar()
        {
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchCorrectedPCOLScalar();
        }

        /// <summary>
        /// Do a preset recall, sync with MAC, & abort & restart
        /// </summary>
        /// <returns></returns>
        private ListValue MeasUncorrectedPCOLScalar()
        {
            Preset(SaveRecallType.Local);
            SynchAbortAndRestart(true);
            return FetchUncorrectedPCOLScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchCorrectedNFIGScalar()
        {
            // Reading m_Results only after WaitMeasComplete returns keeps the fetch from seeing a
            // run that is still in progress.
            WaitMeasComplete();
            return m_Results.FetchCorrectedNFIGScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchUncorrectedNFIGScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchUncorrectedNFIGScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchCorrectedNFACScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchCorrectedNFACScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchUncorrectedNFACScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchUncorrectedNFACScalar();
        }
        
        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchCorrectedGAINScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchCorrectedGAINScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchUncorrectedYFACScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchUncorrectedYFACScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchCorrectedTEFFScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchCorrectedTEFFScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchUncorrectedTEFFScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchUncorrectedTEFFScalar();
        }
        
        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchCorrectedPHOTScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchCorrectedPHOTScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchUncorrectedPHOTScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchUncorrectedPHOTScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchCorrectedPCOLScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchCorrectedPCOLScalar();
        }

        /// <summary>
        /// Block until measurement is complete to get the results.
        /// </summary>
        /// <returns></returns>
        private ListValue FetchUncorrectedPCOLScalar()
        {
            WaitMeasComplete();
            return m_Results.FetchUncorrectedPCOLScalar();
        }

        /// <summary>
        /// All of the SCPI for getting trace data.
        /// </summary>
        private void CreateNFATraceGrammars(ScpiTree tree)
        {
            // Trace data grammar
            ScpiNode trace = tree.FindNode("TRACe");

            // Builds TRACe:NFIGure[:DATA] with CORRected and UNCorrected branches, each holding an
            // AMPLitude node; by SCPI convention the bracketed DATA mnemonic may be omitted.
            ScpiNode nfigChild = trace.FindChild("NFIGure");
            ScpiNode nfigData = nfigChild.AddChild(new ScpiNode("[DATA]"));
            ScpiNode corrected = nfigData.AddChild(new ScpiNode("CORRected"));
            ScpiNode correctedAmp = corrected.AddChild(new ScpiNode("AMPLitude"));
            ScpiNode unCorrected = nfigData.AddChild(new ScpiNode("UNCorrected"));
            ScpiNode unCorrectedAmp = unCorrected.AddChild(new ScpiNode("AMPLitude"));

            //  --- Maximum & Minimum
            GetTraceMaxMinDelegate maximumCorrected = GetCorrectedTraceMax;
            // Each delegate binds a wrapper that forwards to GetTraceMaxMin with a fixed corrected
            // flag and a fixed max or min flag.
            GetTraceMaxMinDelegate minimumCorrected = GetCorrectedTraceMin;
            GetTraceMaxMinDelegate maximumUncorrected = GetUncorrectedTraceMax;
            GetTraceMaxMinDelegate minimumUncorrected = GetUncorrectedTraceMin;

            // These are parameters required by all forms
            EnumDataElement typeData = new EnumDataElement(NFTraceDataType.NoiseFigureDB);
            // typeParam, which defaults to NoiseFigureDB, is the first input of every query built
            // below, so each query selects which result type to read.
            EnumParameter typeParam = new EnumParameter(typeData);
            // The two-element list matches what GetTraceMaxMin returns: the extreme value first,
            // then the frequency where it occurs.
            ListDataElement resultData = new ListDataElement(new ListValue(new double[2]));
            ListParameter maxMinPlotParam = new ListParameter(resultData, new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Fixed(5))));
            UIAction getMaxAction = new QueryUIAction(null, maximumCorrected, null);
            UIAction getMinAction = new QueryUIAction(null, minimumCorrected, null);

            // MAXimum and MINimum sit under the corrected AMPLitude node, so a query such as
            // TRACe:NFIGure:CORRected:AMPLitude:MAXimum? takes the data type and returns the value
            // and frequency pair.
            ScpiQuery trace1MaxQ = new ScpiQuery(new ScpiParameter[] { typeParam }, getMaxAction, new ScpiParameter[] { maxMinPlotParam });
            correctedAmp.AddChild(new ScpiNode("MAXimum", null, trace1MaxQ));
            ScpiQuery trace1MinQ = new ScpiQuery(new ScpiParameter[] { typeParam }, getMinAction, new ScpiParameter[] { maxMinPlotParam });
            correctedAmp.AddChild(new ScpiNode("MINimum", null, trace1MinQ));

            // The uncorrected branch reuses typeParam and maxMinPlotParam, so all four max and min
            // queries share the same parameter objects.
            UIAction getMaxActionUnCorrected = new QueryUIAction(null, maximumUncorrected, null);
            ScpiQuery trace2MaxQ = new ScpiQuery(new ScpiParameter[] { typeParam }, getMaxActionUnCorrected, new ScpiParameter[] { maxMinPlotParam });
            unCorrectedAmp.AddChild(new ScpiNode("MAXimum", null, trace2MaxQ));
            UIAction getMinActionUnCorrected = new QueryUIAction(null, minimumUncorrected, null);
            ScpiQuery trace2MinQ = new ScpiQuery(new ScpiParameter[] { typeParam }, getMinActionUnCorrected, new ScpiParameter[] { maxMinPlotParam });
            unCorrectedAmp.AddChild(new ScpiNode("MINimum", null, trace2MinQ));

            //  --- Amplitude Value
            GetAmplitudeAtXDelegate amplitudeValueCorrected = GetCorrectedAmplitudeAtX;
            GetAmplitudeAtXDelegate amplitudeValueUncorrected = GetUncorrectedAmplitudeAtX;

            // These are parameters required by all forms
            DoubleDataElement freqData = new DoubleDataElement(0, AccuracyFactory.Fixed(5));
            // The frequency argument must equal a display frequency exactly, because
            // GetAmplitudeAtX matches it with Array.IndexOf; for example, 1.0000001e9 against a
            // point at 1e9 returns NaN.
            ScpiNumericParameter freqParam = new ScpiNumericParameter(freqData);
            DoubleDataElement resultDataAtFreq = new DoubleDataElement(0, AccuracyFactory.Fixed(5));
            ScpiNumericParameter ResultParam = new ScpiNumericParameter(resultDataAtFreq);
            UIAction getValueActionOn = new QueryUIAction(null, amplitudeValueCorrected, null);
            ScpiQuery traceOnVQ = new ScpiQuery(new ScpiParameter[] { typeParam, freqParam }, getValueActionOn, new ScpiParameter[] { ResultParam });
            // [VALue] is optional, so the query can be sent as ...:AMPLitude? with the type and
            // frequency arguments.
            correctedAmp.AddChild(new ScpiNode("[VALue]", null, traceOnVQ));
            UIAction getValueActionOff = new QueryUIAction(null, amplitudeValueUncorrected, null);
            ScpiQuery traceOffVQ = new ScpiQuery(new ScpiParameter[] { typeParam, freqParam }, getValueActionOff, new ScpiParameter[] { ResultParam });
            unCorrectedAmp.AddChild(new ScpiNode("[VALue]", null, traceOffVQ));
            // Only the value queries and the delta queries, which take frequency arguments, get
            // this option action; the max, min and PTPeak queries do not.
            OptionUIAction.AddACOption(traceOnVQ.OptionActions, SAApp.FPGAService.Frequency);
            OptionUIAction.AddACOption(traceOffVQ.OptionActions, SAApp.FPGAService.Frequency);

            //  --- Delta
            GetDeltaAmpltudeDelegate deltaCorrected = GetCorrectedDeltaAmplitude;
            GetDeltaAmpltudeDelegate deltaUncorrected = GetUncorrectedDeltaAmplitude;

            // These are parameters required by all forms
            DoubleDataElement freqData2 = new DoubleDataElement(0, AccuracyFactory.Fixed(5));
            // The delta queries take freqParam as their first frequency and this second parameter
            // as the other one.
            ScpiNumericParameter freqParam2 = new ScpiNumericParameter(freqData2);
            DoubleDataElement resultDataDelta = new DoubleDataElement(0, AccuracyFactory.Fixed(5));
            ScpiNumericParameter resultParamDelta = new ScpiNumericParameter(resultDataDelta);
            UIAction getDeltaVOn = new QueryUIAction(null, deltaCorrected, null);
            ScpiQuery dalataVQCorrected = new ScpiQuery(new ScpiParameter[] { typeParam, freqParam, freqParam2 }, getDeltaVOn, new ScpiParameter[] { resultParamDelta });
            // DELTa hangs directly under CORRected and UNCorrected, not under AMPLitude, unlike
            // the value, max and min queries.
            corrected.AddChild(new ScpiNode("DELTa", null, dalataVQCorrected));
            UIAction getDeltaVOff = new QueryUIAction(null, deltaUncorrected, null);
            ScpiQuery dalataVQUnCorrected = new ScpiQuery(new ScpiParameter[] { typeParam, freqParam, freqParam2 }, getDeltaVOff, new ScpiParameter[] { resultParamDelta });
            unCorrected.AddChild(new ScpiNode("DELTa", null, dalataVQUnCorrected));
            OptionUIAction.AddACOption(dalataVQCorrected.OptionActions, SAApp.FPGAService.Frequency);
            OptionUIAction.AddACOption(dalataVQUnCorrected.OptionActions, SAApp.FPGAService.Frequency);

            //  --- PTPeak
            GetAmplitudeRangePlusFrequenciesDelegate plotOnRangePlusFreqCorrected = GetCorrectedAmplitudeRangePlusFrequencies;
            GetAmplitudeRangePlusFrequenciesDelegate plotOffRangePlusFreqUncorrected = GetUncorrectedAmplitudeRangePlusFrequencies;

            // These are parameters required by all forms
            DoubleDataElement resultData2 = new DoubleDataElement(0, AccuracyFactory.Fixed(5));
            ScpiNumericParameter resultParam2 = new ScpiNumericParameter(resultData2);
            // PTPeak returns two doubles: the peak-to-peak amplitude range and the frequency
            // distance between the maximum and the minimum.
            ListDataElement resultList = new ListDataElement(new ListValue(new double[2]));
            ListParameter histPlotParam = new ListParameter(resultList, new ScpiNumericParameter(new DoubleDataElement(0, AccuracyFactory.Fixed(5))));
            UIAction getOnPlotRangePlusFreqAction = new QueryUIAction(null, plotOnRangePlusFreqCorrected, null);
            ScpiQuery tracePtOnPtQ = new ScpiQuery(new ScpiParameter[] { typeParam }, getOnPlotRangePlusFreqAction, new ScpiParameter[] { histPlotParam });
            // Like DELTa, PTPeak sits directly under the corrected and uncorrected nodes.
            corrected.AddChild(new ScpiNode("PTPeak", null, tracePtOnPtQ));
            UIAction getOffPlotRangePlusFreqAction = new QueryUIAction(null, plotOffRangePlusFreqUncorrected, null);
            ScpiQuery tracePtOffPtQ = new ScpiQuery(new ScpiParameter[] { typeParam }, getOffPlotRangePlusFreqAction, new ScpiParameter[] { histPlotParam });
            unCorrected.AddChild(new ScpiNode("PTPeak", null, tracePtOffPtQ));
        }

        /// <summary>
        /// These wrappers give the out-parameter signatures the query delegates need and fix the
        /// corrected and max flags for the shared workers.
        /// </summary>
        private void GetCorrectedTraceMax(NFTraceDataType type, out ListValue val)
        {
            val = GetTraceMaxMin(true, type, true);
        }

        private void GetCorrectedTraceMin(NFTraceDataType type, out ListValue val)
        {
            val = GetTraceMaxMin(true, type, false);
        }

        private void GetUncorrectedTraceMax(NFTraceDataType type, out ListValue val)
        {
            val = GetTraceMaxMin(false, type, true);
        }

        private void GetUncorrectedTraceMin(NFTraceDataType type, out ListValue val)
        {
            val = GetTraceMaxMin(false, type, false);
        }

        private void GetCorrectedAmplitudeAtX(NFTraceDataType type, double freq, out double val)
        {
            val = GetAmplitudeAtX(true, type, freq);
        }

        private void GetUncorrectedAmplitudeAtX(NFTraceDataType type, double freq, out double val)
        {
            val = GetAmplitudeAtX(false, type, freq);
        }

        private void GetCorrectedDeltaAmplitude(NFTraceDataType type, double freq1, double freq2, out double val)
        {
            val = GetDeltaAmplitude(true, type, freq1, freq2);
        }

        private void GetUncorrectedDeltaAmplitude(NFTraceDataType type, double freq1, double freq2, out double val)
        {
            val = GetDeltaAmplitude(false, type, freq1, freq2);
        }

        private void GetCorrectedAmplitudeRangePlusFrequencies(NFTraceDataType type, out ListValue val)
        {
            val = GetAmplitudeRangePlusFrequencies(true, type);
        }

        private void GetUncorrectedAmplitudeRangePlusFrequencies(NFTraceDataType type, out ListValue val)
        {
            val = GetAmplitudeRangePlusFrequencies(false, type);
        }

        /// <summary>
        /// Scans the selected result array once, tracking the running extreme and its index, then
        /// reports that extreme together with its display frequency.
        /// </summary>
        private ListValue GetTraceMaxMin(bool isCorrected, NFTraceDataType type, bool isMax)
        {
            WaitMeasComplete();
            double value;
            int position = 0;

            lock (m_TotalResultLock)
            {
                double[] arr = m_Results.GetResultArrayByDataType(type, isCorrected);
                // The scan starts from the opposite extreme, so any real value replaces it; on an
                // empty array this seed is returned with position 0.
                value = isMax ? double.MinValue : double.MaxValue;
                for (int i = 0; i < arr.Length; i++)
                {
                    // Math.Max and Math.Min return NaN when either input is NaN, so the first NaN
                    // point ends the scan and is reported with its own position.
                    double tempVal = isMax ? Math.Max(arr[i], value) : Math.Min(arr[i], value);
                    if (double.IsNaN(tempVal))
                    {
                        value = double.NaN;
                        position = i;
                        break;
                    }
                    // The position only moves on a strict change, so ties keep the first index;
                    // for example, max over {1, 3, 3, 2} gives 3 at index 1.
                    if (value != tempVal)
                    {
                        value = tempVal;
                        position = i;
                    }
                }
            }
            
            // The same position indexes m_DisplayFrequencyList to report where the extreme lies;
            // this lookup runs after the lock is released.
            return new ListValue(new double[] { value, ((double[])m_DisplayFrequencyList.Value.ToArray())[position] });
        }

        private double GetAmplitudeAtX(bool isCorrected, NFTraceDataType type, double freq)
        {
            WaitMeasComplete();
            double value;

            lock (m_TotalResultLock)
            {
                // The frequency is matched exactly against the display list, and the matching
                // index is then used directly into the result array.
                int position = Array.IndexOf(m_DisplayFrequencyList.Value.ToArray(), freq);
                if (position == -1)
                {
                    value = double.NaN;
                }
                else
                {
                    double[] arr = m_Results.GetResultArrayByDataType(type, isCorrected);
                    value = arr[position];
                }
            }
           
            return value;
        }

        private double GetDeltaAmplitude(bool isCorrected, NFTraceDataType type, double freq1, double freq2)
        {
            WaitMeasComplete();
            double value;

            lock (m_TotalResultLock)
            {
                int position1 = Array.IndexOf(m_DisplayFrequencyList.Value.ToArray(), freq1);
                int position2 = Array.IndexOf(m_DisplayFrequencyList.Value.ToArray(), freq2);
                // Both frequencies must match a display point; if either is missing, the result is
                // NaN instead of a partial value.
                if (position1 == -1 || position2 == -1)
                {
                    value = double.NaN;
                }
                else
                {
                    double[] arr = m_Results.GetResultArrayByDataType(type, isCorrected);
                    double value1 = arr[position1];
                    double value2 = arr[position2];
                    // The result is the first frequency's value minus the second's; for example,
                    // 2.5 dB at freq1 and 1.0 dB at freq2 give 1.5.
                    value = value1 - value2;
                }
            }
            
            return value;
        }

        private ListValue GetAmplitudeRangePlusFrequencies(bool isCorrected, NFTraceDataType type)
        {
            WaitMeasComplete();
            double max;
            double min;
            double maxFreq;
            double minFreq;

            // The maximum and minimum come from two separate GetTraceMaxMin calls, and each call
            // takes m_TotalResultLock on its own.
            ListValue result = GetTraceMaxMin(isCorrected, type, true);
            max = (double) result[0];
            maxFreq = (double) result[1];
            result = GetTraceMaxMin(isCorrected, type, false);
            min = (double) result[0];
            minFreq = (double) result[1];
            double[] returnValue;
            // If any of the four values is NaN, both outputs become NaN, so a caller never gets a
            // range next to a NaN frequency distance.
            if (Double.IsNaN(max) || Double.IsNaN(min) || Double.IsNaN(maxFreq) || Double.IsNaN(minFreq))
            {
                // Avoid wonky results with only max or min NaN
                returnValue = new double[] { Double.NaN, Double.NaN};
            }
            else
            {
                // The frequency distance keeps its sign; for example, a maximum of 5 dB at 2 GHz
                // and a minimum of 3 dB at 3 GHz give {2, -1e9}.
                returnValue = new double[] { max - min, maxFreq - minFreq };
            }
            return new ListValue(returnValue);
        }

        /// <summary>
        /// Gives the ScreenAnnotState boolean two SCPI aliases and registers them in the "Noise
        /// Figure" SCPI group.
        /// </summary>
        private void CreateScreenScpis(ScpiTree theTree)
        {
            // --- Create an extender for our commands
            ScpiExtender thisNFScpiExtender = new ScpiExtender();

            // --- Create a scpi factory
            SAScpiFactory thisScpiFactory = new SAScpiFactory
            {
                ScpiTree = theTree,
                GroupName = "Noise Figure"
            };

            IBooleanParameter p;

            p = base.DataDictionary.SafeGet<IBooleanParameter>("ScreenAnnotState");
            thisNFScpiExtender.SetScpiAlias(p, ":DISPlay[:NFIGure]:ANNotation[:STATe]", true, true);
            // With [:NFIGure] omitted, the first alias spells the same path as this one, which is
            // the collision the next line suppresses the warning for.
            thisNFScpiExtender.SetScpiAlias(p, ":DISPlay:ANNotation[:STATe]", true, true);

            thisNFScpiExtender.SuppressAmbiguousMnemonicCollisionWarning(p);

            // --- Add the command
            ScpiUtil.AddScpiExtender(thisScpiFactory, thisNFScpiExtender, GetType().Name, DataDictionary.Name + " Noise Figure display annotations");
            return;
        }
        #endregion Helper functions

        #region Control Methods
        /// <summary>
        /// This function is called when the measurement becomes active.
        /// </summary>
        public override void PrepareResources()
        {
            // The base class is prepared before the MAC measurement; ReleaseResources reverses
            // this, releasing MAC first and the base class last.
            base.PrepareResources();

            m_MacMeas.PrepareResources();
            m_MacMeas.Enabled = true;
            // Each subscription here has a matching removal in ReleaseResources; without it, a
            // second activation would attach each handler twice and run it twice per event.
            m_MacMeas.Completed += OnMacCompleted;
            m_MacMeas.TemperatureReadComplete += EventHandleTemperatureReadComplete;
            m_MacMeas.CalStepped += EventHandleMacYtfStepped;
            m_MacMeas.YTFValuesComplete += EventHandlerYTFValuesComplete;
            m_MacMeas.UsbNoiseSourceAdapterFailed += EventHandleUsbNoiseSourceAdapterFailed;
            DataSerializers[DataContainerType.Cal].Imported += OnCalDataRecalled;

            UpdateSNSAttached();

            m_SNS.PrepareResource();

            // Activation passes false here, and ReleaseResources passes true as its first step.
            UpdateNoiseSourceState(false);
        }

        /// <summary>
        /// This function is called when the measurement becomes inactive.
        /// </summary>
        public override void ReleaseResources()
        {
            UpdateNoiseSourceState(true);

            m_MacMeas.ReleaseResources();
            m_MacMeas.Enabled = false;
            m_MacMeas.Completed -= OnMacCompleted;
            m_MacMeas.TemperatureReadComplete -= EventHandleTemperatureReadComplete;
            m_MacMeas.CalStepped -= EventHandleMacYtfStepped;
            m_MacMeas.YTFValuesComplete -= EventHandlerYTFValuesComplete;
            m_MacMeas.UsbNoiseSourceAdapterFailed -= EventHandleUsbNoiseSourceAdapterFailed;
            DataSerializers[DataContainerType.Cal].Imported -= OnCalDataRecalled;

            base.ReleaseResources();
        }
        #endregion Control Methods

        #region Private Methods
        /// <summary>
        /// Writes one frequency point for every trace: traceData[i] is the new value of trace i at
        /// index position.
        /// </summary>
        private void UpdateTrace(double[] traceData, int position)
        {
            lock (SyncRoot)
            {
                // While m_Aborted is set, no trace is touched, so an incoming point is dropped.
                if (!m_Aborted)
                {
                    for (int i = 0; i < TRACE_NUM; i++)
                    {
                        double[] arr = (double[])m_TraceArray[i].Value.ToArray();
                        int arrayLength = m_MeasFrequencyList.Value.Length;
                        // When the point count has changed, the stored trace is replaced by an
                        // all-NaN array of the new length; for example, going from 11 to 21 points
                        // leaves 20 NaNs and the one new point.
                        if (arrayLength != arr.Length)
                        {
                            arr = new double[arrayLength];
                            for (int j = 0; j < arrayLength; j++)
                            {
                                arr[j] = Double.NaN;
                            }
                        }
                        // Traces whose update state is off keep their old value at this position,
                        // but they are still resized and reassigned.
                        if (m_TraceUpdateStateArray[i].Value)
                        {
                            arr[position] = traceData[i];
                        }
                        m_TraceArray[i].Value = new SAListValue<double>(arr);
                    }
                }
            }
        }

        private void UpdateStripChartResultAndTrace()
        {
            // The strip-chart results use the uncalibrated path only when the calibration status
            // is Uncal, and they read the data type chosen for the meter view.
            bool isUnCal = ((NoiseFigureEnums.CalStatus)m_CalStatus.Value == NoiseFigureEnums.CalStatus.Uncal);
            m_Results.UpdateStripChartResults(isUnCal, (NFTraceDataType)m_MeterViewTraceDataType.Value);
            m_StripChartTrace.Value = new SAListValue<double>(m_Results.GetStripChartTrace());
        }
        #endregion Private Methods

        #region IAppCalcData
        /// <summary>
        /// Retrieve our calc data settings for the indicated trace
        /// </summary>
        /// <param name="index">Zero based trace index.</param>
        /// <param name="xMagnifier">Frequency magnifier value.</param>
        /// <param name="isComplex">True if trace data is complex.</param>
        /// <returns>True if index is valid, false otherwise.</returns>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            // Trace index 0 is reported as complex data; every other valid index is reported as
            // real.
            xMagnifier = 1; // no magnifier here

            isComplex = (index == 0);

            // Indexes from 0 to TRACE_NUM - 1 are accepted; the checks below then reject some of
            // them per command type.
            bool bResult = ((index >= 0) && (index < TRACE_NUM));

            // A real-data request for index 1 is refused even though the index is in range.
            if (commandType == CalcDataCommandType.CalcDataReal && index == 1)
            {
                bResult = false;
            }

            // Define the minimum message interface for permitted real & imag commands
            if (commandType == CalcDataCommandType.CalcDataMessageData)
            {
                // Message-data requests are refused for indexes 0 and 1, so only the higher
                // indexes allow that command.
                if (index == 0 || index == 1)
                {
                    bResult = false;
                }
            }
            return bResult;
        }
        #endregion IAppCalcData

        #region IControlUiServices
        public override void DoAutoCouple(CoupleType option)
        {
            // Post the Autocouple message
            bool doAutoCouple = (option == CoupleType.Partial);
            // Only the Partial option posts the advisory message; no coupling is performed in this
            // method.
            if (m_MessageService != null)
            {
                if (doAutoCouple)
                {
                    m_MessageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.Autocoupling));
                }
            }
        }
        #endregion IControlUiServices

        #region Private Event Handlers
        protected override void OnContinuousModeChanged(object sender, EventArgs e)
        {
            base.OnContinuousModeChanged(sender, e);
            // While a meter result is being read, the base handler still runs, but the set-point
            // count is left unchanged.
            if (m_ReadingMeterResultFlag)
            {
                return;
            }
            if (m_SweepAverageState.Value && m_SweepAverageNumber.Value > 1)
            {
                int totalSweepPoints = NoiseFigureFunctions.GetNumberSweepPoints(base.DataDictionary);
                IBooleanParameter _this = sender as IBooleanParameter;
                // The extra set points equal the remaining averages times the points per sweep;
                // for example, 10 averages with the counter at 4 and 101 points gives 606.
                int extraSetpPoints = (m_SweepAverageNumber.Value - m_SweepAverageCounter.Value) * totalSweepPoints;
                // When the sender's value turns false, the remaining averages are added to the
                // set-point count so the current averaging can finish.
                if (!_this.Value)
                {
                    NumSetPoints.Value += extraSetpPoints;
                }
                else
                {
                    // Otherwise, the counter is wrapped into the current sweep and the count is
                    // reset to one sweep; for example, a counter of 250 with 101 points becomes
                    // 48.
                    _measSM.SetPointCounter = _measSM.SetPointCounter % totalSweepPoints;
                    NumSetPoints.Value = totalSweepPoints;
                }
            }
        }

        private void EventHandleFrequencyContextChanged(Object sender, EventArgs e)
        {
            // The advisory is posted before the restart, so the message is shown before a new run
            // begins.
            m_MessageService.PostAdvisoryMsg(NoiseFigureResources.ContextSwitchFreqChanged);
            NFAbortAndRestart(true);
        }

        private void EventHandleFreqModeChanged(Object sender, EventArgs e)
        {
            UpdateTablePositionMaxValue();
        }

        private void EventHandleTColdValueChanged(Object sender, EventArgs e)
        {
            // A restart follows only when the user cold-temperature mode is selected and
            // m_SNS.SNSTColdMode is false; in any other case a change of the value does not
            // restart the measurement.
            if ((int)m_TColdMode.Value == (int)NoiseFigureEnums.TColdMode.User
                && !m_SNS.SNSTColdMode)
            {
                NFAbortAndRestart(true);
            }
        }
        #endregion Private Event Handlers
    }
}
