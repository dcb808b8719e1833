/*
 * Keeps each marker's x position for a digital-video EVM measurement in step with an integer index
 * into the fetched result lists, and reads marker y values and peak positions from those lists. A
 * marker's trace choice sets both the x units (carrier index, frequency, time, or the scaled CIR
 * unit) and which MeasReadFetch entry holds its data. Every conversion reads FFT Size, Center
 * Frequency and Radio BW from the shared data dictionary when it runs, so it follows setting
 * changes. Event overrides recompute the index after x, x-index or type changes. The update
 * methods convert stored x when trace or scale changes, detaching the x handler while they write.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using BriroDor.InternalSource;
using Keysight.NativeMemory.Arrays;
using BriroDor.InstConfInterfaces;  
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Marker handler that adds trace-specific x conversion, y readout and peak search on top of
    /// MarkerDataHandlerBase. Marker numbers passed to the public peak-search methods are 1-based;
    /// array indexes are 0-based.
    /// </summary>
    public class MarkerDataHandler : MarkerDataHandlerBase
    {

        /// <summary>
        /// Per-marker integer index into the selected result list, fetched from the dictionary
        /// under "MarkerXSubCarrier". GetMarkerAbsYPosList reads y at this index, so it must be
        /// refreshed whenever a marker's x, trace or scale changes.
        /// </summary>
        private IIntParameterArray m_markerXSubCarrierArray;
        
        public static readonly int MARKER_NUM = 12;
        /// <summary>
        /// Peak-search modes: whole-trace maximum or minimum, or the next lower peak over the whole
        /// trace, to the right of the marker, or to the left of it.
        /// </summary>
        private enum MarkerNextPeakSearchMode
        {
            AllMax, AllMin, NextAll, NextRight, NextLeft
        }
        public MarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }
        /// <summary>
        /// Runs the base initialization first, then binds the subcarrier index array from the data
        /// dictionary so later conversions can write to it.
        /// </summary>
        protected override void InitializeLocal()
        {
            base.InitializeLocal();

            m_markerXSubCarrierArray = _dataDictionary.SafeGet <IIntParameterArray>("MarkerXSubCarrier");
        }
        /// <summary>
        /// Returns the x value reported over SCPI: the absolute x for an absolute marker, the x
        /// difference to its reference for a relative marker, and NaN for any other marker type.
        /// </summary>
        public override double GetMarkerScpiX(int index)
        {
            if (GetMarkerType(index) == MarkerType.Absolute)
            {
                return GetMarkerAbsXPosition(index);
            }
            else if (GetMarkerType(index) == MarkerType.Relative)
            {
                // Reference numbers are 1-based, so 1 is subtracted to get the array slot of the
                // reference marker.
                int refIndex = GetMarkerReference(index) - 1;

                IEnumParameter typeParam = (IEnumParameter)MarkerTraceDataArray[index];
                IEnumParameter refTypeParam = (IEnumParameter)MarkerTraceDataArray[refIndex];

                MarkerTrace type = (MarkerTrace)typeParam.Value;
                MarkerTrace refType = (MarkerTrace)refTypeParam.Value;

                // An x difference is only returned when both traces share compatible x units (see
                // CheckXDiffMarkerValid); otherwise the result is NaN instead of a difference of
                // unlike quantities.
                if (CheckXDiffMarkerValid(type, refType))
                {
                    return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);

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
        /**
         * Subcarrier is a little different but we will do it the same 
         * as the x-value for now.
         */
        public override double GetMarkerXIndex(int index)
        {
            // Markers of type Noun have no index; every other type reports the stored integer
            // index, cast to double.
            if (GetMarkerType(index) == MarkerType.Noun)
            {
                return double.NaN;
            }
            return m_markerXSubCarrierArray[index].Value;
        }
        /// <summary>
        /// Converts a result-list index into an x value in the units of the marker's current trace.
        /// It is the inverse of TraceIndexFromAbsX, and PeakSearch uses it to turn a found peak
        /// index into a marker x.
        /// </summary>
        protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {

            IEnumParameter MarkerTraceParam = MarkerTraceDataArray[markerIndex];
            MarkerTrace Marker = (MarkerTrace)MarkerTraceParam.Value;

            double XPos = 0;

            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            // Example: fftSize 2048 and Radio BW 8000000 give 1 × 8000000 / 1792 ≈ 4464.29 Hz per
            // subcarrier; halving fftSize doubles the spacing.
            double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers

            // At Radio BW 8000000 this is 0.875 / 8000000 = 1.09375e-7 per index step on the
            // AmpVsTime trace.
            double symbolLength = 0.875 / radioBW;

            int subcarrierNumber;
            // Spectrum point count is a fixed span divided by the spacing: 10 MHz above 6 MHz
            // radio bandwidth, 7.5 MHz otherwise. With fftSize 2048 and 8 MHz this is 10000000 /
            // 4464.29, roughly 2240 after truncation.
            if (radioBW > 6000000)
                subcarrierNumber = (int)(10000000 / subcarDeltaFreq);
            else
                subcarrierNumber = (int)(7500000 / subcarDeltaFreq);

            // Carrier-indexed traces and MERVsTime use the index itself as x; only MERVsCarr in
            // frequency scale, Spectrum and AmpVsTime convert it. Unknown traces give 0.
            switch (Marker)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    {
                        XPos = xIndex;
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {
                        // In carrier scale the index is the x. In frequency scale the middle
                        // carrier sits at centFreq: with fftSize 2048, (2048*213/256 + 1)/2 =
                        // 1705/2 = 852 in integer math, so index 852 maps to centFreq and index
                        // 862 to centFreq + 10 × 4464.29 Hz.
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            XPos = xIndex;
                        }
                        else
                        {
                            double subcarDeltaFreq1 = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                            XPos = centFreq - ((fftSize * 213 / 256 + 1) / 2 - xIndex) * subcarDeltaFreq1;
                        }
                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        // The middle point subcarrierNumber/2 maps to centFreq. With 2240 points,
                        // index 1120 gives centFreq and index 1220 gives centFreq + 100 × 4464.29
                        // Hz.
                        XPos = centFreq - (subcarrierNumber / 2 - xIndex) * subcarDeltaFreq;
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        // Index fftSize/2 is time zero; each step is one symbolLength. In the
                        // other CIR scale the same offset is multiplied by 300000000. Example:
                        // fftSize 2048, index 1034 gives 10 × 1.09375e-7 s in time scale.
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {

                            XPos = (xIndex - fftSize / 2) * symbolLength;
                        }
                        else
                        {

                            XPos = (xIndex - fftSize / 2) * symbolLength * 300000000;
                        }
                        break;
                    }
                case MarkerTrace.MERVsTime:
                    {
                        XPos = xIndex;
                        break;
                    }
                default:
                    XPos = 0;
                    break;
            }
            return XPos;
        }

       

        /// <summary>
        /// Rewrites a marker's MERVsCarr x after XScaleType has already changed. The new scale is
        /// read, and the stored value is assumed to be in the other scale, so the conversion runs
        /// from old units into new.
        /// </summary>
        public void updateMERXArrayFromXcaleType(int index)
        {
            // Detaches this class's x handler so the rewrite does not call
            // updateSubCarrierArrayFromXArray on a half-converted value. The handler is reattached
            // after the block; `-=` with a fresh delegate still matches because delegate equality
            // compares target and method.
            MarkerXDataArray[index].DataTouched -= new EventHandler(MarkerXDataTouchedOrChanged);


            {
                int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
               double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
                double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                // Carrier scale now: the stored frequency becomes an index, e.g. centFreq +
                // 44642.9 Hz at 4464.29 Hz spacing gives 852 - round(-10) = 862. Frequency scale
                // now: index 862 becomes centFreq - (852 - 862) × 4464.29.
                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                {
                    ((IParameter<double>)MarkerXDataArray[index]).Value = (fftSize * 213 / 256 + 1) / 2 - Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / subcarDeltaFreq);
                }
                else
                {
                    ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - ((fftSize * 213 / 256 + 1) / 2 - ((IParameter<double>)MarkerXDataArray[index]).Value) * subcarDeltaFreq;

                }
            }
            // The handler is reattached only after the value is converted, so later user edits
            // again update the subcarrier index.
            MarkerXDataArray[index].DataTouched += new EventHandler(MarkerXDataTouchedOrChanged);



        }

         /// <summary>
         /// Converts the AmpVsTime x after XScaleTypeForCirView has changed. Switching to Time
         /// divides the stored value by 300000000; switching away multiplies by it. The x handler
         /// is detached around the write, as in updateMERXArrayFromXcaleType.
         /// </summary>
         public void updateCirViewXArrayFromXcaleType(int index)
        {
            MarkerXDataArray[index].DataTouched -= new EventHandler(MarkerXDataTouchedOrChanged);


            {
                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                {

                    ((IParameter<double>)MarkerXDataArray[index]).Value = ((IParameter<double>)MarkerXDataArray[index]).Value / 300000000;
                }
                else
                {

                    ((IParameter<double>)MarkerXDataArray[index]).Value = ((IParameter<double>)MarkerXDataArray[index]).Value * 300000000;
                }
            }
            MarkerXDataArray[index].DataTouched += new EventHandler(MarkerXDataTouchedOrChanged);



        }
        /// <summary>
        /// Converts a marker's x after its trace changes, using the trace's PreviousValue to know
        /// the old units and the current value for the new units. When subcarrUpdateFlag is true it
        /// also rewrites the subcarrier index. If old and new units already agree, x is left
        /// unchanged.
        /// </summary>
        public void updateXArrayFromMarkerTrace(int index, bool subcarrUpdateFlag)
        {

            IEnumParameter MarkerTraceParam = MarkerTraceDataArray[index];
            MarkerTrace Marker = (MarkerTrace)MarkerTraceParam.Value;

            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            double SubCarrierDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers



            double SymbolLength = 0.875 / radioBW;


            switch (Marker)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                case MarkerTrace.MERVsTime:
                    {

                        // Old trace Spectrum: frequency becomes a spectrum index around fftSize/2,
                        // then is rescaled to a carrier index. For example, x = centFreq gives
                        // 1024 at fftSize 2048.
                        if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.Spectrum)
                        {
                            int xValue = fftSize / 2 - (int)System.Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / SubCarrierDeltaFreq);
                            // Rescales a nonzero spectrum or time index to a carrier index with
                            // integer math: 1024 becomes 1025 × 213 / 256 = 852 (852.83
                            // truncated). Zero stays zero.
                            xValue = xValue == 0 ? 0 : (xValue + 1) * 213 / 256;
                            ((IParameter<double>)MarkerXDataArray[index]).Value = xValue;
                        }
                        else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime)
                        {
                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                            {

                                // Old trace AmpVsTime in time scale: time x = 0 gives index
                                // fftSize/2 = 1024, which the next line rescales to 852. The other
                                // CIR branch first divides by 300000000.
                                int xValue = fftSize / 2 + (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / SymbolLength);
                                xValue = xValue == 0 ? 0 : (xValue + 1) * 213 / 256;
                                ((IParameter<double>)MarkerXDataArray[index]).Value = xValue;
                            }
                            else
                            {
                                int xValue = fftSize / 2 + (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / SymbolLength / 300000000);
                                xValue = xValue == 0 ? 0 : (xValue + 1) * 213 / 256;
                                ((IParameter<double>)MarkerXDataArray[index]).Value = xValue;
                            }
                        }
                        else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr
                            && _dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                        {
                            // Old trace MERVsCarr shown in frequency: converts back to a carrier
                            // index around the middle carrier 852. A carrier-scale value already
                            // is an index and is kept.
                            double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                            int xValue = (fftSize * 213 / 256 + 1) / 2 - (int)Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / subcarDeltaFreq);
                            ((IParameter<double>)MarkerXDataArray[index]).Value = xValue;

                        }
                        // The new traces in this group use the carrier index directly as x, so it
                        // is copied into the subcarrier array, truncated to int.
                        if (subcarrUpdateFlag)
                            m_markerXSubCarrierArray[index].Value = (int)((IParameter<double>)MarkerXDataArray[index]).Value;
                        break;
                    }
                // New trace MERVsCarr: the value is first brought to a carrier index. It is then
                // stored either as that index or as a frequency, depending on the current
                // XScaleType.
                case MarkerTrace.MERVsCarr:
                    {
                        // Same spectrum-to-carrier rescaling as above. In frequency scale, carrier
                        // 852 (fftSize 2048) is written back as centFreq.
                        if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.Spectrum)
                        {
                            int xValue = fftSize / 2 - (int)Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / SubCarrierDeltaFreq);
                            xValue = xValue == 0 ? 0 : (xValue + 1) * 213 / 256;
                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                            {
                                ((IParameter<double>)MarkerXDataArray[index]).Value = xValue;
                            }
                            else
                            {
                                ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - ((fftSize * 213 / 256 + 1) / 2 - xValue) * SubCarrierDeltaFreq;

                            }
                        }
                        else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime)
                        {
                            // Time x becomes an index around fftSize/2, then is rescaled to a
                            // carrier index before the XScaleType decides the stored units.
                            int xValue = 0;
                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                            {

                                xValue = fftSize / 2 + (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / SymbolLength);

                            }
                            else
                            {
                                xValue = fftSize / 2 + (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / SymbolLength / 300000000);

                            }
                            xValue = xValue == 0 ? 0 : (xValue + 1) * 213 / 256;
                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                            {
                                ((IParameter<double>)MarkerXDataArray[index]).Value = xValue;
                            }
                            else
                            {
                                ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - ((fftSize * 213 / 256 + 1) / 2 - xValue) * SubCarrierDeltaFreq;

                            }
                        }
                        else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue != MarkerTrace.MERVsCarr
                            && _dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                        {
                            // Old trace was carrier-indexed (Polar, AmpVsCarr and the like, or
                            // MERVsTime), so the stored index is turned into a frequency because
                            // the MER plot is in frequency scale.
                            double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                            ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - ((fftSize * 213 / 256 + 1) / 2 - ((IParameter<double>)MarkerXDataArray[index]).Value) * subcarDeltaFreq;
                        }
                        // The subcarrier index is the x itself in carrier scale. In frequency
                        // scale it is recovered by rounding the offset from centFreq to whole
                        // spacings around carrier 852.
                        if (subcarrUpdateFlag)
                        {
                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                            {
                                m_markerXSubCarrierArray[index].Value = (int)((IParameter<double>)MarkerXDataArray[index]).Value;

                            }
                            else
                            {
                                double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                                m_markerXSubCarrierArray[index].Value = (fftSize * 213 / 256 + 1) / 2 - (int)Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / subcarDeltaFreq);
                            }
                        }



                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        // Nothing is converted if the trace was already Spectrum. Otherwise the
                        // old x becomes a spectrum index, which is stored as the subcarrier index
                        // when requested and then turned into a frequency around fftSize/2.
                        if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue != MarkerTrace.Spectrum)
                        {

                            if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.AmpVsTime)
                            {
                                int xValue = 0;
                                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                                {

                                    // Time 0 gives index fftSize/2, which maps back to centFreq on
                                    // the next write. Math.Round with 0 digits behaves like the
                                    // plain overload.
                                    xValue = fftSize / 2 + (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / SymbolLength, 0);

                                }
                                else
                                {
                                    xValue = fftSize / 2 + (int)Math.Round(((IParameter<double>)MarkerXDataArray[index]).Value / SymbolLength / 300000000, 0);

                                }
                                if (subcarrUpdateFlag)
                                {
                                    m_markerXSubCarrierArray[index].Value = xValue;
                                }

                                ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - (fftSize / 2 - xValue) * SubCarrierDeltaFreq;

                            }
                            else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr)
                            {
                                int xValue;
                                // Old MERVsCarr value is turned into a carrier index (from
                                // frequency if needed), then scaled up to a spectrum index.
                                double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                                {
                                    xValue = (fftSize * 213 / 256 + 1) / 2 - (int)Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / subcarDeltaFreq);
                                    // Reverse scaling with integer math: carrier 426 gives 426 ×
                                    // 256 / 213 - 1 = 512 - 1 = 511. Zero stays zero.
                                    xValue = xValue == 0 ? 0 : xValue * 256 / 213 - 1;

                                }
                                else
                                {
                                    xValue = ((IParameter<double>)MarkerXDataArray[index]).Value == 0 ? 0 : (int)((IParameter<double>)MarkerXDataArray[index]).Value * 256 / 213 - 1;
                                }
                                if (subcarrUpdateFlag)
                                {
                                    m_markerXSubCarrierArray[index].Value = xValue;

                                }
                                ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - (fftSize / 2 - xValue) * SubCarrierDeltaFreq;
                            }
                            else
                            {
                                // Old trace was carrier-indexed or MERVsTime, so the stored value
                                // is already a carrier index and only needs the 256/213 rescale
                                // before becoming a frequency.
                                int xValue = ((IParameter<double>)MarkerXDataArray[index]).Value == 0 ? 0 : (int)((IParameter<double>)MarkerXDataArray[index]).Value * 256 / 213 - 1;
                                if (subcarrUpdateFlag)
                                {
                                    m_markerXSubCarrierArray[index].Value = xValue;

                                }
                                ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - (fftSize / 2 - xValue) * SubCarrierDeltaFreq;
                            }
                        }
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        // Old trace Spectrum: the frequency becomes an index around fftSize/2, and
                        // x is stored as the time offset from that centre. The subcarrier index
                        // here receives half of that index.
                        if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.Spectrum)
                        {
                            int xValue = 0;

                            xValue = fftSize / 2 - (int)Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / SubCarrierDeltaFreq, 0);
                            if (subcarrUpdateFlag)
                            {
                                m_markerXSubCarrierArray[index].Value = xValue / 2;

                            }
                            ((IParameter<double>)MarkerXDataArray[index]).Value = (xValue - fftSize / 2) * SymbolLength;

                        }
                        else if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue != MarkerTrace.AmpVsTime)
                        {

                            // Any other old trace: the carrier index (recovered from frequency if
                            // MER was in frequency scale) is rescaled up, stored as the subcarrier
                            // index, and turned into a time offset from fftSize/2.
                            if ((MarkerTrace)MarkerTraceDataArray[index].PreviousValue == MarkerTrace.MERVsCarr)
                            {
                                int xValue;
                                double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                                if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                                {
                                    xValue = (fftSize * 213 / 256 + 1) / 2 - (int)Math.Round((centFreq - ((IParameter<double>)MarkerXDataArray[index]).Value) / subcarDeltaFreq);
                                    xValue = xValue == 0 ? 0 : xValue * 256 / 213 - 1;

                                }
                                else
                                {
                                    xValue = ((IParameter<double>)MarkerXDataArray[index]).Value == 0 ? 0 : (int)((IParameter<double>)MarkerXDataArray[index]).Value * 256 / 213 - 1;
                                }
                                if (subcarrUpdateFlag)
                                {
                                    m_markerXSubCarrierArray[index].Value = xValue;

                                }
                                ((IParameter<double>)MarkerXDataArray[index]).Value = (xValue - fftSize / 2) * SymbolLength;

                            }
                            else
                            {
                                int xValue = ((IParameter<double>)MarkerXDataArray[index]).Value == 0 ? 0 : (int)((IParameter<double>)MarkerXDataArray[index]).Value * 256 / 213 - 1;
                                if (subcarrUpdateFlag)
                                {
                                    m_markerXSubCarrierArray[index].Value = xValue;

                                }
                                ((IParameter<double>)MarkerXDataArray[index]).Value = (xValue - fftSize / 2) * SymbolLength;
                            }
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// Places a marker at its default x for its current trace and, for Spectrum and AmpVsTime,
        /// also sets the matching subcarrier index. MarkerStateValueChanged calls it when a marker
        /// is switched on.
        /// </summary>
        public void initializeXArrayFromMarkerTrace(int index)
        {

            IEnumParameter MarkerTraceParam = MarkerTraceDataArray[index];
            MarkerTrace Marker = (MarkerTrace)MarkerTraceParam.Value;

            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            double SubCarrierDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers

            double analysisBw;
            // Table of analysis bandwidths per Radio BW. Any value other than 5, 6 or 7 MHz falls
            // into the 8 MHz entry of 7.61 MHz.
            switch (radioBW)
            {
                case 5000000:
                    analysisBw = 4.75 * 1000000;
                    break;
                case 6000000:
                    analysisBw = 5.71 * 1000000;
                    break;
                case 7000000:
                    analysisBw = 6.66 * 1000000;
                    break;
                case 8000000:
                default:
                    analysisBw = 7.61 * 1000000;
                    break;
            }

            int subcarrierNumber;
            if (radioBW > 6000000)
                subcarrierNumber = (int)(10000000 / SubCarrierDeltaFreq);
            else
                subcarrierNumber = (int)(7500000 / SubCarrierDeltaFreq);


            switch (Marker)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    {
                        ((IParameter<double>)MarkerXDataArray[index]).Value = 0;
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {

                        // In frequency scale the MER marker starts at the left edge of the
                        // analysis band: at 8 MHz radio bandwidth that is centFreq - 3.805 MHz.
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            ((IParameter<double>)MarkerXDataArray[index]).Value = 0;
                        }
                        else
                        {
                            ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq - analysisBw / 2.0;
                        }
                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        ((IParameter<double>)MarkerXDataArray[index]).Value = centFreq;
                        // The spectrum marker starts at centFreq, whose index is the middle point,
                        // e.g. 2240 / 2 = 1120.
                        m_markerXSubCarrierArray[index].Value = subcarrierNumber / 2;

                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        ((IParameter<double>)MarkerXDataArray[index]).Value = 0;
                        // Time zero corresponds to index fftSize/2, e.g. 1024 for fftSize 2048.
                        m_markerXSubCarrierArray[index].Value = fftSize / 2;
                        break;
                    }
                case MarkerTrace.MERVsTime:
                    {
                        ((IParameter<double>)MarkerXDataArray[index]).Value = 0;
                        break;
                    }

            }
         
        }
        /// <summary>
        /// Inverse of MarkerAbsXFromXIndex: turns an absolute x in the trace's current units into a
        /// result-list index, rounding to whole spacings or symbols. PeakSearchNext* use it to find
        /// where the marker sits in the trace.
        /// </summary>
        private double TraceIndexFromAbsX(MarkerTrace trace, double absX)
        {

            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers

            double symbolLength = 0.875 / radioBW;

            int subcarrierNumber;
            if (radioBW > 6000000)
                subcarrierNumber = (int)(10000000 / subcarDeltaFreq);
            else
                subcarrierNumber = (int)(7500000 / subcarDeltaFreq);

            double XaxisValue = 0;
            switch (trace)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    {
                        XaxisValue = (double)(absX);
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            XaxisValue = (double)(absX);
                        }
                        else
                        {
                            double subcarDeltaFreq1 = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers

                            // Frequency to MER carrier index around the middle carrier: with
                            // fftSize 2048 and 4464.29 Hz spacing, centFreq - 44642.9 Hz gives 852
                            // - 10 = 842.
                            XaxisValue = (double)((fftSize * 213 / 256 + 1) / 2 - Math.Round((centFreq - (absX)) / subcarDeltaFreq1));
                        }
                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        // Frequency to spectrum index around subcarrierNumber/2: centFreq maps to
                        // 1120 when the point count is 2240.
                        XaxisValue = (double)(subcarrierNumber / 2 - Math.Round((centFreq - (absX)) / subcarDeltaFreq));
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {

                            // Time to index: x = 10 × 1.09375e-7 s gives 1024 + 10 = 1034. In the
                            // other CIR scale the rounded quotient is divided by 300000000 before
                            // fftSize/2 is added.
                            XaxisValue = (double)(fftSize / 2 + Math.Round(absX / symbolLength));
                        }
                        else
                        {

                            XaxisValue = (double)(fftSize / 2 + Math.Round(absX / symbolLength) / 300000000);
                        }
                        break;
                    }
                case MarkerTrace.MERVsTime:
                    {
                        XaxisValue = (double)(absX);
                        break;
                    }
                default:
                    XaxisValue = 0;
                    break;
            }
            return XaxisValue;
        }

        /// <summary>
        /// Returns the larger x step for the selected marker (SelectedMarker is 1-based) in the
        /// units of its trace. Traces without their own case keep the default.
        /// </summary>
        public double GetMarkerXStep()
        {

            int index = (int)SelectedMarker.Value - 1;

            IEnumParameter MarkerTraceParam = MarkerTraceDataArray[index];
            MarkerTrace Marker = (MarkerTrace)MarkerTraceParam.Value;

            // Default step of 500 units, kept for the carrier-indexed traces and for unknown
            // traces.
            double markerXStep = 500.0;
            switch (Marker)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    {
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {

                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            markerXStep = 500;
                        }
                        else
                        {
                            // In frequency scale the step is 500 spacings: 500 × 4464.29 Hz ≈ 2.23
                            // MHz at fftSize 2048 and 8 MHz. Spectrum and AmpVsTime use 100 fine
                            // steps instead.
                            markerXStep = 500.0 * this.GetMarkerXRpgStep();
                        }
                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        markerXStep = 100.0 * this.GetMarkerXRpgStep();
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        markerXStep = 100.0 * this.GetMarkerXRpgStep();

                        break;
                    }
                case MarkerTrace.MERVsTime:
                    {
                        // The MER-versus-time step grows with the configured point count: below
                        // 1000 points it is 10; otherwise it is the count divided by 100 in
                        // integer math, e.g. 2500 points give 25 and 1050 give 10.
                        if (((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup")).Value < 1000)
                        {
                            markerXStep = 10;
                        }
                        else
                        {
                            markerXStep = ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("MERvsTimePointNumSetup")).Value / 100;
                        }
                        break;
                    }
                default:
                    break;
            }
            return markerXStep;
        }

        /// <summary>
        /// Returns the fine x step for the selected marker: 1 for index axes, one subcarrier
        /// spacing for frequency axes, and one symbolLength (scaled by 300000000 in the other CIR
        /// scale) for AmpVsTime.
        /// </summary>
        public double GetMarkerXRpgStep()
        {

            int index = (int)SelectedMarker.Value - 1;

            IEnumParameter MarkerTraceParam = MarkerTraceDataArray[index];
            MarkerTrace Marker = (MarkerTrace)MarkerTraceParam.Value;
            double markerXRpgStep;

            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;

            switch (Marker)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    {
                        markerXRpgStep = 1;
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {

                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            markerXRpgStep = 1;
                        }
                        else
                        {
                            markerXRpgStep = (2048.0 / fftSize) * radioBW / 1792.0; 
                        }
                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        markerXRpgStep = (2048.0 / fftSize) * radioBW / 1792.0; 
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        {
                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                            {

                                markerXRpgStep = 0.875 / radioBW;
                            }
                            else
                            {

                                markerXRpgStep = 0.875 / radioBW * 300000000;
                            }
                        }
                        break;
                    }
                case MarkerTrace.MERVsTime:
                    {
                        markerXRpgStep = 1;
                        break;
                    }
                default:
                    markerXRpgStep = 1;
                    break;
            }
            return markerXRpgStep;
        }
        /// <summary>
        /// Reads the y value(s) under a marker from the fetched results, at the marker's subcarrier
        /// index. Polar gives an I/Q pair; every other known trace gives one value. An out-of-range
        /// index yields NaN.
        /// </summary>
        public ListValue GetMarkerAbsYPosList(int index)
        {
            IEnumParameter MarkerTraceParam = MarkerTraceDataArray[index];
            MarkerTrace Marker = (MarkerTrace)MarkerTraceParam.Value;

            // The lookup uses the stored subcarrier index rather than x, so it depends on
            // updateSubCarrierArrayFromXArray having run after the last x change.
            int subcarrierIndex = m_markerXSubCarrierArray[index].Value;
            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            // Count of carriers in the polar list, e.g. 2048 × 213 / 256 + 1 = 1705 for fftSize
            // 2048.
            int subcarrierNumber = fftSize * 213 / 256 + 1;

            // MeasReadFetch result slots used here: 2 polar, 3 or 11 MER, 4 spectrum, 5 amplitude,
            // 6 phase, 7 group delay, 8 AmpVsTime, 10 MER versus time. GetResultTraceIndex uses
            // the same numbering.
            SAListParameterArray<float> resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");

            SAListParameter<float> polar = resultArray[2];
            SAListParameter<float> MER;

            // YScaleType selects which MER-versus-carrier result list is read; GetResultTraceIndex
            // makes the same choice for peak search.
            if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER))
            {
                MER = resultArray[3];
            }
            else
            {
                MER = resultArray[11];
            }

            SAListParameter<float> ampVsCarr = resultArray[5];
            SAListParameter<float> phaseVsCarr = resultArray[6];
            SAListParameter<float> GDVsCarr = resultArray[7];
            SAListParameter<float> ampVsTime = resultArray[8];
            SAListParameter<float> spectrum = resultArray[4];
            SAListParameter<float> MERVsTime = resultArray[10];

            float[] value;

            switch (Marker)
            {

                case MarkerTrace.Polar:
                    {
                        value = new float[2];
                        // Polar data is interleaved I, Q pairs, so the usable length is the
                        // smaller of half the list and the carrier count. Index k reads entries 2k
                        // and 2k+1.
                        int polarlength = ((ListValue)polar.Value).Length / 2 < subcarrierNumber ? ((ListValue)polar.Value).Length / 2 : subcarrierNumber;
                        if (subcarrierIndex >= 0 && subcarrierIndex < polarlength)
                        {
                            value[0] = polar.Value[subcarrierIndex * 2];
                            value[1] = polar.Value[subcarrierIndex * 2 + 1];
                        }
                        else
                        {
                            value[0] = float.NaN;
                            value[1] = float.NaN;
                        }


                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {
                        // Single-value traces go through CheckTraceLengthAndGetData, which returns
                        // NaN instead of reading outside the list.
                        value = CheckTraceLengthAndGetData(MER.Value, subcarrierIndex);

                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        value = CheckTraceLengthAndGetData(spectrum.Value, subcarrierIndex);

                        break;
                    }
                case MarkerTrace.AmpVsCarr:
                    {
                        value = CheckTraceLengthAndGetData(ampVsCarr.Value, subcarrierIndex);
                        break;

                    }
                case MarkerTrace.PhaseVsCarr:
                    {
                        value = CheckTraceLengthAndGetData(phaseVsCarr.Value, subcarrierIndex);
                        break;

                    }
                case MarkerTrace.GDVsCarr:
                    {
                        value = CheckTraceLengthAndGetData(GDVsCarr.Value, subcarrierIndex);
                        break;

                    }
                case MarkerTrace.AmpVsTime:
                    {
                        value = CheckTraceLengthAndGetData(ampVsTime.Value, subcarrierIndex);
                        break;
                    }

                case MarkerTrace.MERVsTime:
                    {
                        // MER versus time is bounded by MERTotalNum rather than the list length,
                        // and a count of zero or less always gives NaN.
                        int pointNum = ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("MERTotalNum")).Value;
                        value = new float[1];
                        if (pointNum > 0)
                        {
                            if (subcarrierIndex < pointNum && subcarrierIndex >= 0)
                            {
                                value[0] = MERVsTime.Value[subcarrierIndex];
                            }
                            else
                            {
                                value[0] = float.NaN;
                            }

                        }
                        else
                        {
                            value[0] = float.NaN;
                        }
                        break;
                    }
                // Unknown traces return a NaN pair, matching the width of the polar result.
                default:
                    {
                        value = new float[2];
                        value[0] = float.NaN;
                        value[1] = float.NaN;
                        break;
                    }

            }

            return new ListValue(value);
        }

        /// <summary>
        /// Wraps one trace value in a one-element array, or NaN when the index is negative or past
        /// the end of the list.
        /// </summary>
        private float[] CheckTraceLengthAndGetData(ListValue trace, int index)
        {
            float[] ret = new float[1];
            if (index < trace.Length && index >= 0)
            {
                ret[0] = (float)(trace[index]);
            }
            else
            {
                ret[0] = float.NaN;
            }
            return ret;
        }

        /// <summary>
        /// Returns this marker's y values minus its reference marker's y values, element by
        /// element, when the two traces have compatible y units.
        /// </summary>
        public ListValue GetMarkerDeltaYPosList(int index)
        {
            int refIndex = GetMarkerReference(index) - 1;

            IEnumParameter typeParam = MarkerTraceDataArray[index];
            IEnumParameter refTypeParam = MarkerTraceDataArray[refIndex];

            MarkerTrace type = (MarkerTrace)typeParam.Value;
            MarkerTrace refType = (MarkerTrace)refTypeParam.Value;
            // The compatible pairs in CheckYDiffMarkerValid are either Polar with Polar (two
            // values each) or one-value traces together, so both lists have the same length and
            // the loop stays in range.
            if (CheckYDiffMarkerValid(type, refType))
            {

                ListValue listX1 = GetMarkerAbsYPosList(index);
                ListValue listX2 = GetMarkerAbsYPosList(refIndex);
                float[] difference = new float[listX1.Length];
                for (int i = 0; i < difference.Length; i++)
                {
                    difference[i] = (float)listX1[i] - (float)listX2[i];
                }
                return new ListValue(difference);
            }
            else
            {
                // Incompatible traces give a NaN pair rather than a difference.
                float[] temp = new float[2];
                temp[0] = float.NaN;
                temp[1] = float.NaN;
                return new ListValue(temp);
            }
        }

        /// <summary>
        /// Chooses absolute or delta y by marker type; any other type gets a NaN pair.
        /// GetMarkerScpiYList forwards here.
        /// </summary>
        public ListValue GetMarkerYList(int index)
        {
            if (GetMarkerType(index).Equals(MarkerType.Absolute))
            {
                return GetMarkerAbsYPosList(index);
            }
            else if (GetMarkerType(index).Equals(MarkerType.Relative))
            {
                return GetMarkerDeltaYPosList(index);
            }
            else
            {
                float[] value = new float[2];
                value[0] = float.NaN;
                value[1] = float.NaN;
                return new ListValue(value);
            }

        }
        public override ListValue GetMarkerScpiYList(int index)
        {
            return GetMarkerYList(index);
        }

        /// <summary>
        /// X differences are allowed only between traces sharing x units: the carrier-indexed group
        /// (Polar, MERVsCarr, AmpVsCarr, PhaseVsCarr, GDVsCarr) among themselves; Spectrum,
        /// AmpVsTime and MERVsTime only with themselves. Unknown traces are invalid.
        /// </summary>
        private Boolean CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            Boolean valid = false;
            switch (traceType)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.MERVsCarr:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                    if (refTraceType == MarkerTrace.MERVsCarr
                        || refTraceType == MarkerTrace.AmpVsCarr
                        || refTraceType == MarkerTrace.PhaseVsCarr
                        || refTraceType == MarkerTrace.GDVsCarr
                        || refTraceType == MarkerTrace.Polar)
                        valid = true;
                    break;

                case MarkerTrace.Spectrum:
                    if (refTraceType == MarkerTrace.Spectrum)
                        valid = true;
                    break;
                case MarkerTrace.AmpVsTime:
                    if (refTraceType == MarkerTrace.AmpVsTime)
                        valid = true;
                    break;
                case MarkerTrace.MERVsTime:
                    if (refTraceType == MarkerTrace.MERVsTime)
                        valid = true;
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Y differences are grouped by y units: Polar only with Polar, phase only with phase,
        /// group delay only with group delay, and MER, spectrum and the two amplitude traces with
        /// each other.
        /// </summary>
        private Boolean CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType)
        {
            Boolean valid = false;
            switch (traceType)
            {
                case MarkerTrace.Polar:

                    if (refTraceType == MarkerTrace.Polar)
                        valid = true;

                    break;
                case MarkerTrace.MERVsCarr:
                case MarkerTrace.Spectrum:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.AmpVsTime:
                case MarkerTrace.MERVsTime:
                    if (refTraceType == MarkerTrace.MERVsCarr
                        || refTraceType == MarkerTrace.Spectrum
                        || refTraceType == MarkerTrace.AmpVsCarr
                        || refTraceType == MarkerTrace.AmpVsTime
                        || refTraceType == MarkerTrace.MERVsTime)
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
        /// Switches the marker on if needed and moves it to the trace maximum. The starting
        /// position 0 only passes GetPeakIndex's range checks, since the full-trace search ignores
        /// it.
        /// </summary>
        public void PeakSearchMax(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            int pos = 0;
            PeakSearch(markNum, pos, MarkerNextPeakSearchMode.AllMax);
        }

        public void PeakSearchNext(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            // The search starts from where the marker currently is: its absolute x is turned into
            // a trace index. A NaN x stops here with no change.
            double XPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(XPos))
                return;
            MarkerTrace traceIndex = (MarkerTrace)GetMarkerTrace(markNum - 1);
            // The index is rounded to the nearest integer before the search.
            double pos = TraceIndexFromAbsX(traceIndex, XPos);
            PeakSearch(markNum, (int)Math.Round(pos), MarkerNextPeakSearchMode.NextAll);
        }

        /// <summary>
        /// Same as PeakSearchNext, but only points to the right of the marker are searched.
        /// </summary>
        public void PeakSearchNextRight(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double XPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(XPos))
                return;
            MarkerTrace traceIndex = (MarkerTrace)GetMarkerTrace(markNum - 1);
            double pos = TraceIndexFromAbsX(traceIndex, XPos);
            PeakSearch(markNum, (int)Math.Round(pos), MarkerNextPeakSearchMode.NextRight);
        }

        /// <summary>
        /// Same as PeakSearchNext, but only points to the left of the marker are searched.
        /// </summary>
        public void PeakSearchNextLeft(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            double XPos = GetMarkerAbsXPosition(markNum - 1);
            if (double.IsNaN(XPos))
                return;
            MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
            double pos = TraceIndexFromAbsX(traceType, XPos);
            PeakSearch(markNum, (int)Math.Round(pos), MarkerNextPeakSearchMode.NextLeft);
        }
        /// <summary>
        /// Switches the marker on if needed and moves it to the trace minimum.
        /// </summary>
        public void PeakSearchMin(int markNum)
        {
            if (!GetMarkerState(markNum - 1))
            {
                MarkerStateDataArray[markNum - 1].Value = true;
            }
            int pos = 0;
            PeakSearch(markNum, pos, MarkerNextPeakSearchMode.AllMin);
        }
        /// <summary>
        /// Makes the marker relative, puts its reference marker on the same trace, then sends the
        /// reference to the maximum and this marker to the minimum, so the delta spans the trace's
        /// peak-to-peak range.
        /// </summary>
        public void PeakSearchPkToPk(int markNum)
        {
            MarkerTypeDataArray[markNum - 1].Value = MarkerType.Relative;
            int refMarker = GetMarkerReference(markNum - 1);
            MarkerTraceDataArray[refMarker - 1].Value = (MarkerTrace)GetMarkerTrace(markNum - 1);
            // The reference is searched first because PeakSearch reads the reference's
            // MarkerAbsXArray entry when it writes the relative marker's offset.
            PeakSearchMax(refMarker);
            PeakSearchMin(markNum);
        }

        /// <summary>
        /// Finds a peak on the marker's result list and writes the marker's x. A relative marker
        /// gets the offset from its reference's absolute x; an absolute marker gets the absolute
        /// value.
        /// </summary>
        private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode)
        {
            SAListParameterArray<float> resultArray = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");

            int type = GetResultTraceIndex(markrNum - 1);
            ListValue peakSeachTrace;

            // MER versus time (slot 10) is copied up to MERTotalNum points so the search ignores
            // entries beyond the valid count.
            if (type != 10)
            {

                peakSeachTrace = resultArray[type].Value;
            }
            else
            {
                int MERNum = ((IParameter<int>)_dataDictionary.SafeGet<IIntParameter>("MERTotalNum")).Value;
                float[] copyTrace = new float[MERNum];
                for (int i = 0; i < MERNum; i++)
                {
                    copyTrace[i] = resultArray[10].Value[i];
                }
                peakSeachTrace = new ListValue(copyTrace);

            }
            // Polar is searched by squared magnitude I² + Q², so each point gives one value, e.g.
            // (3, 4) gives 25. The carrier count bounds the length.
            if (type == 2)
            {

                int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
                int subcarrierNumber = fftSize * 213 / 256 + 1;
                int polarlength = subcarrierNumber > peakSeachTrace.Length / 2 ? peakSeachTrace.Length / 2 : subcarrierNumber;
                float[] polar = new float[polarlength];
                for (int i = 0; i < polar.Length; i++)
                {
                    polar[i] = ((float)peakSeachTrace[i * 2]) * ((float)peakSeachTrace[i * 2]) + ((float)peakSeachTrace[i * 2 + 1]) * ((float)peakSeachTrace[i * 2 + 1]);
                }

                ListValue polarTrace = new ListValue(polar);
                int pos = GetPeakIndex(markPos, searchMode, polarTrace);
                // A relative marker's x is its offset from its reference marker.
                double posX = MarkerAbsXFromXIndex(markrNum - 1, pos);
                if (((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
                    posX -= ((IParameter<double>)MarkerAbsXArray[GetMarkerReference(markrNum - 1) - 1]).Value;
                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = posX;
                return;
            }


            // Non-polar traces: the index is found first, and an absolute marker's x is set from
            // it right away via MarkerAbsXFromXIndex.
            double pos1 = GetPeakIndex(markPos, searchMode, peakSeachTrace);
            if (!((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
            {
                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = MarkerAbsXFromXIndex(markrNum - 1, pos1);
            }

            int fftSize1 = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            double subcarDeltaFreq = (2048.0 / fftSize1) * radioBW / 1792.0; //freq spacing between 2 subcarriers

            double symbolLength = 0.875 / radioBW;

            int subcarrierNumber1;
            if (radioBW > 6000000)
                subcarrierNumber1 = (int)(10000000 / subcarDeltaFreq);
            else
                subcarrierNumber1 = (int)(7500000 / subcarDeltaFreq);

            // Per result slot, a relative marker's x becomes the peak's position in trace units
            // minus the reference's absolute x. An absolute marker's x is rewritten from its own
            // MarkerAbsXArray entry.
            switch (type)
            {
                // MER versus carrier: in carrier scale the index is the position. In frequency
                // scale, index 862 with fftSize 2048 becomes centFreq + 10 × 4464.29 Hz before the
                // reference is subtracted.
                case 3:
                    {
                        if (((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
                        {
                            int refMarker = GetMarkerReference(markrNum - 1);

                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                            {
                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = (pos1) - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;
                            }
                            else
                            {
                                double subcarDeltaFreq1 = (2048.0 / fftSize1) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                                double XPos = centFreq - ((fftSize1 * 213 / 256 + 1) / 2 - pos1) * subcarDeltaFreq1;
                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = XPos - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;
                            }
                        }
                        else
                        {
                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
                        }
                        break;
                    }
                // Amplitude, phase and group delay versus carrier use the index itself as the
                // position.
                case 5:
                case 6:
                case 7:
                    {
                        if (((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
                        {
                            int refMarker = GetMarkerReference(markrNum - 1);

                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = pos1 - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;

                        }
                        else
                        {
                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
                        }
                        break;
                    }
                // AmpVsTime: the index becomes a time offset from fftSize/2, or that offset times
                // 300000000 in the other CIR scale.
                case 8:
                    {
                        if (((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
                        {

                            int refMarker = GetMarkerReference(markrNum - 1);

                            if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                            {

                                double XPos = (pos1 - fftSize1 / 2) * symbolLength;

                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = XPos - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;
                            }
                            else
                            {

                                double XPos = (pos1 - fftSize1 / 2) * symbolLength * 300000000;

                                ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = XPos - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;
                            }



                        }
                        else
                        {
                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
                        }
                        break;
                    }
                // Spectrum: the index becomes a frequency around subcarrierNumber/2, e.g. 1220 of
                // 2240 points is centFreq + 100 spacings.
                case 4:
                    {
                        if (((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
                        {
                            int refMarker = GetMarkerReference(markrNum - 1);
                            double XPos = (centFreq - (subcarrierNumber1 / 2 - pos1) * subcarDeltaFreq);

                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = XPos - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;
                        }
                        else
                        {
                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
                        }

                        break;
                    }
                // MER versus time uses the point index as the position.
                case 10:
                    {
                        if (((MarkerType)MarkerTypeDataArray[markrNum - 1].Value).Equals(MarkerType.Relative))
                        {
                            int refMarker = GetMarkerReference(markrNum - 1);

                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = pos1 - ((IParameter<double>)MarkerAbsXArray[refMarker - 1]).Value;
                        }
                        else
                        {
                            ((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// Maps a marker's trace to its MeasReadFetch slot, using the same numbering as
        /// GetMarkerAbsYPosList. Traces without a case fall back to slot 0.
        /// </summary>
        private int GetResultTraceIndex(int index)
        {
            int resultIndex = 0;

            int markerTrace = GetMarkerTrace(index);

            switch ((MarkerTrace)markerTrace)
            {
                case MarkerTrace.Polar:
                    {
                        resultIndex = 2;
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {
                        if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(ScaleType.MER))
                        {
                            resultIndex = 3;
                        }
                        else
                        {
                            resultIndex = 11;
                        }

                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        resultIndex = 4;
                        break;
                    }
                case MarkerTrace.AmpVsCarr:
                    {
                        resultIndex = 5;
                        break;
                    }
                case MarkerTrace.PhaseVsCarr:
                    {
                        resultIndex = 6;
                        break;
                    }
                case MarkerTrace.GDVsCarr:
                    {
                        resultIndex = 7;
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        resultIndex = 8;
                        break;
                    }
                case MarkerTrace.MERVsTime:
                    {
                        resultIndex = 10;
                        break;
                    }
            }
            return resultIndex;
        }
        /// <summary>
        /// Returns the index of the requested peak. Null or empty traces give 0, a start index past
        /// the end gives trace.Length, and a negative one gives 0. If nothing qualifies, the start
        /// index is returned.
        /// </summary>
        private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
        {
            if (null == trace || trace.Length == 0)
            {
                return 0;
            }
            if (index >= trace.Length)
            {
                return trace.Length;
            }
            if (index < 0)
            {
                return 0;
            }
            int start = 0, end = 0;
            float peak = 0, tst = 0;
            bool min = false;
            switch (mode)
            {
                case MarkerNextPeakSearchMode.AllMax:
                    {
                        // With the threshold at float.MaxValue, the strict less-than test admits
                        // every finite value, so this is a plain maximum search.
                        start = 0; end = trace.Length; tst = float.MaxValue;
                        break;
                    }
                case MarkerNextPeakSearchMode.AllMin:
                    {
                        min = true; start = 0; end = trace.Length; tst = float.MaxValue;
                        break;
                    }
                case MarkerNextPeakSearchMode.NextAll:
                    {
                        // Next peak: the largest value strictly below the current marker's value
                        // over the whole trace. For [1, 5, 3, 4] starting at index 1, the
                        // threshold is 5 and the result is index 3 (value 4).
                        start = 0; end = trace.Length; tst = (float)trace[index];
                        break;
                    }
                case MarkerNextPeakSearchMode.NextRight:
                    {
                        // Only indices after the marker are searched, with the marker's value as
                        // the threshold.
                        start = index + 1; end = trace.Length; tst = (float)trace[index];
                        break;
                    }
                case MarkerNextPeakSearchMode.NextLeft:
                    {
                        // Only indices before the marker are searched; the end bound is exclusive,
                        // so the marker's own point is skipped.
                        start = 0; end = index; tst = (float)trace[index];
                        break;
                    }
            }
            // Strict comparisons keep the first of equal values, so ties resolve to the lowest
            // index in range.
            int ret = index;
            if (min)
            {
                peak = float.MaxValue;
                for (int i = start; i < end; ++i)
                {
                    if ((float)trace[i] < peak)
                    {
                        ret = i;
                        peak = (float)trace[i];
                    }
                }
            }
            else
            {
                peak = float.MinValue;
                for (int i = start; i < end; ++i)
                {
                    // A value must beat the current best and stay strictly below the threshold, so
                    // a point equal to the marker's own value is never chosen.
                    if ((float)trace[i] > peak && (float)trace[i] < tst)
                    {
                        ret = i;
                        peak = (float)trace[i];
                    }
                }
            }
            return ret;
        }

        #region Marker State Changes
        /// <summary>
        /// When a marker goes from off to on, its x is first reset to the default for its trace,
        /// then the base handler runs with that position.
        /// </summary>
        protected override void MarkerStateValueChanged(Object sender, EventArgs args)
        {
            int index = MarkerStateDataArray.FindIndex(sender);
            if (!MarkerStateDataArray[index].PreviousValue)
            {
                initializeXArrayFromMarkerTrace(index);
            }
            
            base.MarkerStateValueChanged(sender, args);
        }
        #endregion


        #region Marker Type Changes
        

        /// <summary>
        /// After a type change, the reference marker's subcarrier index is refreshed if that marker
        /// is on, so deltas read up-to-date reference data.
        /// </summary>
        protected override void MarkerTypeValueChanged(Object sender, EventArgs args)
        {
            base.MarkerTypeValueChanged(sender, args);
            int index = MarkerTypeDataArray.FindIndex(sender);


            int refMarker = GetMarkerReference(index) - 1;

            if (((IParameter<bool>)MarkerStateDataArray[refMarker]).Value)
            {
                updateSubCarrierArrayFromXArray(refMarker);
                GetMarkerAbsYPosList(refMarker);
            }

        }
        #endregion

        #region MarkerX Changes

        /// <summary>
        /// Lets the base class apply the new x first, then derives the subcarrier index from the
        /// resulting absolute x.
        /// </summary>
        protected override void MarkerXDataTouchedOrChanged(Object sender, EventArgs args)
        {
            base.MarkerXDataTouchedOrChanged(sender, args);
            int index = MarkerXDataArray.FindIndex(sender);

            updateSubCarrierArrayFromXArray(index);

        }
        #endregion

        #region MarkerXIndex Changes

        /// <summary>
        /// A change to the x index goes through the same recalculation from absolute x as an x
        /// change.
        /// </summary>
        protected override void MarkerXIndexDataTouchedOrChanged(Object sender, EventArgs args)
        {
            base.MarkerXIndexDataTouchedOrChanged(sender, args);
            int index = MarkerXIndexDataArray.FindIndex(sender);
            updateSubCarrierArrayFromXArray(index);
        }
        #endregion
        #region SubCarrierArrayRelated_ValueChanged

        /// <summary>
        /// Handler for settings that change the index mapping; it recomputes the index for the
        /// selected marker (1-based SelectedMarker).
        /// </summary>
        public void SubCarrierArrayRelated_ValueChanged(Object sender, EventArgs e)
        {
            int index = (int)SelectedMarker.Value - 1;

            updateSubCarrierArrayFromXArray(index);
        }

        #endregion

        /// <summary>
        /// Derives a marker's subcarrier index from its absolute x in the units of its trace. With
        /// marker coupling on, it also recomputes every other marker's index from that marker's own
        /// absolute x.
        /// </summary>
        private void updateSubCarrierArrayFromXArray(int index)
        {
            int markerTrace = GetMarkerTrace(index);

            MarkerTrace Marker = (MarkerTrace)markerTrace;
            double val = ((IParameter<double>)MarkerAbsXArray[index]).Value;

            if (val == 0.0) { val += 0.0; }
            int fftSize = (int)_dataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            double centFreq = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int radioBW = (int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            double SubCarrierDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers

            //Calculation for spectrum
            double analysisBw;
            // The spectrum point count uses the same 10 MHz / 7.5 MHz span rule as
            // MarkerAbsXFromXIndex, so both map the centre frequency to the same middle index.
            if (radioBW > 6000000)
                analysisBw = 10000000.0;
            else
                analysisBw = 7500000;

            double subcarrierSpacing = ((2048.0 / fftSize) * radioBW) / 1792.0;
            int subcarrierNumber = (int)(analysisBw / subcarrierSpacing);

            switch (Marker)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                case MarkerTrace.MERVsTime:
                    {
                        m_markerXSubCarrierArray[index].Value = (int)val;
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                        {
                            double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                            val = (fftSize * 213 / 256 + 1) / 2 - (int)Math.Round((centFreq - val) / subcarDeltaFreq, 0);
                        }

                        m_markerXSubCarrierArray[index].Value = (int)val;

                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        // Example with fftSize 2048, 8 MHz and about 2240 points: val = centFreq +
                        // 446428.6 Hz gives 1120 - round(-100) = 1220.
                        m_markerXSubCarrierArray[index].Value = subcarrierNumber / 2 - (int)Math.Round((centFreq - val) / subcarrierSpacing, 0);
                        break;
                    }
                case MarkerTrace.AmpVsTime:
                    {
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                        {
                            double symbolLength = 0.875 / radioBW;
                            // Time to index: val / symbolLength rounded, added to fftSize/2. The
                            // other CIR scale first divides by 300000000.
                            m_markerXSubCarrierArray[index].Value = fftSize / 2 + (int)Math.Round(val / symbolLength, 0);

                        }
                        else
                        {
                            double symbolLength = 0.875 / radioBW;
                            m_markerXSubCarrierArray[index].Value = fftSize / 2 + (int)Math.Round(val / symbolLength / 300000000, 0);

                        }
                        break;
                    }

            }
            // Coupling is applied only when MarkerCoupling exists and is true. Each other marker
            // keeps its own x; only its index is recalculated by the same per-trace rules.
            if ((MarkerCoupling!=null)&&MarkerCoupling.Value)
            {
                for (int i = 0; i < _numOfMarkers; i++)
                {
                    if (i != index)
                    {
                        markerTrace = GetMarkerTrace(i);

                        Marker = (MarkerTrace)markerTrace;
                        val = ((IParameter<double>)MarkerAbsXArray[i]).Value;
                        switch (Marker)
                        {
                            case MarkerTrace.Polar:
                            case MarkerTrace.AmpVsCarr:
                            case MarkerTrace.PhaseVsCarr:
                            case MarkerTrace.GDVsCarr:
                            case MarkerTrace.MERVsTime:
                                {
                                    m_markerXSubCarrierArray[i].Value = (int)val;
                                    break;
                                }
                            case MarkerTrace.MERVsCarr:
                                {
                                    if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Freq))
                                    {
                                        double subcarDeltaFreq = (2048.0 / fftSize) * radioBW / 1792.0; //freq spacing between 2 subcarriers
                                        val = (fftSize * 213 / 256 + 1) / 2 - (int)Math.Round((centFreq - val) / subcarDeltaFreq, 0);
                                    }

                                    m_markerXSubCarrierArray[i].Value = (int)val;

                                    break;
                                }
                            case MarkerTrace.Spectrum:
                                {
                                    m_markerXSubCarrierArray[i].Value = subcarrierNumber / 2 - (int)Math.Round((centFreq - val) / subcarrierSpacing, 0);
                                    break;
                                }
                            case MarkerTrace.AmpVsTime:
                                {
                                    if (_dataDictionary.SafeGet<IEnumParameter>("XScaleTypeForCirView").Value.Equals(XScaleTypeForCIR.Time))
                                    {
                                        double symbolLength = 0.875 / radioBW;
                                        m_markerXSubCarrierArray[i].Value = fftSize / 2 + (int)Math.Round(val / symbolLength, 0);

                                    }
                                    else
                                    {
                                        double symbolLength = 0.875 / radioBW;
                                        m_markerXSubCarrierArray[i].Value = fftSize / 2 + (int)Math.Round(val / symbolLength / 300000000, 0);

                                    }
                                    break;
                                }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Default x for the selected marker: 0 on index and time axes, centFreq - analysisBw/2 for
        /// MER in frequency scale (e.g. centFreq - 3.805 MHz at 8 MHz), and centFreq for Spectrum.
        /// </summary>
        protected override double MarkerDefaultPosition()
        {
            int index = (int)SelectedMarker.Value - 1;

            MarkerTrace markerTraceValue = (MarkerTrace)MarkerTraceDataArray[index].Value;
            double analysisBw;
            switch ((int)_dataDictionary.SafeGet<IEnumParameter>("Radio BW").Value)
            {
                case 5000000:
                    analysisBw = 4.75 * 1000000;
                    break;
                case 6000000:
                    analysisBw = 5.71 * 1000000;
                    break;
                case 7000000:
                    analysisBw = 6.66 * 1000000;
                    break;
                case 8000000:
                default:
                    analysisBw = 7.61 * 1000000;
                    break;
            }
            double def;
            switch (markerTraceValue)
            {
                case MarkerTrace.Polar:
                case MarkerTrace.AmpVsCarr:
                case MarkerTrace.PhaseVsCarr:
                case MarkerTrace.GDVsCarr:
                case MarkerTrace.AmpVsTime:
                case MarkerTrace.MERVsTime:
                    {
                        def = 0;
                        break;
                    }
                case MarkerTrace.MERVsCarr:
                    {
                        if (_dataDictionary.SafeGet<IEnumParameter>("XScaleType").Value.Equals(XScaleType.Carrier))
                        {
                            def = 0;
                        }
                        else
                        {
                            def = (double)(double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - analysisBw / 2;
                        }
                        break;
                    }
                case MarkerTrace.Spectrum:
                    {
                        def = (double)(double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                        break;
                    }

                default:
                    def = 0;
                    break;
            }
            return def;
        }
        #region Set marker array directly
        /// <summary>
        /// Writes a marker's x while this class's ValueChanged handler is detached, so the
        /// subcarrier index is not recomputed by that subscription. DataTouched subscriptions are
        /// not touched here.
        /// </summary>
        public void SetXArrayValue(int index, double val)
        {
            MarkerXDataArray[index].ValueChanged -= new EventHandler(MarkerXDataTouchedOrChanged);
            ((IParameter<double>)MarkerXDataArray[index]).Value = val;
            MarkerXDataArray[index].ValueChanged += new EventHandler(MarkerXDataTouchedOrChanged);

        }
        /// <summary>
        /// Returns the raw stored x, in whatever units the marker's trace and scale currently use;
        /// a relative marker's value is its offset.
        /// </summary>
        public double GetMarkerXData(int index)
        {
            return ((IParameter<double>)MarkerXDataArray[index]).Value;
        }
        #endregion
    }//End MarkerDataHandler
}
