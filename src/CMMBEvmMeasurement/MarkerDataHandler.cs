/*
 * Maps each marker's position between three forms: an integer bin index into the fetched result
 * lists (the "MarkerXSubCarrier" array), the displayed x value, and a delta offset from a
 * reference marker. The displayed x can be a carrier offset, a frequency, a time, or a time scaled
 * by 3e8. Every conversion reads the "Mode" enum, where 4096 picks one carrier-index and spacing
 * pair and any other value picks the other, plus "Center Frequency" and the two x-scale enums.
 * When x values are edited, overrides of the base change handlers recompute the bin index from
 * MarkerAbsXArray, and Y readouts and peak searches index "MeasReadFetch" with that bin.
 * Scale-change and trace-change methods rewrite the stored x so that it stays in the domain the
 * current settings expect.
 */
using System;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.InstInterfaces;
using static Keysight.SA.MeasSiteAPI.Utilities;
using System.Windows.Forms;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    public class MarkerDataHandler : MarkerDataHandlerBase
    {
        public static readonly int MARKER_NUM = 12;
        /// <summary>
        /// Per-marker bin index into the "MeasReadFetch" lists. Y readouts read at this index, and
        /// the update methods keep it in step with the x arrays. It is null until InitializeLocal
        /// runs.
        /// </summary>
        private IIntParameterArray m_markerXSubCarrierArray;
        /// <summary>
        /// Width of one bin on the AmpVsTime trace. The displayed x is (bin - mode/2) * xDeltaStep,
        /// multiplied by a further 3e8 unless the CIR view scale is Time. Example with mode 4096:
        /// bin 2058 gives (2058 - 2048) * 100e-09 = 1e-06.
        /// </summary>
        private double xDeltaStep = 100e-09;

        /// <summary>
        /// Only passes through to the base. The bin-index array is looked up later, in
        /// InitializeLocal.
        /// </summary>
        public MarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }

        protected override void InitializeLocal()
        {
            // The base runs first. After that, every method that reads m_markerXSubCarrierArray
            // depends on the lookup below having succeeded.
            base.InitializeLocal();
            m_markerXSubCarrierArray = _dataDictionary.SafeGet<IIntParameterArray>("MarkerXSubCarrier");

        }

        /// <summary>
        /// Returns the SCPI x readout. Absolute markers give their absolute x. Delta markers give
        /// the absolute x minus their reference's absolute x, but only when CheckXDiffMarkerValid
        /// says both traces share an x domain; otherwise the result is NaN. Any other marker type
        /// also gives NaN. Example: marker at carrier offset 12, reference at 5, gives 7.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (this.GetMarkerType(index) == MarkerType.Absolute)
            {
                return GetMarkerAbsXPosition(index);
            }
            else if (this.GetMarkerType(index) == MarkerType.Delta)
            {
                // References are stored 1-based, so 1 is subtracted before indexing the per-marker
                // arrays.
                int refMarkIndex = this.GetMarkerReference(index) - 1;
                var Tracemarker = MarkerTraceDataArray[(int)index] as IEnumParameter;
                var TraceRefMarker = MarkerTraceDataArray[refMarkIndex] as IEnumParameter;
                var Markertrace = (MarkerTrace)Tracemarker.Value;
                var RefMarkertrace = (MarkerTrace)TraceRefMarker.Value;

                // Mixing a time trace with a carrier trace would subtract values in different
                // units, so that pair yields NaN instead.
                if (CheckXDiffMarkerValid(Markertrace, RefMarkertrace))
                {
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refMarkIndex);
                }
                else
                    return Double.NaN;
            }
            else
                return Double.NaN;
        }
        /// <summary>
        /// Returns the stored bin index for any marker type except Standard, which gets NaN. Delta
        /// markers also get their own absolute bin here, not a difference from the reference.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if (this.GetMarkerType(index) == MarkerType.Standard)
            {
                return double.NaN;
            }
            else
                return ((IIntParameter)m_markerXSubCarrierArray[index]).Value;
        }
        /// <summary>
        /// Converts a bin index into an absolute x for the marker's current trace. Carrier traces
        /// give the offset from the carrier index; with mode 4096, bin 1540 gives 2. MERVsCarr in
        /// Freq scale turns that offset into CF + offset * spacing. AmpVsTime centres on mode/2 and
        /// scales by xDeltaStep. Traces not listed in the switch return 0. TraceIndexFromAbsX
        /// performs the inverse mapping.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            var Tracemarker = MarkerTraceDataArray[(int)markerIndex] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            // The enum value is cast to int and then used as a number. It selects the constants
            // below, and mode/2 is the centre bin of the time trace.
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            int carFreqIndex = 0;
            double spacing = 0;
            // The same two constant pairs are repeated in several methods below. A change here
            // must be made everywhere they appear, or bins and x values will disagree.
            if (mode == 4096)
            {
                carFreqIndex = 1538;
                spacing = 2442.1326397919374;
            }
            else
            {
                carFreqIndex = 341;
                spacing = 2445.859872611465;
            }
         
            // x values are carrier freq index (int)
            // convert from index (into values such as 1538 (for polar)), spacing into x
            double x = 0;
            switch (Markertrace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    // Bin minus carrier index. With mode 4096, bin 1538 maps to 0 and bin 1530
                    // maps to -8.
                    x = xIndex - carFreqIndex;
                    break;
                case MarkerTrace.MERVsCarr:
                    x = xIndex - carFreqIndex;
                    if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                    {
                        // Example with mode 4096: offset 2 gives CF + 2 * 2442.1326397919374,
                        // which is CF + 4884.265...
                        x = CF + (x * spacing);
                    }
                    break;
                case MarkerTrace.AmpVsTime:
                    if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                    {
                        // mode/2 is integer division. With mode 4096 the centre bin is 2048, so
                        // bin 2048 gives x = 0.
                        x = ((xIndex - mode / 2) * xDeltaStep);
                        
                    }
                    else
                    {
                        x = ((xIndex - mode / 2) * xDeltaStep * 3e8);
                        
                    }
                    break;
            }

            return x;
        }
        /// <summary>
        /// Called when XScaleType changes. It rewrites one marker's stored x between a carrier
        /// offset and a frequency. The direction comes only from the new scale, not from the stored
        /// value, so it must run exactly once per actual change; a second call would convert the
        /// value twice. The DataTouched handler is detached around the write so that the write does
        /// not run MarkerXDataTouchedOrChanged.
        /// </summary>
        public void updateMERXArrayFromXcaleType(int index)
        {
            ((IDataObject)MarkerXDataArray[index]).DataTouched -= new EventHandler(MarkerXDataTouchedOrChanged);
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            double spacing;
            if (mode == 4096)
                spacing = 2442.1326397919374;
            else
                spacing = 2445.859872611465;


            // Switching to Carrier: the stored frequency is turned back into a rounded offset.
            // Example: CF + 4884.27 with mode 4096 gives round(4884.27 / 2442.13) = 2.
            if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Carrier))
            {
                ((IParameter<double>)MarkerXDataArray[index]).Value = (int)Math.Round((((IParameter<double>)MarkerXDataArray[index]).Value - CF) / spacing);
            }
            else
            {
                ((IParameter<double>)MarkerXDataArray[index]).Value = CF + ((IParameter<double>)MarkerXDataArray[index]).Value * spacing;
            }
            ((IDataObject)MarkerXDataArray[index]).DataTouched += new EventHandler(MarkerXDataTouchedOrChanged);
        }

        /// <summary>
        /// Called when the CIR view scale changes. Switching to Time divides the stored x by 3e8;
        /// switching away multiplies it by 3e8. The trace is not checked, and the once-per-change
        /// rule of the method above applies here too. DataTouched is detached in the same way
        /// around the write.
        /// </summary>
        public void updateCirViewXArrayFromXcaleType(int index)
        {
            ((IDataObject)MarkerXDataArray[index]).DataTouched -= new EventHandler(MarkerXDataTouchedOrChanged);
            
            if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
            {
                ((IParameter<double>)MarkerXDataArray[index]).Value = ((IParameter<double>)MarkerXDataArray[index]).Value / 3e8;

            }
            else
            {
                ((IParameter<double>)MarkerXDataArray[index]).Value = ((IParameter<double>)MarkerXDataArray[index]).Value * 3e8;
            }
            ((IDataObject)MarkerXDataArray[index]).DataTouched +=  new EventHandler(MarkerXDataTouchedOrChanged);
        }

        /// <summary>
        /// Called when a marker's trace changes. It converts the stored x from the previous trace's
        /// domain, read through PreviousValue, into the new trace's domain. When subcarrUpdateFlag
        /// is set, it also rewrites the bin index. If the old and new traces share a domain, the
        /// value is left as it is.
        /// </summary>
        public void updateXArrayFromMarkerTrace(int index, bool subcarrUpdateFlag)
        {
            var Tracemarker = MarkerTraceDataArray[(int)index] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            int carFreqIndex = 0;
            double spacing = 0;
            if (mode == 4096)
            {
                carFreqIndex = 1538;
                spacing = 2442.1326397919374;
            }
            else
            {
                carFreqIndex = 341;
                spacing = 2445.859872611465;
            }
            switch (Markertrace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    // Coming from the time trace: x is divided back into a whole-bin offset. That
                    // offset was measured from mode/2 and is now reused as an offset from the
                    // carrier index. Example in Time scale: 2e-06 / 100e-09 = 20, so x becomes 20,
                    // and with mode 4096 the bin becomes 1558.
                    if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue == MarkerTrace.AmpVsTime)
                    {
                        int xIndex = 0;
                        if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                        {
                            xIndex = (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / xDeltaStep);
                            ((IParameter<double>)MarkerXDataArray[index]).Value = xIndex;

                        }
                        else
                        {
                            xIndex = (int)Math.Round((((IParameter<double>)MarkerXDataArray[index]).Value / xDeltaStep) / 3e8);
                            ((IParameter<double>)MarkerXDataArray[index]).Value = xIndex;
                        }

                        if (subcarrUpdateFlag)
                        {
                            ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = xIndex + carFreqIndex;
                        }

                    }
                    else if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue == MarkerTrace.MERVsCarr )
                    {
                        if ( ((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                        {
                            ((IParameter<double>)MarkerXDataArray[index]).Value = (int)Math.Round((((IParameter<double>)MarkerXDataArray[index]).Value - CF) / spacing);
                        }
                        if (subcarrUpdateFlag)
                        {
                            ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (int)((IParameter<double>)MarkerXDataArray[index]).Value + carFreqIndex;
                        }

                    }
                    break;
                // Moving onto MERVsCarr. From the time trace, x first becomes a bin offset, then a
                // frequency if the scale is Freq. The bin index is written before the frequency
                // conversion, so it still uses the integer offset.
                case MarkerTrace.MERVsCarr:
                    if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue == MarkerTrace.AmpVsTime)
                    {
                        int xIndex = 0;
                        if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                        {
                            xIndex = (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / xDeltaStep);
                            
                        }
                        else
                        {
                            xIndex = (int)Math.Round((((IParameter<double>)MarkerXDataArray[index]).Value / xDeltaStep ) / 3e8);
                        }
                        ((IParameter<double>)MarkerXDataArray[index]).Value = xIndex;
                        if (subcarrUpdateFlag)
                        {
                            ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = xIndex + carFreqIndex;
                        }
                        if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                        {
                            ((IParameter<double>)MarkerXDataArray[index]).Value = CF + (((IParameter<double>)MarkerXDataArray[index]).Value * spacing);
                        }

                    }
                    else if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue != MarkerTrace.MERVsCarr)
                    {
                        if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                        {
                            ((IParameter<double>)MarkerXDataArray[index]).Value = CF + (((IParameter<double>)MarkerXDataArray[index]).Value * spacing);
                        }
                    }
                    break;

                // Moving onto AmpVsTime from a different trace. The carrier offset is taken as a
                // bin offset from mode/2, multiplied by xDeltaStep, and multiplied by 3e8 unless
                // the scale is Time. Example in Time scale: offset 3 gives x = 3e-07, and with
                // mode 4096 the bin is 2051.
                case MarkerTrace.AmpVsTime:
                    if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue != MarkerTrace.AmpVsTime)
                    {
                        int xIndex;
                        if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).PreviousValue == MarkerTrace.MERVsCarr && ((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                        {
                            xIndex = (int)Math.Round((((IParameter<double>)MarkerXDataArray[index]).Value - CF) / spacing);
                        }
                        else
                        {
                            // The cast truncates toward zero, so a stored 2.7 becomes 2, not 3.
                            xIndex = (int)((IParameter<double>)MarkerXDataArray[index]).Value;
                        }
                        ((IParameter<double>)MarkerXDataArray[index]).Value = (int)xIndex * xDeltaStep * (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time) ? 1 : 3e8);
                        if (subcarrUpdateFlag)
                        {
                            ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (int)xIndex + (mode / 2);
                        }
                    }
                    break;

                
            }
        }

        /// <summary>
        /// Resets a marker to the centre of its trace. x becomes CF for MERVsCarr in Freq scale and
        /// 0 otherwise. The bin becomes mode/2 for AmpVsTime and the carrier index otherwise; with
        /// mode 4096 these are 2048 and 1538. MarkerStateValueChanged calls this when a marker is
        /// switched on.
        /// </summary>
        public void initializeXArrayFromMarkerTrace(int index)
        {

            var Tracemarker = MarkerTraceDataArray[(int)index] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            int carFreqIndex = 0;
            if (mode == 4096)
            {
                carFreqIndex = 1538;
            }
            else
            {
                carFreqIndex = 341;
            }
          
            if ((MarkerTrace)((IDataObject)MarkerTraceDataArray[index]).Value == MarkerTrace.MERVsCarr && ((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
            {
                ((IParameter<double>)MarkerXDataArray[index]).Value = CF;
                
            }
            else
            {
                ((IParameter<double>)MarkerXDataArray[index]).Value = 0;
                
            }

            if (Markertrace.Equals(MarkerTrace.AmpVsTime))
            {   
                ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (mode / 2);
            }
            else
            {
                ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = carFreqIndex;
            }
        }

        /// <summary>
        /// The inverse of MarkerAbsXFromXIndex: turns an absolute x into a bin for the given trace.
        /// It is used to give the next-peak searches their starting bin. Carrier traces are not
        /// rounded here, so callers round the result. Traces not in the switch return 0.
        /// </summary>
        private double TraceIndexFromAbsX(MarkerTrace trace, double absX)
        {
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int carFreqIndex = 0;
            double spacing = 0;
            if (mode == 4096)
            {
                carFreqIndex = 1538;
                spacing = 2442.1326397919374;
            }
            else
            {
                carFreqIndex = 341;
                spacing = 2445.859872611465;
            }

            // x values are carrier freq index (int)
            // convert from index (into values such as 1538 (for polar)), spacing into x
            double x = 0;
            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    x = absX + carFreqIndex;
                    break;
                case MarkerTrace.MERVsCarr:
                    if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                    {
                        // Example with mode 4096: CF + 4884.27 rounds to offset 2, giving bin
                        // 1540.
                        absX = Math.Round((absX - CF) / spacing);
                    }
                    x = absX + carFreqIndex;
                    break;
                case MarkerTrace.AmpVsTime:
                    if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                    {
                        // Example in Time scale with mode 4096: 3e-07 / 100e-09 = 3, so the bin is
                        // 2051.
                        x = (mode / 2 + Math.Round(absX / xDeltaStep));
                    }
                    else
                    {
                        x = (mode / 2 + Math.Round((absX / xDeltaStep)/ 3e8));
                    }
                    break;
            }
            return x;
        }

        /// <summary>
        /// Knob step for the selected marker, where SelectedMarker is 1-based. For MERVsCarr it is
        /// 500 in Carrier scale and 500 bins' worth of frequency in Freq scale. AmpVsTime uses 100
        /// single-bin steps. Every other trace uses 500. Example in Time scale: 100 * 100e-09 =
        /// 1e-05.
        /// </summary>
        public double GetMarkerXStep()
        {
            int marIndex = SelectedMarker.Value - 1;//base 0
            var Tracemarker = MarkerTraceDataArray[(int)marIndex] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            double step;
            switch (Markertrace)
            {
                case MarkerTrace.MERVsCarr:
                    if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Carrier))
                    {
                        step = 500;
                    }
                    else
                    {
                        step = 500 * this.GetMarkerXRpgStep();
                    }
                    break;
                case MarkerTrace.AmpVsTime:
                    step = (100 * this.GetMarkerXRpgStep());
                    break;
                default:
                    step = 500;
                    break;
            }
            return step;
        }

        /// <summary>
        /// Width of one bin in the selected marker's current x unit: 1 for carrier offsets, spacing
        /// for MERVsCarr in Freq scale, and xDeltaStep or xDeltaStep * 3e8 for the time trace. Like
        /// GetMarkerXStep, it follows whichever marker is selected, not an index argument.
        /// </summary>
        public double GetMarkerXRpgStep()
        {
            int marIndex = SelectedMarker.Value - 1;//base 0
            var Tracemarker = MarkerTraceDataArray[(int)marIndex] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            double spacing;
            if (mode == 4096)
                spacing = 2442.1326397919374;
            else
                spacing = 2445.859872611465;
            double rpgstep;
            switch (Markertrace)
            {
                case MarkerTrace.MERVsCarr:
                    if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Carrier))
                    {
                        rpgstep = 1;
                    }
                    else
                    {
                        rpgstep = spacing;
                    }
                    break;
                case MarkerTrace.AmpVsTime:
                    if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                    {
                        rpgstep = xDeltaStep;
                    }
                    else
                    {
                        rpgstep = xDeltaStep * 3e8;
                    }
                    break;
                default:
                    rpgstep = 1;
                    break;
            }
            return rpgstep;
        }

        /// <summary>
        /// Reads the Y readout at the marker's stored bin from the "MeasReadFetch" lists. Polar
        /// returns two values, read as a pair from an interleaved list. Every other listed trace
        /// returns one value, through CheckTraceLengthAndGetData, which gives NaN outside the list.
        /// </summary>
        public ListValue GetMarkerAbsYPosList(int index)
        {
            var Tracemarker = MarkerTraceDataArray[(int)index] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            var SubcarrierIndex = ((IParameter<int>)m_markerXSubCarrierArray[index]).Value;
            // Half of this, 1538, splits the Polar lookup. Bins below 1538 read the pair at bin*2.
            // Bins from 1539 to 3076 read the pair at (bin-1)*2. Bin 1538 itself, and any bin out
            // of range, gives NaN. Example: bin 1541 reads indices 3080 and 3081.
            int meaFftpoint = 3076;
            
            var measReadFectOutput = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            var pre_eq_Const_I_Q_in_db = measReadFectOutput[(int)FetchType.ConstIQdB];  // Preqse IQ
            SAListParameter<float> rawMerData;
            // This choice matches GetResultTraceIndex, so a peak search and the readout use the
            // same list.
            if (((ScaleType)(_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value)).Equals(ScaleType.MER))
            {
                rawMerData = measReadFectOutput[(int)FetchType.MERVsCarr]; 
            }
            else
            {
                rawMerData = measReadFectOutput[(int)FetchType.DatDevIqDb];
            }
            var Traceamp = measReadFectOutput[(int)FetchType.AmpTrace]; // AMP
            var TracePhase = measReadFectOutput[(int)FetchType.PhaseTrace];
            var TraceDelay = measReadFectOutput[(int)FetchType.DelayTrace]; // DEL
            var synchTime = measReadFectOutput[(int)FetchType.AcqRmsEvmTime]; // time

            float[] YValue;
            switch (Markertrace)
            {
                case MarkerTrace.Polar:
                    YValue = new float[2];
                    if (SubcarrierIndex >= 0 && SubcarrierIndex < meaFftpoint / 2)
                    {
                        YValue[0] = pre_eq_Const_I_Q_in_db.Value[SubcarrierIndex * 2];
                        YValue[1] = pre_eq_Const_I_Q_in_db.Value[SubcarrierIndex * 2 + 1];
                    }
                    else if (SubcarrierIndex > meaFftpoint / 2 && SubcarrierIndex <= meaFftpoint)
                    {
                        YValue[0] = pre_eq_Const_I_Q_in_db.Value[(SubcarrierIndex - 1) * 2];
                        YValue[1] = pre_eq_Const_I_Q_in_db.Value[(SubcarrierIndex - 1) * 2 + 1];
                    }
                    else
                    {
                        YValue[0] = Single.NaN;
                        YValue[1] = Single.NaN;
                    }
                    break;
                case MarkerTrace.MERVsCarr:
                    YValue = CheckTraceLengthAndGetData(rawMerData.Value, SubcarrierIndex);
                    break;
                case MarkerTrace.AmpVsCarr:
                    YValue = CheckTraceLengthAndGetData(Traceamp.Value, SubcarrierIndex);
                    break;
                case MarkerTrace.PhaseVsCarr:
                    YValue = CheckTraceLengthAndGetData(TracePhase.Value, SubcarrierIndex);
                    break;
                case MarkerTrace.GDVsCarr:
                    YValue = CheckTraceLengthAndGetData(TraceDelay.Value, SubcarrierIndex);
                    break;
                case MarkerTrace.AmpVsTime:
                    YValue = CheckTraceLengthAndGetData(synchTime.Value, SubcarrierIndex);
                    break;
                default:
                    YValue = new float[2];
                    YValue[0] = Single.NaN;
                    YValue[1] = Single.NaN;
                    break;
            }

            return new ListValue(YValue);
        }

        /// <summary>
        /// Returns a one-element array holding the value at index, or NaN when the index is
        /// negative or not less than the list length.
        /// </summary>
        private float[] CheckTraceLengthAndGetData(ListValue trace, int index)
        {
            float[] YValue = new float[1];

            if (index < trace.Length && index >= 0)
            {
                YValue[0] = (float)trace[index];
            }
            else
            {
                YValue[0] = Single.NaN;
            }

            return YValue;
        }

        /// <summary>
        /// Delta Y readout: each element of this marker's value minus the reference marker's value.
        /// CheckYDiffMarkerValid pairs Polar only with Polar, so both lists always have the same
        /// length (2, or 1 for the other listed traces). An invalid pairing returns two NaNs.
        /// </summary>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            // The reference is 1-based, as in GetMarkerScpiX.
            int refMarkIndex = this.GetMarkerReference(index) - 1;
            var Tracemarker = MarkerTraceDataArray[(int)index] as IEnumParameter;
            var TraceRefMarker = MarkerTraceDataArray[refMarkIndex] as IEnumParameter;
            var Markertrace = (MarkerTrace)Tracemarker.Value;
            var RefMarkertrace = (MarkerTrace)TraceRefMarker.Value;
          
            if (CheckYDiffMarkerValid(Markertrace, RefMarkertrace))
            {
                var AbosoluteYvalue = GetMarkerAbsYPosList(index);
                var RefMarkeAbsolutrYvalue = GetMarkerAbsYPosList(refMarkIndex);

                var deltaYValue = new float[AbosoluteYvalue.Length];
                for (int i = 0; i < deltaYValue.Length; i++)
                {
                    deltaYValue[i] = (float)AbosoluteYvalue[i] - (float)RefMarkeAbsolutrYvalue[i];
                }
                return new ListValue(deltaYValue);
            }
            else
            {
                var deltaYValue = new float[2];
                deltaYValue[0] = float.NaN;
                deltaYValue[1] = float.NaN;
                return new ListValue(deltaYValue);
            }
        }

        /// <summary>
        /// Absolute markers return the absolute list and Delta markers the delta list. Any other
        /// type falls through to two NaNs.
        /// </summary>
        public ListValue GetMarkerYList(int index)
        {
            var markerType = this.GetMarkerType(index);
            if (markerType.Equals(MarkerType.Absolute))
            {
               return GetMarkerAbsYPosList(index);
            }
            else
            {
                markerType = this.GetMarkerType(index);
                if (markerType.Equals(MarkerType.Delta))
                {
                    return GetMarkerDeltaYPosList(index);
                }
            }
            var deltaYValue = new float[2];
            deltaYValue[0] = float.NaN;
            deltaYValue[1] = float.NaN;
            
            return new ListValue(deltaYValue);
        }

        /// <summary>
        /// The SCPI Y readout is the same list as the one computed for display.
        /// </summary>
        public override ListValue GetMarkerScpiYList(int index)
        {
            return this.GetMarkerYList(index);
        }

        /// <summary>
        /// Delta x is allowed only between traces on the same axis. AmpVsTime pairs only with
        /// itself, and the carrier traces pair with one another; MERVsCarr is included even when
        /// shown as frequency. Traces not in the switch always give false.
        /// </summary>
        bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            
            bool valid = false;

            //Time/Amp vs Time can only reference Time/Amp vs Time
            switch (traceType)
            {
                 case MarkerTrace.AmpVsTime:
                    if (refTraceType == MarkerTrace.AmpVsTime)
                        valid = true;
                    break;

                //Carrier based traces can only reference carrier based traces
                case MarkerTrace.Polar:
                case MarkerTrace.MERVsCarr:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    if (refTraceType == MarkerTrace.Polar ||
                        refTraceType == MarkerTrace.MERVsCarr ||
                        refTraceType == MarkerTrace.AmpVsCarr ||
                        refTraceType == MarkerTrace.PhaseVsCarr ||
                        refTraceType == MarkerTrace.GDVsCarr)
                        valid = true;
                    break;
            }


            return valid;

        }
        

         /// <summary>
         /// Delta Y is allowed only between traces whose values can be subtracted. Polar and
         /// PhaseVsCarr each pair only with themselves, GDVsCarr likewise, and MERVsCarr, AmpVsCarr
         /// and AmpVsTime all pair with one another.
         /// </summary>
         bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            bool valid = false;
            switch (traceType)
            {
                case MarkerTrace.Polar: // A constellation marker can only be referenced by another constellation marker  
                    if (refTraceType == MarkerTrace.Polar)
                        valid = true;
                    break;
                case MarkerTrace.MERVsCarr:
                case MarkerTrace.AmpVsCarr: //A Mer vs freq marker can be referenced by another Mer vs freq or Amp vs freq marker 
                case MarkerTrace.AmpVsTime:
                    if ((refTraceType == MarkerTrace.MERVsCarr) ||
                        (refTraceType == MarkerTrace.AmpVsCarr)||
                        (refTraceType == MarkerTrace.AmpVsTime))
                        valid = true;
                    break;
                case MarkerTrace.PhaseVsCarr:
                    if (refTraceType == MarkerTrace.PhaseVsCarr)
                        valid = true;
                    break;
                case MarkerTrace.GDVsCarr:
                    if (refTraceType == MarkerTrace.GDVsCarr)
                        valid = true;
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Search modes passed to GetPeakIndex. The two All modes scan the whole list; the Next
        /// modes look for the largest value strictly below the value at the marker's current bin.
        /// </summary>
        public enum MarkerNextPeakSearchMode
        {
            AllMax,
            AllMin,
            NextAll,
            NextRight,
            NextLeft,
        }

        /// <summary>
        /// markNum is 1-based. The marker is switched on if it was off. The start bin of 0 only
        /// matters for the return value when no value in the list qualifies.
        /// </summary>
        public void PeakSearchMax(int markNum)
        {
            if (!this.GetMarkerState(markNum - 1)){
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            int markerPos = 0;
            PeakSearch(markNum, markerPos, MarkerNextPeakSearchMode.AllMax);
        }

        /// <summary>
        /// Finds the next lower peak anywhere in the trace. If the marker's absolute x is NaN,
        /// nothing happens. Otherwise the x is turned into a rounded bin, and the search then takes
        /// the largest value strictly below the value at that bin.
        /// </summary>
        public void PeakSearchNext(int markNum)
        {
            if (!this.GetMarkerState(markNum - 1))
            {
                 ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            double absX = GetMarkerAbsXPosition(markNum - 1);
            if (Double.IsNaN(absX))
                return;
 
            MarkerTrace markerTrace = (MarkerTrace)this.GetMarkerTrace(markNum - 1);

            double markerPos = this.TraceIndexFromAbsX(markerTrace, absX);
            PeakSearch(markNum, (int)Math.Round(markerPos), MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// Same as PeakSearchNext, but searches only bins to the right of the current one.
        /// </summary>
        public void PeakSearchNextRight(int markNum)
        {
            if (!this.GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }

            double absX = GetMarkerAbsXPosition(markNum - 1);
            if (Double.IsNaN(absX))
                return;

            MarkerTrace markerTrace = (MarkerTrace)this.GetMarkerTrace(markNum - 1);

            double markerPos = this.TraceIndexFromAbsX(markerTrace, absX);
            PeakSearch(markNum, (int)Math.Round(markerPos), MarkerNextPeakSearchMode.NextRight);
        }

        /// <summary>
        /// Same as PeakSearchNext, but searches only bins to the left of the current one.
        /// </summary>
        public void PeakSearchNextLeft(int markNum)
        {
            if (!this.GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }

            double absX = GetMarkerAbsXPosition(markNum - 1);
            if (Double.IsNaN(absX))
                return;

            MarkerTrace markerTrace = (MarkerTrace)this.GetMarkerTrace(markNum - 1);

            double markerPos = this.TraceIndexFromAbsX(markerTrace, absX);
            PeakSearch(markNum, (int)Math.Round(markerPos), MarkerNextPeakSearchMode.NextLeft);
        }

        /// <summary>
        /// Moves the marker to the lowest value in its trace, switching it on first if needed.
        /// </summary>
        public void PeakSearchMin(int markNum)
        {
            if (!this.GetMarkerState(markNum - 1))
            {
                ((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
            }
            int markerPos = 0;
            PeakSearch(markNum, markerPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// Turns the marker into a Delta marker and puts its reference marker on the same trace.
        /// The reference moves to the maximum first, so its position is set before this marker, at
        /// the minimum, computes its delta offset against it.
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            ((IEnumParameter)MarkerTypeDataArray[markNum - 1]).Value = (object)MarkerType.Delta;
            int refMarkNum = this.GetMarkerReference(markNum - 1);
            ((IEnumParameter)MarkerTraceDataArray[refMarkNum - 1]).Value = (object)(MarkerTrace)this.GetMarkerTrace(markNum - 1);

            PeakSearchMax(refMarkNum);
            PeakSearchMin(markNum);
        }

        /// <summary>
        /// Moves a marker to a bin found in its trace's fetched list and writes the new x. Absolute
        /// markers get an absolute x. Delta markers get that x minus their reference's absolute x
        /// from MarkerAbsXArray.
        /// </summary>
        private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            var m_DataDictionary = _dataDictionary;
            var measReadFectOutput = m_DataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            var fetchNum = GetResultTraceIndex(markrNum - 1);
            var result = measReadFectOutput[fetchNum].Value;


            int traceLen = 3076;
            if (fetchNum == (int)FetchType.ConstIQdB)
            {
                int sz = ((traceLen > result.Length / 2) ? result.Length / 2 : traceLen);// constellation length is 2x trace length (IQ)

                float[] abs2yvalue = new float[sz];
                for (int i = 0; i < abs2yvalue.Length; i++)
                {
                    // Squared magnitude I*I + Q*Q per bin. Searching on this finds the point
                    // farthest from or nearest to the origin.
                    abs2yvalue[i] = (float)result[i * 2] * (float)result[i * 2] + (float)result[i * 2 + 1] * (float)result[i * 2 + 1];
                }

                var list = new ListValue(abs2yvalue); ;

                double peakIndex = GetPeakIndex(markPos, searchMode, list);
                // Bins at or above 1538 are shifted up by one. This matches GetMarkerAbsYPosList,
                // which reads pair (bin-1). Example: pair 1540 becomes bin 1541, which reads pair
                // 1540 back.
                if (peakIndex >= traceLen / 2)
                    peakIndex++;

                // A delta marker's x is its offset from its reference marker.
                double peakX = MarkerAbsXFromXIndex(markrNum - 1, peakIndex);
                if (((IEnumParameter)MarkerTypeDataArray[markrNum - 1]).Value.Equals((object)MarkerType.Delta))
                    peakX -= ((IParameter<double>)MarkerAbsXArray[this.GetMarkerReference(markrNum - 1) - 1]).Value;
                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = peakX;
                return;
            }

            // For the non-Polar traces, the list is searched directly. Only absolute markers get x
            // from the bin here. The switch below then fills in x for delta markers, or copies the
            // absolute x for absolute markers.
            double peakYIndex2 = GetPeakIndex(markPos, searchMode, result);
            if (!((IEnumParameter)MarkerTypeDataArray[markrNum - 1]).Value.Equals((object)MarkerType.Delta))
                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = MarkerAbsXFromXIndex(markrNum - 1, peakYIndex2);
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int carFreqIndex = 0;
            double spacing = 0;
            if (mode == 4096)
            {
                carFreqIndex = 1538;
                spacing = 2442.1326397919374;
            }
            else
            {
                carFreqIndex = 341;
                spacing = 2445.859872611465;
            }
            switch (fetchNum)
            {
                // Delta offset in the current x scale. Example in Carrier scale with mode 4096:
                // bin 1550 with the reference at 5 gives 1550 - 1538 - 5 = 7. Freq scale converts
                // the bin to a frequency first. Fetch numbers not listed here keep the x written
                // above.
                case 3:
                    {
                        if (((IEnumParameter)MarkerTypeDataArray[markrNum - 1]).Value.Equals((object)MarkerType.Delta))
                        {
                            int refMarkNum = this.GetMarkerReference(markrNum - 1);
                            if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Carrier))
                            {
                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = peakYIndex2 - carFreqIndex - ((IParameter<double>)MarkerAbsXArray[refMarkNum - 1]).Value;

                            }
                            else
                            {
                                double x = CF + ((peakYIndex2 - carFreqIndex) * spacing);
                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = x - ((IParameter<double>)MarkerAbsXArray[refMarkNum - 1]).Value;

                            }
                        }
                        else { ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value; }
                        break;
                    }
                // These fetch numbers are handled only as carrier offsets, with no frequency
                // conversion.
                case 4:
                case 5:
                case 6:
                    {
                        if (((IEnumParameter)MarkerTypeDataArray[markrNum - 1]).Value.Equals((object)MarkerType.Delta))
                        {
                            int refMarkNum = this.GetMarkerReference(markrNum - 1);
                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value= peakYIndex2 - carFreqIndex - ((IParameter<double>)MarkerAbsXArray[refMarkNum - 1]).Value;
                        }
                        else { ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value; }
                        break;
                    }
                // Time-trace delta. The bin is converted the same way as in MarkerAbsXFromXIndex
                // before the reference is subtracted.
                case 7:
                    {
                        if (((IEnumParameter)MarkerTypeDataArray[markrNum - 1]).Value.Equals((object)MarkerType.Delta))
                        {
                            int refMarkNum = this.GetMarkerReference(markrNum - 1);
                            if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                            {
                                double x = ((peakYIndex2 - mode / 2) * xDeltaStep);
                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = x - ((IParameter<double>)MarkerAbsXArray[refMarkNum - 1]).Value;

                            }
                            else
                            {
                                double x = ((peakYIndex2 - mode / 2) * xDeltaStep * 3e8);
                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = x - ((IParameter<double>)MarkerAbsXArray[refMarkNum - 1]).Value;
                            }
                        }
                        else { ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value; }
                    break;
                    }
            }

        }

        /// <summary>
        /// Maps the marker's trace to the index of its list in "MeasReadFetch". MERVsCarr follows
        /// YScaleType, as in GetMarkerAbsYPosList. A trace not listed maps to 0.
        /// </summary>
        int GetResultTraceIndex(int index)
        {
            int fetch = 0;
            var intTrace = this.GetMarkerTrace(index);
            switch (intTrace)
            {
                case (int)MarkerTrace.Polar:
                    fetch = (int)FetchType.ConstIQdB;
                    break;
                case (int)MarkerTrace.MERVsCarr:
                    if (((ScaleType)_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value).Equals(ScaleType.MER))
                    {
                        fetch = (int)FetchType.MERVsCarr;
                    }
                    else
                    {
                        fetch = (int)FetchType.DatDevIqDb;
                    }
                    break;
                case (int)MarkerTrace.AmpVsCarr:
                    fetch = (int)FetchType.AmpTrace;
                    break;
                case (int)MarkerTrace.PhaseVsCarr:
                    fetch = (int)FetchType.PhaseTrace;
                    break;
                case (int)MarkerTrace.GDVsCarr:
                    fetch = (int)FetchType.DelayTrace;
                    break;
                case (int)MarkerTrace.AmpVsTime:
                    fetch = (int)FetchType.AcqRmsEvmTime;
                    break;
            }
            return fetch;
        }
        /// <summary>
        /// Returns a bin from the list. A null or empty list gives 0, a negative index gives 0, and
        /// an index at or past the end gives trace.Length. Comparisons are strict, so on ties the
        /// first bin found is kept. If no value qualifies, index is returned unchanged. Example
        /// with [1,5,3,4] and index 1: NextAll gives 3 (value 4), NextLeft gives 0, and NextRight
        /// gives 3.
        /// </summary>
        int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            if (trace == null || trace.Length == 0)
                return 0;

            if (index >= trace.Length)
                return trace.Length;

            if (index < 0)
                return 0;


            var startIndex = 0;
            var stopIndex = 0;
            float peakValue = 0;
            float searchedValue = 0;
            bool findMin = false;
            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    startIndex = 0;
                    stopIndex = trace.Length;
                    // With Single.MaxValue as the upper bound, AllMax accepts any value below the
                    // largest float, so it finds the overall maximum.
                    searchedValue = Single.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.AllMin:
                    findMin = true;
                    startIndex = 0;
                    stopIndex = trace.Length;
                    searchedValue = Single.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.NextAll:
                    startIndex = 0;
                    stopIndex = trace.Length;
                    searchedValue = (float)trace[index];
                    break;
                case MarkerNextPeakSearchMode.NextRight:
                    // The search range starts after index and ends before it in NextLeft, so the
                    // current bin is never returned as its own next peak.
                    startIndex = index + 1;
                    stopIndex = trace.Length;
                    searchedValue = (float)trace[index];
                    break;
                case MarkerNextPeakSearchMode.NextLeft:
                    startIndex = 0;
                    stopIndex = index;
                    searchedValue = (float)trace[index];
                    break;
            }

            var peakIndex = index;

            if (findMin) //find min peak
            {
                // The minimum search ignores searchedValue and only tracks the lowest value from
                // startIndex to stopIndex.
                peakValue = Single.MaxValue;
                for (int i = startIndex; i < stopIndex; i++)
                {
                    if ((float)trace[i] < peakValue)
                    {
                        peakIndex = i;
                        peakValue = (float)trace[i];
                    }
                }
            }
            else   //find max peak
            {
                peakValue = Single.MinValue;
                for (int i = startIndex; i < stopIndex; i++)
                {
                    // The upper bound is what makes the Next modes step down from the current peak
                    // rather than find it again.
                    if ((float)trace[i] > peakValue && (float)trace[i] < searchedValue)
                    {
                        peakIndex = i;
                        peakValue = (float)trace[i];
                    }
                }
            }

            return peakIndex;
        }


        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            // When the previous state was off, the marker's x and bin are reset to the trace
            // centre before the base handler runs.
            int markernum = MarkerStateDataArray.FindIndex(sender);
            if (((IParameter<bool>)MarkerStateDataArray[markernum]).PreviousValue == false)
            {
                this.initializeXArrayFromMarkerTrace(markernum);
                
            }

            base.MarkerStateValueChanged(sender, args);
        }

        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            // After the base handler, the bin of the marker's reference marker is recomputed, but
            // only while that reference marker is on.
            base.MarkerTypeValueChanged(sender, args);
            int index = MarkerTypeDataArray.FindIndex(sender);
            int refindex = this.GetMarkerReference(index)- 1; // this marker index or the referenced index based on what is changed

            // Not calling GetMarkerAbsXPosition  is set XArray for Delta marker as the reference marker is not updated yet.
            // if we set the xEvclue to subcarrier index when the user is setting subcorr then we might loose resolution if XArray is in carrierIndx domain
            // we do not have to perform conditional updates because the user will always set the delta marker again after  we change
            //  the reference index 
            if (((IParameter<bool>)MarkerStateDataArray[refindex]).Value) // update positons and readouts only if the marker and reference markers are on.
            {
                updateSubCarrierArrayFromXArray(refindex); 
                GetMarkerAbsYPosList(refindex);
            }
        }

        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            // The base handler runs first. The bin is then rebuilt from MarkerAbsXArray rather
            // than from the raw x, so delta markers get an absolute bin.
            base.MarkerXDataTouchedOrChanged(sender, args);
            int index = MarkerXDataArray.FindIndex(sender);
            updateSubCarrierArrayFromXArray(index);
        }
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            // Same as MarkerXDataTouchedOrChanged, but for edits made through the x-index array.
            base.MarkerXIndexDataTouchedOrChanged(sender, args);
            int index = MarkerXIndexDataArray.FindIndex(sender);
            updateSubCarrierArrayFromXArray(index);
        }


        /// <summary>
        /// Public handler that refreshes the bin of the currently selected marker, which is
        /// 1-based.
        /// </summary>
        public void SubCarrierArrayRelated_ValueChanged(object sender, EventArgs e)
        {
            int index = ((IParameter<int>)SelectedMarker).Value - 1;
            updateSubCarrierArrayFromXArray(index);
        }

        // Do not use base class function because it does not return absolute bin index (XIndex)
        // It is all set to return this index to the scpi time
        // this is used when we have to set subcarrier to a new value
        void updateSubCarrierArrayFromXArray(int index)
        {

            // Rebuilds the bin index from the marker's absolute x for its trace. Carrier traces
            // truncate rather than round; with mode 4096, an offset of 2.9 gives bin 1540.
            // MERVsCarr in Freq scale is first rounded to an offset, and the time trace rounds to
            // bins around mode/2.
            int traceInt = this.GetMarkerTrace(index);
            var tracetype = (MarkerTrace)traceInt;
            int mode = (int)_dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            var CF = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int carFreqIndex = 0;
            double spacing = 0;
            if (mode == 4096)
            {
                carFreqIndex = 1538;
                spacing = 2442.1326397919374;
            }
            else
            {
                carFreqIndex = 341;
                spacing = 2445.859872611465;
            }

            double xval = ((IParameter<double>)MarkerAbsXArray[index]).Value;// Absolutex value
            switch (tracetype)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (int)xval + carFreqIndex;

                    break;
                case MarkerTrace.MERVsCarr:
                    if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                    {
                        xval =  (int)System.Math.Round((xval - CF) / spacing, 0);
                    }
                    ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (int)xval + carFreqIndex;

                    break;
                case MarkerTrace.AmpVsTime:
                    if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                    {
                        ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (mode / 2) + (int)System.Math.Round((xval / xDeltaStep), 0);
                    }
                    else
                    {
                        ((IParameter<int>)m_markerXSubCarrierArray[index]).Value = (mode / 2) + (int)System.Math.Round((xval / xDeltaStep) / 3e8, 0);
                    }
                    break;
            }

            // If the marker coupling is on then set all the markers to the same sub-carrier index
            if (MarkerCoupling != null && ((IParameter<bool>)MarkerCoupling).Value)
            {
                for (int i = 0; i < _numOfMarkers; i++)
                {
                    // The current marker was already updated above. Run the following for other markers ONLY.
                    if (i != index)
                    {
                        traceInt = this.GetMarkerTrace(i);
                        tracetype = (MarkerTrace)traceInt;
                        xval = ((IParameter<double>)MarkerAbsXArray[i]).Value;
                        switch (tracetype)
                        {
                            case MarkerTrace.Polar:
                            case MarkerTrace.AmpVsCarr:
                            case MarkerTrace.PhaseVsCarr:
                            case MarkerTrace.GDVsCarr:
                                ((IParameter<int>)m_markerXSubCarrierArray[i]).Value = (int)xval + carFreqIndex;

                                break;
                            case MarkerTrace.MERVsCarr:
                                if (((XScaleType)_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value).Equals(XScaleType.Freq))
                                {
                                    xval = (int)System.Math.Round((xval - CF) / spacing, 0);

                                }
                                ((IParameter<int>)m_markerXSubCarrierArray[i]).Value = (int)xval + carFreqIndex;

                                break;
                            case MarkerTrace.AmpVsTime:
                                if (((XScaleTypeForCIR)_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value).Equals(XScaleTypeForCIR.Time))
                                {
                                    ((IParameter<int>)m_markerXSubCarrierArray[i]).Value = (mode / 2) + (int)System.Math.Round((xval / xDeltaStep), 0);
                                }
                                else
                                {
                                    ((IParameter<int>)m_markerXSubCarrierArray[i]).Value = (mode/ 2) + (int)System.Math.Round((xval / xDeltaStep) / 3e8, 0);
                                }
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes a marker's x with the ValueChanged handler detached, so this write does not run
        /// MarkerXDataTouchedOrChanged for the marker.
        /// </summary>
        public void SetXArrayValue(int index, double val)
        {
            ((IDataObject)MarkerXDataArray[index]).ValueChanged -= new EventHandler(MarkerXDataTouchedOrChanged);
            ((IParameter<double>)MarkerXDataArray[index]).Value = val;
            ((IDataObject)MarkerXDataArray[index]).ValueChanged += new EventHandler(MarkerXDataTouchedOrChanged);
        }

        /// <summary>
        /// Returns the raw stored x, which is the offset from the reference for delta markers.
        /// </summary>
        public double GetMarkerXData(int index)
        {
            return ((IParameter<double>)MarkerXDataArray[index]).Value;
        }
    }
}
