/*
 * Converts ISDB-T measurement markers between their user-facing X values (carrier number,
 * frequency, time or distance) and the subcarrier or sample index used to read result traces, then
 * reads Y values and runs peak searches over those traces. Most conversions first call
 * UpdateParameters, which derives carrier count, carrier spacing, FFT size and sample step from
 * data-dictionary settings and caches them in fields that every method shares. The state, type, X
 * and X-index change overrides all end in updateSubCarrierArrayFromXArray, which keeps
 * m_markerXSubCarrierArray in step with each marker's absolute X and, under marker coupling, with
 * all other markers. Y reads and peak searches pick a slot of the MeasReadFetch result array by
 * trace type. Delta markers store their X as an offset from their 1-based reference marker, and
 * InitializeLocal must run before anything reads the subcarrier array.
 */
namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.MarkerDepInfos;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    /// <summary>
    /// Processes and handles all instructions for markers.
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerBase
    {
        public static readonly int MARKER_NUM = 12;

        /// <summary>
        /// Search modes for GetPeakIndex: AllMax and AllMin scan the whole trace, NextAll finds the
        /// largest value strictly below the marker's current value anywhere, and NextRight and
        /// NextLeft apply the same rule only to the right or left of the marker.
        /// </summary>
        public enum MarkerNextPeakSearchMode
        {
            AllMax,
            AllMin,
            NextAll,
            NextRight,
            NextLeft
        }

        /// <summary>
        /// Marker Subcarrier values.
        /// </summary>
        private IIntParameterArray m_markerXSubCarrierArray;
        /// <summary>
        /// Cached by UpdateParameters from the data dictionary; methods that convert positions call
        /// it first, but GetMarkerXRpgStep reads m_carrSpacing_Hz and m_xDeltaStep as the last call
        /// left them.
        /// </summary>
        private double m_centerFreq;
        private int m_segNum;
        private int m_segCarr;
        /// <summary>
        /// Carriers shown on the carrier traces: segments × carriers per segment + 1, so 13
        /// segments in mode 3 give 13 × 432 + 1 = 5617; m_numSubcarr / 2 (integer 2808 here) is the
        /// carrier that maps to the centre frequency.
        /// </summary>
        private int m_numSubcarr;
        /// <summary>
        /// Reciprocal of m_Tu; about 992.06 Hz when m_Tu is 1008e-6 s.
        /// </summary>
        private double m_carrSpacing_Hz;
        private double m_Tu;
        /// <summary>
        /// Time per CIR sample, m_Tu / m_FFTSize; AmpVsTime positions are (sample − FFTSize/2) ×
        /// this step, so the middle sample is time 0.
        /// </summary>
        private double m_xDeltaStep;
        private int m_FFTSize; 
        /// <summary>
        /// First trace position added to or subtracted from indexes in every conversion;
        /// UpdateParameters sets it to 0 in both radio-standard branches.
        /// </summary>
        private int m_traceStart;
        private int m_traceLength;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MarkerDataHandler"/> class.
        /// </summary>
        /// <param name="markerCount">
        /// The marker count.
        /// </param>
        /// <param name="dic">
        /// The dic.
        /// </param>
        public MarkerDataHandler(int markerCount, IDataDictionary dic) : base(markerCount, dic)
        {
        }  
        /// <summary>
        /// Base initialisation runs first, then the subcarrier index array is looked up by the name
        /// "MarkerXSubCarrier"; every read or write of m_markerXSubCarrierArray below depends on
        /// this lookup having happened.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            this.m_markerXSubCarrierArray = this._dataDictionary.SafeGet<IIntParameterArray>("MarkerXSubCarrier");
        }

        #region Public methods  

        /// <summary>
        /// Absolute markers report their absolute X, delta markers report the absolute X difference
        /// from their reference, and any other type reports NaN.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (this.GetMarkerType(index) == MarkerType.Absolute)
            {
                return this.GetMarkerAbsXPosition(index);
            }
            else if (this.GetMarkerType(index) == MarkerType.Difference)
            {
                // Marker references are stored 1-based, so one is subtracted to index the 0-based
                // arrays.
                int refIndex = this.GetMarkerReference(index) - 1;

                IEnumParameter traceType = this.MarkerTraceDataArray[index];
                IEnumParameter refTraceType = this.MarkerTraceDataArray[refIndex];

                MarkerTrace markerTrace = (MarkerTrace)traceType.Value;
                MarkerTrace refMarkerTrace = (MarkerTrace)refTraceType.Value;
                // A delta X is only meaningful when both markers use comparable X axes;
                // CheckXDiffMarkerValid returns false for mixes such as a carrier trace against
                // AmpVsTime, and NaN is returned then.
                if (this.CheckXDiffMarkerValid(markerTrace, refMarkerTrace))
                {
                    return this.GetMarkerAbsXPosition(index) - this.GetMarkerAbsXPosition(refIndex);
                }
                else
                {
                    return double.NaN;
                }
            }
            else
            {
                return double.NaN;
            }            
        }

        /// <summary>
        /// Reports the stored subcarrier or sample index for an active marker, kept current by
        /// updateSubCarrierArrayFromXArray; an off marker gives NaN.
        /// </summary>
        public override double GetMarkerXIndex(int index)
        {
            if(this.GetMarkerType(index) == MarkerType.Off)
            {
                return double.NaN;
            }
            else
            {
                return this.m_markerXSubCarrierArray[index].Value;
            }
        }

        /// <summary>
        /// Abs Sx position returns subCarr X value (normally Frequency) targetted by the marker.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            // Inverse of TraceIndexFromAbsX: turns a trace index into the X value shown for the
            // marker's trace, in carrier number, frequency, time or distance.
            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[markerIndex];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;

            // Refreshes centre frequency, spacing, FFT size and trace start, so the result follows
            // the current settings rather than values cached by an earlier call.
            this.UpdateParameters();
            double absX = 0;

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    // Carrier-indexed traces use the index directly, offset by the trace start.
                    absX = xIndex + this.m_traceStart;
                    break;
                case MarkerTrace.MERVsCarr:
                    absX = xIndex + this.m_traceStart;

                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                    {
                        // With 5617 carriers (half is 2808), index 2809 maps to centre frequency +
                        // 1 × carrier spacing, and index 2808 maps to the centre frequency itself.
                        absX = this.m_centerFreq + (absX - this.m_numSubcarr / 2) * this.m_carrSpacing_Hz;
                    }
                    break;
                case MarkerTrace.AmpVsTime:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                    {
                        // Index FFTSize/2 maps to 0; with FFTSize 8192, index 4196 gives 100 ×
                        // m_xDeltaStep seconds.
                        absX = (xIndex - this.m_FFTSize / 2) * this.m_xDeltaStep;
                    }
                    else
                    {
                        // Distance view: the same time value multiplied by 3e8, the speed of light
                        // in metres per second.
                        absX = (xIndex - this.m_FFTSize / 2) * this.m_xDeltaStep * 3e8;
                    }
                    break;
                // Traces not listed get X 0.
                default:
                    absX = 0;
                    break;
            }

            return absX;
        }

        /// <summary>
        /// Updates MarkerX arrays due to XScaleType change.
        /// </summary>
        /// <param name="index">
        /// Marker Index.
        /// </param>
        public void updateMERXArrayFromXcaleType(int index)
        {
            // remove event handler temporarily (to prevent recursive loop)
            this.MarkerXDataArray[index].DataTouched -= this.MarkerXDataTouchedOrChanged;

            // The branch tests the scale type now in force, so the stored X is read as being in
            // the other unit and rewritten in the new one.
            this.UpdateParameters();

            if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
            {
                // Frequency to carrier: with centre 500 MHz, spacing 992.06 Hz and 5617 carriers,
                // X = centre + 992.06 becomes 2808 − round(−1) = 2809.
                this.MarkerXDataArray[index].Value = this.m_numSubcarr / 2 - (int)Math.Round((this.m_centerFreq - this.MarkerXDataArray[index].Value) / this.m_carrSpacing_Hz);
            }
            else
            {
                // Carrier to frequency: carrier 2809 becomes centre − (2808 − 2809) × spacing =
                // centre + one spacing.
                this.MarkerXDataArray[index].Value = this.m_centerFreq - (this.m_numSubcarr / 2 - this.MarkerXDataArray[index].Value) * this.m_carrSpacing_Hz;
            }


            // turn on event handler again
            this.MarkerXDataArray[index].DataTouched += this.MarkerXDataTouchedOrChanged;
        }
        /// <summary>
        /// Updates MarkerX arrays due to XScaleType for Cir view change.
        /// </summary>
        /// <param name="index">
        /// Marker Index.
        /// </param>
        public void updateCirViewXArrayFromXcaleType(int index)
        {
            // remove event handler temporarily (to prevent recursive loop)
            this.MarkerXDataArray[index].DataTouched -= this.MarkerXDataTouchedOrChanged;

            // The CIR view just switched: to Time means the stored value is a distance and is
            // divided by 3e8; to distance means it is a time and is multiplied by 3e8.
            if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
            {
                this.MarkerXDataArray[index].Value = this.MarkerXDataArray[index].Value / 3e8;
            }
            else
            {
                this.MarkerXDataArray[index].Value = this.MarkerXDataArray[index].Value * 3e8;
            }
            
            // turn on event handler again
            this.MarkerXDataArray[index].DataTouched += this.MarkerXDataTouchedOrChanged;
        }
        /// <summary>
        /// Updates position values to certainVSA style for a marker when marker trace type changes.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <param name="subcarrUpdateFlag">
        /// The subcarr update flag.
        /// </param>
        public void updateXArrayFromMarkerTrace(int index, bool subcarrUpdateFlag)
        {
            // Rewrites the marker's X when its trace type changes, converting from the unit of the
            // previous trace (PreviousValue) into the unit of the new one; subcarrUpdateFlag also
            // copies the resulting index into m_markerXSubCarrierArray.
            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[index];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;

            this.UpdateParameters();

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:

                    // Leaving the CIR trace: X is a time or distance and must become a carrier
                    // index on the shorter carrier axis.
                    if ((MarkerTrace)this.MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime)
                    {
                        if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {
                            // Time back to CIR sample index: time 0 gives FFTSize/2.
                            int markerIndex = this.m_FFTSize / 2 + (int)Math.Round(this.MarkerXDataArray[index].Value / this.m_xDeltaStep);
                            // Scales sample index to carrier index, with index 0 kept at 0: index
                            // 512 gives 513 × 351 / 512 = 351 by integer division.
                            markerIndex = markerIndex == 0 ? 0 : (markerIndex + 1) * 351 / 512;// In XScaleType for CIR :time, compensate index result from oversampling x4 FFT result to x3 view to generate results indexing
                            this.MarkerXDataArray[index].Value = markerIndex + this.m_traceStart;
                        }
                        else
                        {
                            int markerIndex = this.m_FFTSize / 2 + (int)Math.Round(this.MarkerXDataArray[index].Value / this.m_xDeltaStep / 3e8);
                            markerIndex = markerIndex == 0 ? 0 : (markerIndex + 1) * 351 / 512;// In XScaleType for CIR :distance, compensate index result from oversampling x4 FFT result to x3 view to generate results indexing
                            this.MarkerXDataArray[index].Value = markerIndex + this.m_traceStart;
                        }

                        // The subcarrier index is set from the new carrier-number X, truncated to
                        // int.
                        if (subcarrUpdateFlag)
                        {
                            this.m_markerXSubCarrierArray[index].Value = (int)this.MarkerXDataArray[index].Value;
                        }
                    }
                    else if ((MarkerTrace)this.MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr)
                    {
                        // Only a frequency X needs converting; in Carrier scale the MER X is
                        // already a carrier number shared with the other carrier traces.
                        if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                        {
                            int markerIndex = this.m_numSubcarr / 2 - (int)Math.Round((this.m_centerFreq - this.MarkerXDataArray[index].Value) / this.m_carrSpacing_Hz);
                            this.MarkerXDataArray[index].Value = markerIndex + this.m_traceStart;
                        }

                        if (subcarrUpdateFlag)
                        {
                            this.m_markerXSubCarrierArray[index].Value = (int)this.MarkerXDataArray[index].Value;
                        }
                    }

                    break;

                // Entering the MER trace: X must end in the unit chosen by XScaleType, carrier or
                // frequency.
                case MarkerTrace.MERVsCarr:
                    if ((MarkerTrace)this.MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime)
                    {
                        int index_mer = 0;
                        if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {
                            // Same time-to-index and 351/512 scaling as the carrier case above.
                            index_mer = this.m_FFTSize / 2 + (int)Math.Round(this.MarkerXDataArray[index].Value / this.m_xDeltaStep);
                            index_mer = index_mer == 0 ? 0 : (index_mer + 1) * 351 / 512;// In XScaleType for CIR :time, compensate index result from oversampling x4 FFT result to x3 view to generate results indexing
                            this.MarkerXDataArray[index].Value = index_mer + this.m_traceStart;
                        }
                        else
                        {
                            index_mer = this.m_FFTSize / 2 + (int)Math.Round(this.MarkerXDataArray[index].Value / this.m_xDeltaStep / 3e8);
                            index_mer = index_mer == 0 ? 0 : (index_mer + 1) * 351 / 512;// In XScaleType for CIR :distance, compensate index result from oversampling x4 FFT result to x3 view to generate results indexing
                            this.MarkerXDataArray[index].Value = index_mer + this.m_traceStart;
                        }
                        // The subcarrier index is taken here, before any frequency conversion, so
                        // it stays a carrier number.
                        if (subcarrUpdateFlag)
                        {
                            this.m_markerXSubCarrierArray[index].Value = (int)this.MarkerXDataArray[index].Value;
                        }
                        // In frequency scale the carrier number just found is turned into centre +
                        // (index − half carrier count) × spacing.
                        if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                        {
                            this.MarkerXDataArray[index].Value = this.m_centerFreq + (index_mer - this.m_numSubcarr / 2) * this.m_carrSpacing_Hz;
                        }
                    }
                    else if ((MarkerTrace)this.MarkerTraceDataArray[index].PreviousValue != MarkerTrace.MERVsCarr)
                    {
                        // Offset from the trace start, truncated to int; a zero offset gives 0.
                        int markerIndex = (this.MarkerXDataArray[index].Value - this.m_traceStart == 0) ? 0 : (int)(this.MarkerXDataArray[index].Value - this.m_traceStart);

                        if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                        {
                            this.MarkerXDataArray[index].Value = this.m_centerFreq - (this.m_numSubcarr / 2 - markerIndex) * this.m_carrSpacing_Hz;
                        }
                    }

                    break;

                // Entering the CIR trace from any other trace: the carrier position is scaled up
                // to a CIR sample index and turned into a time.
                case MarkerTrace.AmpVsTime:
                    if ((MarkerTrace)this.MarkerTraceDataArray[index].PreviousValue != MarkerTrace.AmpVsTime)
                    {
                        int markerIndex;
                        IEnumParameter xScaleType_cir = this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView");
                        // From MER the X may be a frequency, so it is first brought back to a
                        // carrier number.
                        if ((MarkerTrace)this.MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr)
                        {
                            if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                            {
                                // Frequency back to carrier number, rounding to the nearest
                                // carrier.
                                markerIndex = this.m_numSubcarr / 2 - (int)Math.Round((this.m_centerFreq - this.MarkerXDataArray[index].Value) / this.m_carrSpacing_Hz);
                                markerIndex = markerIndex - this.m_traceStart == 0 ? 0 : (markerIndex - this.m_traceStart) * 512 / 351 - 1; // In XScaleType for MER : Freq, compensate index result of 351 trace to generate x4FFT result indexing
                            }
                            else
                            {
                                markerIndex = (this.MarkerXDataArray[index].Value - this.m_traceStart == 0) ? 0 : (int)(this.MarkerXDataArray[index].Value - this.m_traceStart) * 512 / 351 - 1; // Subract 1 to convert 1 - 512 carr/indexe value to 0 based value
                            }
                            
                            // The subcarrier index holds the CIR sample index, not the carrier
                            // number.
                            if (subcarrUpdateFlag)
                            {
                                this.m_markerXSubCarrierArray[index].Value = markerIndex;
                            }

                            // Sample index to time: (index − FFTSize/2) × m_xDeltaStep, so index
                            // 511 with FFTSize 1024 gives −1 × m_xDeltaStep.
                            this.MarkerXDataArray[index].Value = (markerIndex - this.m_FFTSize / 2) * this.m_xDeltaStep;
                        }
                        else
                        {
                            // Carrier number 351 becomes 351 × 512 / 351 − 1 = 511, the reverse of
                            // the 351/512 scaling used when leaving the CIR trace.
                            markerIndex = (this.MarkerXDataArray[index].Value - this.m_traceStart == 0) ? 0 : (int)(this.MarkerXDataArray[index].Value - this.m_traceStart) * 512 / 351 - 1; // Subract 1 to convert 1 - 512 carr/indexe value to 0 based value

                            if (subcarrUpdateFlag)
                            {
                                this.m_markerXSubCarrierArray[index].Value = markerIndex;
                            }

                            this.MarkerXDataArray[index].Value = (markerIndex - this.m_FFTSize / 2) * this.m_xDeltaStep;
                        }
                    }

                    break;
                // Traces not listed leave X and the subcarrier index unchanged.
                default:
                    return;
            }
        }
        /// <summary>
        /// For meas mode - init point at marker creation 
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        public void initializeXArrayFromMarkerTrace(int index)
        {
            // Places a marker that has just been turned on at the start of its trace: carrier
            // traces at the first carrier and the CIR trace at time 0.
            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[index];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;

            this.UpdateParameters();

            switch (trace)
            {              
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:

                    this.MarkerXDataArray[index].Value = this.m_traceStart;
                    this.m_markerXSubCarrierArray[index].Value = 0;
                    break;

                case MarkerTrace.MERVsCarr:

                    // In Carrier scale the start is the first carrier number; in frequency scale
                    // it is that carrier's frequency.
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                    {
                        this.MarkerXDataArray[index].Value = this.m_traceStart;
                    }
                    else
                    {
                        // For trace start 0 and 5617 carriers this is centre − 2808 × spacing, the
                        // lowest carrier frequency.
                        this.MarkerXDataArray[index].Value = this.m_centerFreq - (this.m_numSubcarr / 2 - this.m_traceStart) * this.m_carrSpacing_Hz;
                    }
                    this.m_markerXSubCarrierArray[index].Value = 0;
                    break;

                case MarkerTrace.AmpVsTime:

                    // Time 0 corresponds to the middle CIR sample, so the subcarrier index is
                    // FFTSize/2.
                    this.MarkerXDataArray[index].Value = 0;
                    this.m_markerXSubCarrierArray[index].Value = this.m_FFTSize / 2;
                    break;
            }
        }
        /// <summary>
        /// Turns an absolute X back into a trace index, reversing MarkerAbsXFromXIndex; the
        /// peak-search entry points use it to start from the marker's current position.
        /// </summary>
        private double TraceIndexFromAbsX(MarkerTrace trace, double absX)
        {
            this.UpdateParameters();
            double traceIndex = 0;

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    traceIndex = absX - this.m_traceStart;
                    break;
                case MarkerTrace.MERVsCarr:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                    {
                        // Frequency to carrier number: centre + 2 × spacing gives 2808 + 2 = 2810
                        // for 5617 carriers.
                        absX = this.m_numSubcarr / 2 + Math.Round((absX - this.m_centerFreq) / this.m_carrSpacing_Hz);
                    }
                    traceIndex = absX - this.m_traceStart;
                    break;
                case MarkerTrace.AmpVsTime:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                    {
                        // Time to sample index: time 0 gives FFTSize/2 and each m_xDeltaStep adds
                        // one sample.
                        traceIndex = this.m_FFTSize / 2 + Math.Round(absX / this.m_xDeltaStep);
                    }
                    else
                    {
                        // Distance view: dividing by 3e8 first turns distance into time.
                        traceIndex = this.m_FFTSize / 2 + Math.Round(absX / this.m_xDeltaStep / 3e8);
                    }
                    break;
                // Traces not listed map to index 0.
                default:
                    traceIndex = 0;
                    break;
            }

            return traceIndex;
        }
        /// <summary>
        /// Gets the change value in the X direction obtained when the knob is turned one click.
        /// </summary>
        /// <returns>
        /// Step value
        /// </returns>
        public double GetMarkerXStep()
        {
            // Knob step for the selected marker; SelectedMarker is 1-based.
            int markrNum = this.SelectedMarker.Value - 1;

            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[markrNum];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;
            double xStep = 0;
            int segNum = this._dataDictionary.SafeGet<IIntParameter>("Segment Num").Value;


            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                default:
                    // Carrier traces step 200 carriers when fewer than 13 segments are in use and
                    // 500 otherwise; traces not listed take the same step.
                    xStep = ((segNum < 13) ? 200 : 500);
                    break;

                case MarkerTrace.MERVsCarr:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                    {
                        xStep = ((segNum < 13) ? 200 : 500);
                    }
                    else
                    {
                        // In frequency scale the carrier step is scaled by the carrier spacing:
                        // 500 × 992.06 Hz is about 496 kHz.
                        xStep = ((segNum < 13) ? 200 : 500) * this.GetMarkerXRpgStep();
                    }
                    break;

                case MarkerTrace.AmpVsTime:
                    // The CIR trace steps 100 samples, in seconds or in distance depending on the
                    // CIR view.
                    xStep = 100 * this.GetMarkerXRpgStep();
                    break;
            }

            return xStep;
        }
        /// <summary>
        /// Gets the change value in the X direction obtained when the knob is turned one click.
        /// </summary>
        public double GetMarkerXRpgStep()
        {
            // Size of one X unit for the selected marker's trace: one carrier, one carrier spacing
            // in Hz, one CIR sample in seconds, or that sample times 3e8 in distance.
            int markrNum = this.SelectedMarker.Value - 1;

            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[markrNum];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;
            double xRpgStep = 0;


            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                default:
                    xRpgStep = 1;
                    break;

                case MarkerTrace.MERVsCarr:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                    {
                        xRpgStep = 1;
                    }
                    else
                    {
                        xRpgStep = this.m_carrSpacing_Hz;
                    }
                    break;

                // m_xDeltaStep comes from the last UpdateParameters call, since this method does
                // not refresh it.
                case MarkerTrace.AmpVsTime:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                    {
                        xRpgStep = this.m_xDeltaStep;
                    }
                    else
                    {
                        xRpgStep = this.m_xDeltaStep * 3e8;
                    }
                    break;
            }
            return xRpgStep;
        }
        /// <summary>
        /// Gets marker Y position
        /// </summary>
        /// <param name="index">
        /// The marker index.
        /// </param>
        /// <returns>
        /// The Y value in ListValue.
        /// </returns>
        public ListValue GetMarkerAbsYPosList(int index) {
            // Y comes from the MeasReadFetch slot matching the trace, read at the marker's stored
            // subcarrier index; the X position is not read here, so the index must already be
            // current.
            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[index];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;
            int subcarr = ((IParameter<int>)this.m_markerXSubCarrierArray[index]).Value;

            float[] yValue;
            ListValue markerlistValue;

            this.UpdateParameters();

            SAListParameterArray<float> resultNode = this._dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");

            SAListParameter<float> resultPolar = resultNode[2];
            // The MER trace reads slot 3 when YScaleType is MER and slot 21 otherwise, matching
            // GetResultTraceIndex.
            SAListParameter<float> resultMER = this._dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER) ? resultNode[3] : resultNode[21]; // result value depeded on YScaleType. if MER ; tag_MER selection else tag_EVM_dB selection
            SAListParameter<float> resultAmp = resultNode[4];
            SAListParameter<float> resultPhase = resultNode[5];
            SAListParameter<float> resultGD = resultNode[6];
            SAListParameter<float> resultCir = resultNode[7];

            switch (trace)
            {
                // Polar data is interleaved I, Q pairs, so carrier n sits at 2n and 2n + 1 and the
                // result has two values.
                case MarkerTrace.Polar:
                    // I, Q values are set at the same time
                    yValue = new float[2];
                    // Polar bounds use the carrier count rather than the list length; other traces
                    // are bounded by the list itself in CheckTraceLengthAndGetData.
                    if (subcarr >= 0 && subcarr < this.m_traceLength)
                    {
                        yValue[0] = resultPolar.Value[subcarr * 2];
                        yValue[1] = resultPolar.Value[subcarr * 2 + 1];
                    }
                    else
                    {
                        yValue[0] = float.NaN;
                        yValue[1] = float.NaN;
                    }
                    break;

                case MarkerTrace.MERVsCarr:
                    yValue = this.CheckTraceLengthAndGetData(resultMER.Value, subcarr);
                    break;

                case MarkerTrace.AmpVsCarr:
                    yValue = this.CheckTraceLengthAndGetData(resultAmp.Value, subcarr);
                    break;

                case MarkerTrace.PhaseVsCarr:
                    yValue = this.CheckTraceLengthAndGetData(resultPhase.Value, subcarr); 
                    break;

                case MarkerTrace.GDVsCarr:
                    yValue = this.CheckTraceLengthAndGetData(resultGD.Value, subcarr);       
                    break;

                case MarkerTrace.AmpVsTime:
                    yValue = this.CheckTraceLengthAndGetData(resultCir.Value, subcarr);
                    break;

                // Unknown traces give two NaNs, matching the Polar shape.
                default:
                    yValue = new float[2];
                    yValue[0] = float.NaN;
                    yValue[1] = float.NaN;
                    break;
            }

            markerlistValue = new ListValue(yValue);

            return markerlistValue;
            
        }
        /// <summary>
        /// Abs trace check and return.
        /// </summary>
        /// <param name="trace">
        /// trace values.
        /// </param>
        /// <param name="index">
        /// marker Index.
        /// </param>
        /// <returns>
        /// trace value
        /// </returns>
        private float[] CheckTraceLengthAndGetData(ListValue trace, int index)
        {
            // Returns a one-element array holding the trace value at index, or NaN when index is
            // negative or past the end.
            float[] yValue = new float[1];

            if (index < trace.Length && index >= 0)
            {
                yValue[0] = (float)trace[index];
            }
            else
            {
                yValue[0] = float.NaN;
            }

            return yValue;
        }
        /// <summary>
        /// Gets Marker delta Y position
        /// </summary>
        /// <param name="index">
        /// The marker index.
        /// </param>
        /// <returns>
        /// Delta Y value in ListValue
        /// </returns>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            // The delta Y is the element-wise difference from the reference marker's Y;
            // CheckYDiffMarkerValid pairs Polar only with Polar, so both lists have the same
            // length (two for Polar, one otherwise).
            int refIndex = this.GetMarkerReference(index) - 1;

            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[index];
            IEnumParameter refTraceTypeParam = this.MarkerTraceDataArray[refIndex];

            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;
            MarkerTrace refTrace = (MarkerTrace)refTraceTypeParam.Value;

            if (this.CheckYDiffMarkerValid(trace, refTrace))
            {
                ListValue yValue = this.GetMarkerAbsYPosList(index);
                ListValue refYValue = this.GetMarkerAbsYPosList(refIndex);

                // For Polar the result is (ΔI, ΔQ); for the others it holds a single difference.
                float[] deltaY = new float[yValue.Length];

                for (int i = 0; i < deltaY.Length; ++i)
                {
                    deltaY[i] = (float)yValue[i] - (float)refYValue[i];
                }

                return new ListValue(deltaY);
            }
            else
            {
                // Incompatible traces give two NaNs.
                float[] yValue = new float[2];
                yValue[0] = float.NaN;
                yValue[1] = float.NaN;

                return new ListValue(yValue);
            }
        }
        /// <summary>
        /// Gets marker Y position
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ListValue GetMarkerYList(int index)
        {
            // Absolute markers give their own Y, delta markers the difference from their
            // reference, and any other type two NaNs.
            if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Absolute))
            {
                return GetMarkerAbsYPosList(index);
            }
            else if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Difference))
            {
                return GetMarkerDeltaYPosList(index);
            }

            float[] yValue = new float[2];
            yValue[0] = System.Single.NaN;
            yValue[1] = System.Single.NaN;
            return new ListValue(yValue);
        }

        /// <summary>
        /// Gets the Marker Y for SCPI
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        /// <returns>
        /// Absolute/Relational Y value
        /// </returns>
        public override ListValue GetMarkerScpiYList(int index)
        {
            return this.GetMarkerYList(index);
        }
        
        /// <summary>
        /// Checks if X axis relational values are valid.
        /// </summary>
        /// <param name="traceType">
        /// The trace type.
        /// </param>
        /// <param name="refTraceType">
        /// The reference trace type.
        /// </param>
        /// <returns>
        /// Valid or not boolean value.
        /// </returns>
        private bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            // X differences are allowed between any two carrier-axis traces, or between two CIR
            // traces; any other pairing is invalid.
            bool valid = false;
            
            switch (traceType)
            {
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
                    {
                        valid = true;
                    }
                    break;

                case MarkerTrace.AmpVsTime:
                    if (refTraceType == MarkerTrace.AmpVsTime)
                    {
                        valid = true;
                    }
                    break;
            }

            return valid;            
        }
        /// <summary>
        /// Checks if Y axis relational values are valid.
        /// </summary>
        /// <param name="traceType">
        /// The trace type.
        /// </param>
        /// <param name="refTraceType">
        /// The reference trace type.
        /// </param>
        /// <returns>
        /// Valid or not boolean value.
        /// </returns>
        private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            // Y differences are allowed among MER, AmpVsCarr and AmpVsTime, while Polar,
            // PhaseVsCarr and GDVsCarr pair only with themselves.
            bool valid = false;

            switch (traceType)
            {
                case MarkerTrace.Polar:
                     if (refTraceType == MarkerTrace.Polar)
                     {
                         valid = true;
                     }
                     break;

                case MarkerTrace.MERVsCarr:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.AmpVsTime:
                    if (refTraceType == MarkerTrace.MERVsCarr || refTraceType == MarkerTrace.AmpVsCarr || refTraceType == MarkerTrace.AmpVsTime)
                    {
                        valid = true;
                    }
                    break;

                case MarkerTrace.PhaseVsCarr:
                    if (refTraceType == MarkerTrace.PhaseVsCarr)
                    {
                        valid = true;
                    }
                    break;

                case MarkerTrace.GDVsCarr:
                    if (refTraceType == MarkerTrace.GDVsCarr)
                    {
                        valid = true;
                    }
                    break;
            }

            return valid;
        }
        /// <summary>
        /// for peak search
        /// </summary>
        /// <param name="markNum">Marker Index</param>
        public void PeakSearchMax(int markNum)
        {
            // markNum is 1-based; an off marker is switched on before the search so the result has
            // a marker to move.
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }
            // AllMax ignores the start position, so 0 is passed.
            int markPos = 0;

            this.PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
        }
        /// <summary>
        /// for peak search NEXT
        /// </summary>
        /// <param name="markNum">Marker Index</param>
        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }
            // The search starts from the marker's current absolute X; NaN means no usable position
            // and nothing moves.
            double markerAbsXVal = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markerAbsXVal))
            {
                return;
            }

            MarkerTrace trace = (MarkerTrace) this.GetMarkerTrace(markNum - 1);

            // The X value is mapped to a trace index for the trace the marker is on.
            double traceIndex = this.TraceIndexFromAbsX(trace, markerAbsXVal);

            // NextAll looks across the whole trace for the highest value below the current one.
            this.PeakSearch(markNum, (int)Math.Round(traceIndex), MarkerNextPeakSearchMode.NextAll);
        }
        /// <summary>
        /// for peak search NEXT Right
        /// </summary>
        /// <param name="markNum">Marker Index</param>
        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }
            double markerAbsXVal = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markerAbsXVal))
            {
                return;
            }

            MarkerTrace trace = (MarkerTrace) this.GetMarkerTrace(markNum - 1);
            double traceIndex = this.TraceIndexFromAbsX(trace, markerAbsXVal);

            // NextRight only scans indexes above the current one.
            this.PeakSearch(markNum, (int)Math.Round(traceIndex), MarkerNextPeakSearchMode.NextRight);
        }
        /// <summary>
        /// for peak search NEXT Left
        /// </summary>
        /// <param name="markNum">Marker Index</param>
        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }
            double markerAbsXVal = this.GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(markerAbsXVal))
            {
                return;
            }

            MarkerTrace trace = (MarkerTrace) this.GetMarkerTrace(markNum - 1);
            double traceIndex = this.TraceIndexFromAbsX(trace, markerAbsXVal);

            // NextLeft only scans indexes below the current one.
            this.PeakSearch(markNum, (int)Math.Round(traceIndex), MarkerNextPeakSearchMode.NextLeft);
        }
        /// <summary>
        /// for peak search MIN
        /// </summary>
        /// <param name="markNum">Marker Index</param>
        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                this.MarkerStateDataArray[markNum - 1].Value = true;
            }
            int markPos = 0;

            // AllMin ignores the start position, so 0 is passed.
            this.PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMin);
        }

        /// <summary>
        /// for peak to peak search
        /// </summary>
        /// <param name="markNum">Marker Index</param>
        public void PeakSearchPkToPk(int markNum)
        {
            // The marker becomes a delta and its reference is moved to the same trace, so both
            // searches run on one data set.
            this.MarkerTypeDataArray[(markNum - 1)].Value = MarkerDepInfos.MarkerType.Difference;
            int refNum = this.GetMarkerReference(markNum - 1);
            this.MarkerTraceDataArray[(refNum - 1)].Value = (MarkerTrace) this.GetMarkerTrace(markNum - 1);
            // The reference is placed first, so its absolute X is current when the delta marker's
            // offset is computed from it.
            this.PeakSearchMax(refNum);
            this.PeakSearchMin(markNum);
        }
        /// <summary>
        /// Common implementation for Peak Search MAX, NEXT, NEXTRIGHT, NEXTLEFT and MIN
        /// </summary>
        /// <param name="markrNum">Marker Index</param>
        /// <param name="markPos">Marker Position</param>
        /// <param name="searchMode">Mode of search (like MAX, MIN)</param> 
        private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            /* Mode of search such as MAX, MIN :
             * MarkerNextPeakSearchMode.AllMax or AllMin
             * MarkerNextPeakSearchMode.NextAll
             * MarkerNextPeakSearchMode.NextRight
             * MarkerNextPeakSearchMode.NextLeft
            */
            SAListParameterArray<float> resultNode = this._dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");

            // Picks the MeasReadFetch slot for the marker's trace; markrNum is 1-based.
            int resultIndex = this.GetResultTraceIndex(markrNum - 1);
            ListValue dataList = resultNode[resultIndex].Value;

            this.UpdateParameters();

            // Polar slot: peaks are found on I² + Q², e.g. I = 3, Q = 4 gives 25, over at most the
            // carrier count or half the list length, whichever is smaller.
            if (resultIndex == 2)
            {
                int length = (this.m_traceLength > (dataList.Length / 2)) ? (dataList.Length / 2) : this.m_traceLength;
                float[] trace = new float [length];

                for (int i=0; i<trace.Length; i++)
                {
                    trace[i] = ((float) dataList[i * 2]) * ((float) dataList[i * 2]) 
                        + ((float) dataList[i * 2 + 1]) * ((float) dataList[i * 2 + 1]);
                }
                
                ListValue ylist = new ListValue(trace);

                // The start index is a carrier number, so it lines up with the squared-magnitude
                // list index.
                double newIndex = this.GetPeakIndex(markPos, searchMode, ylist);
                // A delta marker's x is its offset from its reference marker.
                double newX = this.MarkerAbsXFromXIndex(markrNum - 1, newIndex);
                // For a delta marker the reference's absolute X is subtracted.
                if (this.MarkerTypeDataArray[(markrNum-1)].Value.Equals(MarkerType.Difference))
                    newX -= this.MarkerAbsXArray[this.GetMarkerReference(markrNum - 1) - 1].Value;
                this.MarkerXDataArray[markrNum - 1].Value = newX;
            }
            else
            {
                // Other slots are searched directly on the result list.
                double newIndex = this.GetPeakIndex(markPos, searchMode, dataList);

                // move marker, position combined into "New Max Value", If it is Ref; position is difference with Ref position.
                if (!this.MarkerTypeDataArray[(markrNum-1)].Value.Equals(MarkerType.Difference))
                {
                    this.MarkerXDataArray[markrNum - 1].Value = this.MarkerAbsXFromXIndex(markrNum - 1, newIndex);
                }

                // The slot decides how a delta offset is built: carrier or frequency for MER,
                // carrier for the other carrier traces, time or distance for CIR.
                switch (resultIndex)
                {
                    case 3:
                    case 21:
                        if (this.MarkerTypeDataArray[(markrNum-1)].Value.Equals(MarkerType.Difference))
                        {
                            int refIndex = this.GetMarkerReference(markrNum - 1);

                            if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                            {
                                // Carrier scale: new carrier number (index + trace start) minus
                                // the reference's absolute X.
                                this.MarkerXDataArray[markrNum - 1].Value = newIndex + this.m_traceStart - this.MarkerAbsXArray[refIndex - 1].Value;
                            }
                            else
                            {
                                // Frequency scale: the new carrier's frequency minus the
                                // reference's absolute X.
                                double freqValue = this.m_centerFreq - (this.m_numSubcarr / 2 - (newIndex + this.m_traceStart)) * this.m_carrSpacing_Hz;
                                this.MarkerXDataArray[markrNum - 1].Value = freqValue - this.MarkerAbsXArray[refIndex - 1].Value;
                            }
                        }
                        else
                        {
                            // Absolute markers have X set from the new index at the top of this
                            // branch; it is then overwritten with the base's absolute-X value for
                            // the marker.
                            this.MarkerXDataArray[markrNum - 1].Value = this.MarkerAbsXArray[markrNum - 1].Value;
                        }
                        break;

                    case 4:
                    case 5:
                    case 6:
                        if (this.MarkerTypeDataArray[(markrNum-1)].Value.Equals(MarkerType.Difference))
                        {
                            int refIndex = this.GetMarkerReference(markrNum - 1);
                            this.MarkerXDataArray[markrNum - 1].Value = newIndex + this.m_traceStart - this.MarkerAbsXArray[refIndex - 1].Value;
                        }
                        else
                        {
                            this.MarkerXDataArray[markrNum - 1].Value = this.MarkerAbsXArray[markrNum - 1].Value;
                        }
                        break;

                    case 7:
                        if (this.MarkerTypeDataArray[(markrNum-1)].Value.Equals(MarkerType.Difference))
                        {
                            int refIndex = this.GetMarkerReference(markrNum - 1);
                            if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                            {
                                // Time of the new CIR sample, (index − FFTSize/2) × m_xDeltaStep;
                                // the distance branch multiplies by 3e8.
                                double distance = (newIndex - this.m_FFTSize / 2) * this.m_xDeltaStep;
                                this.MarkerXDataArray[markrNum - 1].Value = distance - this.MarkerAbsXArray[refIndex - 1].Value;
                            }
                            else
                            {
                                double distance = (newIndex - this.m_FFTSize / 2) * this.m_xDeltaStep * 3e8;
                                this.MarkerXDataArray[markrNum - 1].Value = distance - this.MarkerAbsXArray[refIndex - 1].Value;
                            }
                        }
                        else
                        {
                            this.MarkerXDataArray[markrNum - 1].Value = this.MarkerAbsXArray[markrNum - 1].Value;
                        }
                        break;
                }
            }
        }

            /// <summary>
        /// Gets display result trace index
        /// </summary>
        /// <param name="index">
        /// marker index
        /// </param>
            private int GetResultTraceIndex(int index)
        {
            // Slot numbers within MeasReadFetch: 2 Polar, 3 or 21 MER depending on YScaleType, 4
            // amplitude, 5 phase, 6 group delay, 7 CIR; an unknown trace gives 0.
            int resultIndex = 0;
            
            int markerTrace = this.GetMarkerTrace(index);

            if (markerTrace == (int)MarkerTrace.Polar)
            {
                resultIndex = 2;
            }
            else if (markerTrace == (int)MarkerTrace.MERVsCarr)
            {
                resultIndex = this._dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER) ? 3 : 21;
            }
            else if (markerTrace == (int)MarkerTrace.AmpVsCarr)
            {
                resultIndex = 4;
            }
            else if (markerTrace == (int)MarkerTrace.PhaseVsCarr)
            {
                resultIndex = 5;
            }
            else if (markerTrace == (int)MarkerTrace.GDVsCarr)
            {
                resultIndex = 6;
            }
            else if (markerTrace == (int)MarkerTrace.AmpVsTime)
            {
                resultIndex = 7;
            }

            return resultIndex;
        }

        /// <summary>
        /// Gets peak values. used for Max, Min, Next, NextRight, NextLeft.
        /// </summary>
        /// <param name="index">
        /// marker index.
        /// </param>
        /// <param name="mode">
        /// peak search mode
        /// </param>
        /// <param name="trace">
        /// trace value
        /// </param>
        /// <returns>
        /// index of peak
        /// </returns>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            // An empty or null trace gives index 0.
            if (trace == null || trace.Length == 0)
            {
                return 0;
            }
            
            // A start index at or past the end is returned as the list length, and a negative one
            // as 0, without searching.
            if (index >= trace.Length)
            {
                return trace.Length;
            }
            else if (index < 0)
            {
                return 0;
            }

            int indexMin = 0;
            int indexMax = 0;
            float peak = 0;

            float borderData = 0;
            bool isMin = false;

            switch (mode)
            {
                // AllMax sets the border to float.MaxValue, so the scan keeps the largest value
                // below that.
                case MarkerNextPeakSearchMode.AllMax:
                    indexMin = 0;
                    indexMax = trace.Length;
                    borderData = float.MaxValue;
                    break;
                // AllMin turns on the minimum branch below; the border is not used there.
                case MarkerNextPeakSearchMode.AllMin:
                    isMin = true;
                    indexMin = 0;
                    indexMax = trace.Length;
                    borderData = float.MaxValue;
                    break;
                case MarkerNextPeakSearchMode.NextAll:
                    indexMin = 0;
                    indexMax = trace.Length;
                    // NextAll uses the current value as a strict upper limit: for [1, 5, 3, 5]
                    // from index 1 the border is 5, so index 2 (value 3) is chosen.
                    borderData = (float)trace[index];
                    break;
                case MarkerNextPeakSearchMode.NextRight:
                    // NextRight starts one past the marker, so the marker's own point is never
                    // chosen.
                    indexMin = index + 1;
                    indexMax = trace.Length;
                    borderData = (float)trace[index];
                    break;
                case MarkerNextPeakSearchMode.NextLeft:
                    indexMin = 0;
                    // NextLeft stops before the marker's index.
                    indexMax = index;
                    borderData = (float)trace[index];
                    break;
            }


            // If no point passes the test, the marker index itself is returned and the marker
            // stays put.
            int newIndex = index;

            if (isMin)
            {
                // Finding min
                peak = float.MaxValue;

                // Strict less-than keeps the first of equal minima.
                for (int i = indexMin; i < indexMax; ++i)
                {
                    if ((float)trace[i] < peak)
                    {
                        newIndex = i;
                        peak = (float)trace[i];
                    }
                }

            }
            else
            {
                // Finding max
                peak = float.MinValue;

                for (int i = indexMin; i < indexMax; ++i)
                {
                    // Strict greater-than keeps the first of equal maxima; values equal to or
                    // above the border are skipped.
                    if ((float)trace[i] > peak && (float)trace[i] < borderData)
                    {
                        newIndex = i;
                        peak = (float)trace[i];
                    }
                }
            }

            return newIndex;
        }
        #endregion

        #region Enents
        /// <summary>
        /// Changes marker Value boolean when state parameter value changes.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="args">
        /// Args.
        /// </param>
        protected override void MarkerStateValueChanged(object sender, EventArgs args)
        {
            // A marker that was off gets its start position from initializeXArrayFromMarkerTrace
            // before the base handler runs.
            int index = this.MarkerStateDataArray.FindIndex(sender);
            if (!this.MarkerStateDataArray[index].PreviousValue)
            {
                this.initializeXArrayFromMarkerTrace(index);
            }

            base.MarkerStateValueChanged(sender, args);
        }
        /// <summary>
        /// Updates marker value when marker type value changes.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="args">
        /// Args.
        /// </param>
        protected override void MarkerTypeValueChanged(object sender, EventArgs args)
        {
            // The base handler runs first, then the reference marker's subcarrier index is
            // refreshed if that marker is on.
            base.MarkerTypeValueChanged(sender, args);

            int index = this.MarkerTypeDataArray.FindIndex(sender);
            // Reference number is 1-based, so one is subtracted.
            int refIndex = this.GetMarkerReference(index) - 1;

            if(this.MarkerStateDataArray[refIndex].Value)
            {
                this.updateSubCarrierArrayFromXArray(refIndex);
                this.GetMarkerAbsYPosList(refIndex);
            }
        }
        /// <summary>
        /// Changes marker array and subcarrier array values with XArray value.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="args">
        /// Args.
        /// </param>
        protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
        {
            // After the base handler, the subcarrier index follows the new X.
            base.MarkerXDataTouchedOrChanged(sender, args);

            int index = this.MarkerXDataArray.FindIndex(sender);
            this.updateSubCarrierArrayFromXArray(index);
        }
        /// <summary>
        /// Changes marker array and subcarrier array values with Xindex value.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="args">
        /// Args.
        /// </param>
        protected override void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args)
        {
            base.MarkerXIndexDataTouchedOrChanged(sender, args);

            // The sender is one of the X-index parameters, so its marker is found in the X-index array.
            int index = this.MarkerXIndexDataArray.FindIndex(sender);
            this.updateSubCarrierArrayFromXArray(index);
        }

        /// <summary>
        /// Changes marker value subcarrier value changes.
        /// </summary>
        /// <param name="sender">
        /// Sender object.
        /// </param>
        /// <param name="e">
        /// Args.
        /// </param>
        public void SubCarrierArrayRelated_ValueChanged(object sender, EventArgs e)
        {
            // Handles changes to settings that the subcarrier mapping depends on by recomputing
            // the selected marker's index; SelectedMarker is 1-based.
            int index = this.SelectedMarker.Value - 1;
            this.updateSubCarrierArrayFromXArray(index);
        }

        /// <summary>
        /// Updates the Marker Subcarrier index corresponding to X position per trace type.
        /// </summary>
        /// <param name="index">
        /// Marker Index
        /// </param>
        private void updateSubCarrierArrayFromXArray(int index)
        {
            // Turns the marker's absolute X into the index Y reads use: carrier number minus trace
            // start for carrier traces, or CIR sample index for AmpVsTime.
            int traceType = this.GetMarkerTrace(index);
            MarkerTrace trace = (MarkerTrace)traceType;
            double absX = this.MarkerAbsXArray[index].Value;
            if (absX == 0)
            {
                absX += 0;
            }
            
            // Refreshes centre frequency, spacing, FFT size and trace start before converting; the
            // coupled loop below reuses these values.
            this.UpdateParameters();
            
            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    // Carrier traces: absolute X truncated to int, minus the trace start.
                    this.m_markerXSubCarrierArray[index].Value = (int)absX - this.m_traceStart;
                    
                    break;

                case MarkerTrace.MERVsCarr:

                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                    {
                        // Frequency to carrier number: centre − 3 × spacing gives 2808 − 3 = 2805
                        // for 5617 carriers.
                        absX = (this.m_numSubcarr / 2) + (int)Math.Round((absX - this.m_centerFreq) / this.m_carrSpacing_Hz, 0);
                    }

                    this.m_markerXSubCarrierArray[index].Value = (int)absX - this.m_traceStart;
                    break;

                case MarkerTrace.AmpVsTime:
                   
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                    {
                        // Time to sample index: with FFTSize 8192, time 0 gives 4096 and +2 ×
                        // m_xDeltaStep gives 4098.
                        this.m_markerXSubCarrierArray[index].Value = this.m_FFTSize / 2 + (int)Math.Round(absX / this.m_xDeltaStep, 0);
                    }
                    else
                    {
                        // Distance view: dividing by 3e8 first turns distance into time.
                        this.m_markerXSubCarrierArray[index].Value = this.m_FFTSize / 2 + (int)Math.Round(absX / this.m_xDeltaStep / 3e8, 0);
                    }

                    break;
            }

            // When Marker Coupling is on, update all active markers
            if (this.MarkerCoupling != null && ((IParameter<bool>)this.MarkerCoupling).Value)
            {
                // Each other marker in the base's marker count gets the same per-trace conversion
                // from its own absolute X, whatever its state.
                for (int i = 0; i < this._numOfMarkers; i++)
                {
                    if (i != index)
                    {
                        traceType = this.GetMarkerTrace(i);
                        trace = (MarkerTrace)traceType;
                        absX = this.MarkerAbsXArray[i].Value;

                        switch (trace)
                        {
                            case MarkerTrace.Polar:
                            case MarkerTrace.AmpVsCarr:
                            case MarkerTrace.PhaseVsCarr:
                            case MarkerTrace.GDVsCarr:
                                this.m_markerXSubCarrierArray[i].Value = (int)absX - this.m_traceStart;
                                break;

                            case MarkerTrace.MERVsCarr:

                                if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                                {
                                    absX = (this.m_numSubcarr / 2) + (int)Math.Round((absX - this.m_centerFreq) / this.m_carrSpacing_Hz, 0);
                                }

                                this.m_markerXSubCarrierArray[i].Value = (int)absX - this.m_traceStart;
                                break;

                            case MarkerTrace.AmpVsTime:

                                if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                                {
                                    this.m_markerXSubCarrierArray[i].Value = this.m_FFTSize / 2 + (int)Math.Round(absX / this.m_xDeltaStep, 0);
                                }
                                else
                                {
                                    this.m_markerXSubCarrierArray[i].Value = this.m_FFTSize / 2 + (int)Math.Round(absX / this.m_xDeltaStep / 3e8, 0);
                                }
                                break;
                        }
                    }
                }
            }            
        }
        #endregion
        /// <summary>
        /// Gets marker trace default position value for marker creation in meas mode.
        /// </summary>
        /// <returns>Default position value</returns>
        protected override double MarkerDefaultPosition()
        {
            // Start X for the selected marker's trace: the first carrier number, that carrier's
            // frequency in frequency scale, or 0 for the CIR trace.
            int index = this.SelectedMarker.Value - 1;
            IEnumParameter traceTypeParam = this.MarkerTraceDataArray[index];
            MarkerTrace trace = (MarkerTrace)traceTypeParam.Value;
            
            this.UpdateParameters();

            double value;

            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    value = this.m_traceStart;
                    break;

                case MarkerTrace.MERVsCarr:
                    if (this._dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                    {
                        value = this.m_traceStart;
                    }
                    else
                    {
                        // Reads the centre frequency directly from the dictionary, the same
                        // parameter UpdateParameters has just cached in m_centerFreq.
                        value = ((IParameter<double>)this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency")).Value - (this.m_numSubcarr / 2 - this.m_traceStart) * this.m_carrSpacing_Hz;
                    }
                    break;

                case MarkerTrace.AmpVsTime:
                    value = 0;
                    break;

                default:
                    value = 0;
                    break;
            }
            
            return value;
        }

        /// <summary>
        /// Writes X while the ValueChanged subscription to MarkerXDataTouchedOrChanged is detached;
        /// the subscription is restored afterwards.
        /// </summary>
        public void SetXArrayValue(int index, double val)
        {
            // remove event handler temporarily (to prevent recursive loop)
            this.MarkerXDataArray[index].ValueChanged -= this.MarkerXDataTouchedOrChanged;
            this.MarkerXDataArray[index].Value = val;            
            
            // turn on event handler again
            this.MarkerXDataArray[index].ValueChanged += this.MarkerXDataTouchedOrChanged;
        }

        /// <summary>
        /// Returns the stored X, which is an offset from the reference for delta markers.
        /// </summary>
        public double GetMarkerXData(int index)
        {
            return this.MarkerXDataArray[index].Value;
        }

        /// <summary>
        /// Recomputes every cached geometry field from the data dictionary; most position
        /// conversions call it first so the cached fields follow the current settings.
        /// </summary>
        private void UpdateParameters()
        {
            this.m_centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            this.m_segNum = this._dataDictionary.SafeGet<IIntParameter>("Segment Num").Value;

            // Mode 1, 2 or 3 sets carriers per segment (108, 216, 432) and symbol time (252, 504,
            // 1008 µs); any other value is treated as mode 3.
            switch ((int)this._dataDictionary.SafeGet<IEnumParameter>("Mode").Value)
            {
                case 1:
                    this.m_segCarr = 108;
                    this.m_Tu = 252e-6;
                    break;
                case 2:
                    this.m_segCarr = 216;
                    this.m_Tu = 504e-6;
                    break;
                case 3:
                default:
                    this.m_segCarr = 432;
                    this.m_Tu = 1008e-6;
                    break;
            }
            
            // Symbol time scales by 6e6 / the numeric Radio BW value: a value of 6e6 keeps it and
            // 8e6 multiplies it by 0.75.
            this.m_Tu = this.m_Tu * 6e6 / (int)this._dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;

            
            this.m_numSubcarr = this.m_segNum * this.m_segCarr + 1;
            this.m_traceLength = this.m_numSubcarr;

            // Carrier spacing is 1 / m_Tu: about 992.06 Hz in mode 3 when Radio BW is 6e6.
            this.m_carrSpacing_Hz = 1 / this.m_Tu;

            // Outside ISDB-Tmm the FFT size comes straight from the FFT Size setting.
            if (!this._dataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
            {
                this.m_traceStart = 0;
                this.m_FFTSize = (int)this._dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            }
            else
            {
                this.m_traceStart = 0;
                // Under ISDB-Tmm the FFT size is only refreshed when IsResultsUpdated is true;
                // otherwise the value from the previous call stays.
                if (this._dataDictionary.SafeGet<IBooleanParameter>("IsResultsUpdated").Value == true)
                {
                    if (this._dataDictionary.SafeGet<SAListParameter<float>>("ChanelAmpResponse") != null
                        && ((ListValue)this._dataDictionary.SafeGet<SAListParameter<float>>("ChanelAmpResponse").Value).Length > 0)
                    {
                        // The FFT size is taken as the length of the ChanelAmpResponse list when
                        // that list exists and is not empty.
                        this.m_FFTSize = ((ListValue)this._dataDictionary.SafeGet<SAListParameter<float>>("ChanelAmpResponse").Value).Length;
                    }
                    else
                    {
                        this.m_FFTSize = (int)this._dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
                    }
                }
            }

            // CIR sample step: with m_Tu 1008e-6 s and FFT size 8192 it is about 123 ns per
            // sample.
            this.m_xDeltaStep = this.m_Tu / this.m_FFTSize;
        }
    }
}
