/*
 * Holds a noise figure calibration table as parallel parameter arrays in a shared data dictionary,
 * one slot per calibration point. The constructor sets the grid counts and resets the counters. It
 * also copies the current downconversion settings and sizes every array. AddCalPoint then fills
 * slots in order, using the point index as a write cursor. GetCalPoint looks a measurement setting
 * up: it either takes an exact point or interpolates between a point and its next neighbor, and it
 * can scale powers for a different resolution bandwidth. As a side effect, it marks the flags on
 * the chosen slot and bumps the interpolation and RBW counters that Interpolation reports.
 * LoadData restores a saved table by key. Array sizing, lookup and loading lock
 * DataObject.SyncRoot.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    public class CalCollection
    {
        private IDataDictionary m_DataDictionary;
        private IIntParameter m_FreqPoints;
        private IIntParameter m_AttenSteps;
        private IIntParameter m_NumCalPoints;
        private IDoubleParameter m_Tcold;
        private IIntParameter m_AnyPtsInterpolated;
        private IIntParameter m_AnyPtsRBWAdjusted;
        private IIntParameter m_CalPointIndex;

        // CAL FILE ADDITIONS
        private IStringParameter m_CalUsbPASerialNum;
        private IBooleanParameter m_CalSystDownconv;
        private IEnumParameter m_CalSystDownconvSideband;
        private IEnumParameter m_CalSystDownconvLOMode;
        private IFrequencyParameter m_CalSystDownconvFixedFreq;

        private IDoubleParameterArray m_CalPointFreq;
        private IIntParameterArray m_CalPointAtten;
        private IDoubleParameterArray m_CalPointRbw;
        private IBooleanParameterArray m_CalPointPreampOn;
        private IDoubleParameterArray m_CalPointEnrValue;
        private IDoubleParameterArray m_CalPointPowerOn;
        private IDoubleParameterArray m_CalPointPowerOff;
        private IBooleanParameterArray m_Valid;
        private IBooleanParameterArray m_Interpolatable;
        private IBooleanParameterArray m_RBWAdjustable;
        private IDoubleParameterArray m_IntUppFreq;
        private IDoubleParameterArray m_IntUppPowerOn;
        private IDoubleParameterArray m_IntUppPowerOff;
        private IDoubleParameterArray m_IntUppRBW;
        /// <summary>
        /// Unlike the other upper-neighbor values, this is a plain field rather than a per-point
        /// array. It holds only the ENR of the neighbor found by the most recent bracketing match
        /// in GetCalPoint, and it is not saved or loaded.
        /// </summary>
        private double m_IntUppENR;

        /// <summary>
        /// LoadData walks this list to decide which dictionary entries to restore. It mixes scalar
        /// parameters and per-point arrays, so each saved object is copied according to its runtime
        /// type.
        /// </summary>
        public static string[] CalDataKeys = 
        {
            NameStrings.NoiseFigureCalFreqPoints,
            NameStrings.NoiseFigureCalAttenSteps,
            NameStrings.NumCalPoints,
            NameStrings.NoiseFigureCalTcold,
            NameStrings.NoiseFigureCalAnyPtsInterpolated,
            NameStrings.NoiseFigureCalAnyPtsRBWAdjusted,
            NameStrings.NoiseFigureCalCalPointIndex,
            NameStrings.NoiseFigureCalUsbPASerialNumber,
            NameStrings.NoiseFigureCalPointFreq,
            NameStrings.NoiseFigureCalPointAtten,
            NameStrings.NoiseFigureCalPointResBW,
            NameStrings.NoiseFigureCalPointPreampOn,
            NameStrings.NoiseFigureCalPointENRvalue,
            NameStrings.NoiseFigureCalPointPowerOn,
            NameStrings.NoiseFigureCalPointPowerOff,
            NameStrings.NoiseFigureCalPointValid,
            NameStrings.NoiseFigureCalPointInterpolatable,
            NameStrings.NoiseFigureCalPointRBAdjustable,
            NameStrings.NoiseFigureCalPointIntUppFreq,
            NameStrings.NoiseFigureCalPointIntUppPowerOn,
            NameStrings.NoiseFigureCalPointIntUppPowerOff,
            NameStrings.NoiseFigureCalPointIntUppRBW,
            "USB Ext Preamp Serial",
            NameStrings.NoiseFigureCalSystDownConv,
            NameStrings.NoiseFigureCalSystDownConvSideband,
            NameStrings.NoiseFigureCalSystDownConvLOMode,
            NameStrings.NoiseFigureCalSystDownConvFixedFrequency
        };

        /// <summary>
        /// The constructor must run before any other member, because it fetches every parameter
        /// from the dictionary and sizes the arrays. It overwrites the counts, the cold temperature
        /// and the three counters that the dictionary already holds.
        /// </summary>
        public CalCollection(int freqPoints, int attenSteps, double tcold, IDataDictionary dd)
        {
            m_DataDictionary = dd;
            m_FreqPoints = m_DataDictionary.SafeGet<IIntParameter>(NameStrings.NoiseFigureCalFreqPoints);
            m_AttenSteps = m_DataDictionary.SafeGet<IIntParameter>(NameStrings.NoiseFigureCalAttenSteps);
            m_NumCalPoints = m_DataDictionary.SafeGet<IIntParameter>(NameStrings.NumCalPoints);
            m_Tcold = m_DataDictionary.SafeGet<IDoubleParameter>(NameStrings.NoiseFigureCalTcold);
            m_AnyPtsInterpolated = m_DataDictionary.SafeGet<IIntParameter>(NameStrings.NoiseFigureCalAnyPtsInterpolated);
            m_AnyPtsRBWAdjusted = m_DataDictionary.SafeGet<IIntParameter>(NameStrings.NoiseFigureCalAnyPtsRBWAdjusted);
            m_CalPointIndex = m_DataDictionary.SafeGet<IIntParameter>(NameStrings.NoiseFigureCalCalPointIndex);

            m_FreqPoints.Value = freqPoints;
            m_AttenSteps.Value = attenSteps;
            // The table is a full grid, for example 51 frequencies times 3 attenuation steps gives
            // 153 slots.
            m_NumCalPoints.Value = freqPoints * attenSteps;
            m_Tcold.Value = tcold;
            m_AnyPtsInterpolated.Value = 0;
            m_AnyPtsRBWAdjusted.Value = 0;
            m_CalPointIndex.Value = 0;

            m_CalPointFreq = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointFreq);
            m_CalPointAtten = m_DataDictionary.SafeGet<IIntParameterArray>(NameStrings.NoiseFigureCalPointAtten);
            m_CalPointRbw = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointResBW);
            m_CalPointPreampOn = m_DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.NoiseFigureCalPointPreampOn);
            m_CalPointEnrValue = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointENRvalue);
            m_CalPointPowerOn = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointPowerOn);
            m_CalPointPowerOff = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointPowerOff);
           
            m_Valid = m_DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.NoiseFigureCalPointValid);
            m_Interpolatable = m_DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.NoiseFigureCalPointInterpolatable);
            m_RBWAdjustable = m_DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.NoiseFigureCalPointRBAdjustable);

            m_IntUppFreq = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointIntUppFreq);
            m_IntUppPowerOn = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointIntUppPowerOn);
            m_IntUppPowerOff = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointIntUppPowerOff);
            m_IntUppRBW = m_DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.NoiseFigureCalPointIntUppRBW);

            // CAL FILE ADDITIONS
            m_CalUsbPASerialNum = m_DataDictionary.SafeGet<IStringParameter>(NameStrings.NoiseFigureCalUsbPASerialNumber);
            // The serial number and the downconversion settings are copied at construction, so the
            // properties below report the setup in force when the calibration was created, not the
            // current one.
            m_CalUsbPASerialNum.Value = m_DataDictionary.SafeGet<IStringParameter>("USB Ext Preamp Serial").Value;

            m_CalSystDownconv = m_DataDictionary.SafeGet<IBooleanParameter>(NameStrings.NoiseFigureCalSystDownConv);
            m_CalSystDownconv.Value = m_DataDictionary.SafeGet<IBooleanParameter>("SysDownConv").Value;
            m_CalSystDownconvSideband = m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseFigureCalSystDownConvSideband);
            m_CalSystDownconvSideband.Value = m_DataDictionary.SafeGet<IEnumParameter>("SystDownConvSideband").Value;
            m_CalSystDownconvLOMode = m_DataDictionary.SafeGet<IEnumParameter>(NameStrings.NoiseFigureCalSystDownConvLOMode);

            IEnumParameter lomode = m_DataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
            m_CalSystDownconvLOMode.Value = lomode.Value;

            m_CalSystDownconvFixedFreq = m_DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.NoiseFigureCalSystDownConvFixedFrequency);
            // In fixed RF LO mode the stored frequency comes from the LO fixed frequency; in every
            // other mode it comes from the IF fixed frequency. Both are kept in one field, so
            // SystDownconvLOMode is needed to tell which one it holds.
            if ((ExtLOMode)lomode.Value == ExtLOMode.ExtLOIsFixedRFFreq)
            {
                m_CalSystDownconvFixedFreq.Value = m_DataDictionary.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv").Value;
            }
            else
            {
                m_CalSystDownconvFixedFreq.Value = m_DataDictionary.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv").Value;
            }

            // The resize is forced, because NumCalPoints was just set to the same count and would
            // otherwise trigger the early return.
            Resize(m_NumCalPoints.Value, true);
        }

        /// <summary>
        /// Sets all fourteen per-point arrays to the same length, which keeps them parallel. Index
        /// i in any array belongs to the same calibration point. It does not change NumCalPoints or
        /// the write cursor.
        /// </summary>
        public void Resize(int calFreqPoints, bool forceResize)
        {
            lock (DataObject.SyncRoot)
            {
                // Without forceResize, the call returns early when the requested size equals the
                // current NumCalPoints. In that case the arrays and LastPointUpdated stay as they
                // are.
                if ((m_NumCalPoints.Value == calFreqPoints) & !forceResize)
                {
                    return;
                }

                m_CalPointFreq.Size = calFreqPoints;
                m_CalPointAtten.Size = calFreqPoints;
                m_CalPointRbw.Size = calFreqPoints;
                m_CalPointPreampOn.Size = calFreqPoints;
                m_CalPointEnrValue.Size = calFreqPoints;
                m_CalPointPowerOn.Size = calFreqPoints;
                m_CalPointPowerOff.Size = calFreqPoints;
                m_Valid.Size = calFreqPoints;
                m_Interpolatable.Size = calFreqPoints;
                m_RBWAdjustable.Size = calFreqPoints;
                m_IntUppFreq.Size = calFreqPoints;
                m_IntUppPowerOn.Size = calFreqPoints;
                m_IntUppPowerOff.Size = calFreqPoints;
                m_IntUppRBW.Size = calFreqPoints;

                // After a real resize the table counts as not fully added again, until AddCalPoint
                // reaches the last slot.
                LastPointUpdated = false;
            }
        }

        /// <summary>
        /// Returns an invalid CalPoint when no slot matches preamp and attenuation with either an
        /// exact frequency or a bracketing frequency pair. Otherwise it returns the powers and ENR
        /// adjusted to the requested RBW and, where bracketed, to the frequency. Each call rewrites
        /// the RBW and interpolation flags of the matching slots and can raise the counters, even
        /// when onlyGetValid is set.
        /// </summary>
        public CalPoint GetCalPoint(double freq, int atten, bool preAmp, double rbw, bool onlyGetValid = false)
        {
            const int OUTOFRANGE = -1;
            int currentIndex = OUTOFRANGE;

            lock (DataObject.SyncRoot)
            {
                int m_arraySize = m_CalPointFreq.Size;

                // Every slot is scanned, so when several slots match exactly, the last one wins.
                // Each match with a different RBW adds one to the RBW counter.
                for (int i = 0; i < m_arraySize; i++)
                {
                    if (m_CalPointPreampOn[i].Value == preAmp &&
                        m_CalPointAtten[i].Value == atten &&
                        m_CalPointFreq[i].Value == freq)
                    {
                        if (m_CalPointRbw[i].Value == rbw)
                        {
                            m_RBWAdjustable[i].Value = false;
                        }
                        else
                        {
                            m_RBWAdjustable[i].Value = true;
                            // The increment goes through the property setter. Once the counter
                            // equals NumCalPoints, further increments are dropped: with 10 points,
                            // a counter of 10 stays at 10.
                            AnyPtsRBWAdjusted++;
                        }

                        m_Interpolatable[i].Value = false;
                        // done deal matchey
                        currentIndex = i;
                    }
                }

                // is point inside of interpolation region?
                double fLower = m_CalPointFreq[0].Value;
                // The first and last slots give the frequency range. A frequency equal to either
                // end is handled only by the exact match above, never by interpolation.
                double fUpper = m_CalPointFreq[m_arraySize - 1].Value;
                if (freq > fLower && freq < fUpper)
                {
                    for (int i = 0; i < m_arraySize; i++)
                    {
                        // Compares slot i with slot i+1 by array order. A bracket is only found
                        // when the points for a preamp and attenuation pair are stored in rising
                        // frequency order next to each other. A bracketing match found here
                        // replaces any exact-match index from the first loop.
                        if (m_CalPointPreampOn[i].Value == preAmp &&
                            m_CalPointAtten[i].Value == atten &&
                            freq > m_CalPointFreq[i].Value &&
                            freq < m_CalPointFreq[i + 1].Value)
                        {
                            m_IntUppFreq[i].Value = m_CalPointFreq[i + 1].Value;
                            m_IntUppPowerOn[i].Value = m_CalPointPowerOn[i + 1].Value;
                            m_IntUppPowerOff[i].Value = m_CalPointPowerOff[i + 1].Value;
                            m_IntUppRBW[i].Value = m_CalPointRbw[i + 1].Value;
                            // Copies the upper neighbor's frequency, powers and RBW into slot i's
                            // own upper-neighbor arrays, so the calculation below reads everything
                            // at currentIndex.
                            m_IntUppENR = m_CalPointEnrValue[i + 1].Value;

                            if (m_CalPointRbw[i].Value == rbw)
                            {
                                m_RBWAdjustable[i].Value = false;
                            }
                            else
                            {
                                m_RBWAdjustable[i].Value = true;
                                AnyPtsRBWAdjusted++;
                            }

                            AnyPtsInterpolated++;

                            m_Interpolatable[i].Value = true;
                            currentIndex = i;
                        }
                    }
                }

                // WAS valid index found
                if (currentIndex == OUTOFRANGE)
                {
                    // Nothing in the shown code sets the stored valid flags, so validity here
                    // depends only on whether a matching slot was found.
                    return new CalPoint { Valid = false };
                }
                else if (onlyGetValid)
                {
                    // The caller gets only the found or not-found answer, but the flags and
                    // counters updated above still stay changed.
                    return new CalPoint { Valid = true };
                }

                double pOnDegraded = -1;
                double pOffDegraded = -1;
                double enrDegraded = -1;

                // we found a match!
                double powerOn = m_CalPointPowerOn[currentIndex].Value;
                double powerOff = m_CalPointPowerOff[currentIndex].Value;
                double enrValue = m_CalPointEnrValue[currentIndex].Value;
                double orginalRBW = m_CalPointRbw[currentIndex].Value;
                double interpFreq = m_CalPointFreq[currentIndex].Value;
                bool interp = m_Interpolatable[currentIndex].Value;
                bool rbwAdjustable = m_RBWAdjustable[currentIndex].Value;

                // Okay now let's assign value based on whether or not we have
                // to interpolate between RBW or power on off values.
                // If interpolatable == 0 and rbwAdjustable == 0 then
                // we do not interpolate.  go directly to output
                if (!interp && !rbwAdjustable)
                {
                    // Exact frequency and same RBW: the stored values are returned unchanged.
                    pOnDegraded = powerOn;
                    pOffDegraded = powerOff;
                    enrDegraded = enrValue;
                }
                else if (!interp & rbwAdjustable)// interpolatable==0, rbwAdjustable>0
                {
                    // The powers scale in proportion to RBW. For example, a stored power of 2.0 at
                    // an RBW of 1e6, asked for at 4e6, becomes 8.0. The ENR does not depend on RBW
                    // and is passed through.
                    double pOn = powerOn / orginalRBW;
                    double pOff = powerOff / orginalRBW;

                    pOn *= rbw;
                    pOff *= rbw;

                    pOnDegraded = pOn;
                    pOffDegraded = pOff;
                    enrDegraded = enrValue;
                }
                else if (interp & rbwAdjustable)// interpolatable>0, rbwAdjustable>0
                {
                    double pOn = powerOn / orginalRBW;
                    double pOff = powerOff / orginalRBW;

                    pOn *= rbw;
                    pOff *= rbw;

                    double lpf_enr,
                        lpf_rbw;
                    // Both upper-neighbor powers are also scaled from the neighbor's own RBW to
                    // the requested RBW, so both ends of the interpolation use the same bandwidth.
                    lpf_enr = m_IntUppPowerOn[currentIndex].Value / m_IntUppRBW[currentIndex].Value;
                    lpf_rbw = m_IntUppPowerOff[currentIndex].Value / m_IntUppRBW[currentIndex].Value;
                    lpf_enr *= rbw;
                    lpf_rbw *= rbw;

                    double interpolated_Freq = m_IntUppFreq[currentIndex].Value;
                    // Each quantity is interpolated at freq between the lower point at interpFreq
                    // and the upper neighbor at interpolated_Freq, using
                    // NoiseFigureFunctions.Interpolate.
                    double poff_degraded = NoiseFigureFunctions.Interpolate(interpFreq, pOff, interpolated_Freq, lpf_rbw, freq);
                    double pon_degraded = NoiseFigureFunctions.Interpolate(interpFreq, pOn, interpolated_Freq, lpf_enr, freq);
                    double enr_hi = NoiseFigureFunctions.Interpolate(interpFreq, enrValue, interpolated_Freq, m_IntUppENR, freq);
                    pOnDegraded = pon_degraded;
                    pOffDegraded = poff_degraded;
                    // The interpolated ENR is cast to single precision, as AddCalPoint stores ENR
                    // as a float. The two non-interpolated branches keep full double precision.
                    enrDegraded = (float)enr_hi;
                }
                else //interp 1, rbw 0
                {
                    double interpolated_Freq = m_IntUppFreq[currentIndex].Value;

                    // Same RBW but bracketed frequency: the stored powers are interpolated with no
                    // bandwidth scaling.
                    double poff_degraded = NoiseFigureFunctions.Interpolate(interpFreq, powerOff, interpolated_Freq, m_IntUppPowerOff[currentIndex].Value, freq);
                    double pon_degraded = NoiseFigureFunctions.Interpolate(interpFreq, powerOn, interpolated_Freq, m_IntUppPowerOn[currentIndex].Value, freq);
                    double enr_hi = NoiseFigureFunctions.Interpolate(interpFreq, enrValue, interpolated_Freq, m_IntUppENR, freq);
                    pOnDegraded = pon_degraded;
                    pOffDegraded = poff_degraded;
                    enrDegraded = (float)enr_hi;
                }

                return new CalPoint
                {
                    Valid = true,
                    PowerOn = pOnDegraded,
                    PowerOff = pOffDegraded,
                    Enr = enrDegraded
                };
            }
        }

        /// <summary>
        /// Appends one point at the slot given by the cal point index, then moves that index on.
        /// Points must be added in the order GetCalPoint expects. That means grouped by preamp and
        /// attenuation and rising in frequency within each group, so that adjacent slots form
        /// brackets.
        /// </summary>
        public void AddCalPoint(double freq, int atten, double resBW, bool internalPreampState, float enrValue, double powerOn, double powerOff)
        {

            // init all interp variables to invalid
            int index = m_CalPointIndex.Value;

            m_CalPointFreq[index].Value = freq;
            m_CalPointAtten[index].Value = atten;
            m_CalPointRbw[index].Value = resBW;
            m_CalPointPreampOn[index].Value = internalPreampState;
            m_CalPointEnrValue[index].Value = enrValue;
            m_CalPointPowerOn[index].Value = powerOn;
            m_CalPointPowerOff[index].Value = powerOff;

            // The flags and upper-neighbor values are cleared here. GetCalPoint sets them on
            // lookup, so a new slot never carries state left by a previous calibration.
            m_Valid[index].Value = false;
            m_Interpolatable[index].Value = false; // must explicitly check for interpolation
            m_RBWAdjustable[index].Value = false;  // must explicitly check to see if you can do an RBW Adjustment
            m_IntUppFreq[index].Value = 0;
            m_IntUppPowerOn[index].Value = 0;
            m_IntUppPowerOff[index].Value = 0;
            m_IntUppRBW[index].Value = 0;

            // The incremented index also serves as the ValidCalPoints count.
            m_CalPointIndex.Value++;

            // The flag becomes true only when the write reaches the last slot of the grid. Any
            // other add, including one after a reset, leaves it false.
            if (m_CalPointIndex.Value == m_NumCalPoints.Value)
            {
                LastPointUpdated = true;
            }
            else
            {
                LastPointUpdated = false;
            }
        }

        /// <summary>
        /// Without this reset, the counters keep growing across lookups, up to NumCalPoints, and
        /// Interpolation keeps reporting earlier interpolations.
        /// </summary>
        public void ResetInterpolatedCount()
        {
            AnyPtsInterpolated = 0;
            AnyPtsRBWAdjusted = 0;
        }

        /// <summary>
        /// Restores a saved table. Every key in CalDataKeys must be present, because the Dictionary
        /// indexer throws for a missing key. Each saved object must also match the type held under
        /// the same key in the data dictionary.
        /// </summary>
        public void LoadData(Dictionary<string, object> parameters)
        {
            lock (DataObject.SyncRoot)
            {
                // The point count is read from the saved parameters first, so the forced resize
                // gives the arrays the saved length before any element is copied.
                m_NumCalPoints.Value = ((IIntParameter)parameters[NameStrings.NumCalPoints]).Value;
                Resize(m_NumCalPoints.Value, true);
                int numCalPoints = m_NumCalPoints.Value;

                foreach (string key in CalDataKeys)
                {
                    for (int i = 0; i < numCalPoints; i++)
                    {
                        // Array entries are copied element by element for each of the first
                        // numCalPoints points.
                        IParameterArray array = parameters[key] as IParameterArray;
                        if (array != null)
                        {
                            ((IDataObject)((IParameterArray)m_DataDictionary[key])[i]).Value =
                                ((IDataObject)array[i]).Value;
                        }

                        // Scalar entries are copied inside the per-point loop, so they are written
                        // numCalPoints times with the same value. With zero points, scalar keys
                        // are not restored at all.
                        IParameter para = parameters[key] as IParameter;
                        if (para != null)
                        {
                            ((IDataObject)m_DataDictionary[key]).Value = ((IDataObject)para).Value;
                        }
                    }
                }
            }
        }

        public string CalUsbPASerialNum
        {
            get { return m_CalUsbPASerialNum.Value; }
        }

        public bool SystemDownconv
        {
            get { return m_CalSystDownconv.Value; }
        }

        public SideBandTypes SystDownconvSideband
        {
            get { return (SideBandTypes)m_CalSystDownconvSideband.Value; }
        }

        public ExtLOMode SystDownconvLOMode
        {
            get { return (ExtLOMode)m_CalSystDownconvLOMode.Value; }
        }

        public double SystDownconvFixedFreq
        {
            get { return m_CalSystDownconvFixedFreq.Value; }
        }

        public double Tcold
        {
            get
            {
                return m_Tcold.Value;
            }
            set
            {
                m_Tcold.Value = value;
            }
        }

        public int AnyPtsInterpolated
        {
            get
            {
                return m_AnyPtsInterpolated.Value;
            }
            set
            {
                // Values above NumCalPoints are silently ignored. This keeps the counters within
                // the table size when GetCalPoint keeps incrementing them.
                if (value <= m_NumCalPoints.Value)
                {
                    m_AnyPtsInterpolated.Value = value;
                }
            }
        }

        public int AnyPtsRBWAdjusted
        {
            get
            {
                return m_AnyPtsRBWAdjusted.Value;
            }
            set
            {
                if (value <= m_NumCalPoints.Value)
                {
                    m_AnyPtsRBWAdjusted.Value = value;
                }
            }
        }

        /// <summary>
        /// Reports the write cursor, so it counts the points added since construction. It does not
        /// check the stored valid flags.
        /// </summary>
        public int ValidCalPoints
        {
            get
            {
                return m_CalPointIndex.Value;
            }
        }

        /// <summary>
        /// Combines the two counters: both non-zero gives Both, only one non-zero gives that kind,
        /// and neither gives None.
        /// </summary>
        public NoiseFigureEnums.CalDataInterpolationType Interpolation
        {
            get
            {
                bool ptsInterp = this.AnyPtsInterpolated > 0;
                bool ptsRbwAdj = this.AnyPtsRBWAdjusted > 0;
                NoiseFigureEnums.CalDataInterpolationType result = NoiseFigureEnums.CalDataInterpolationType.None;
                if (ptsInterp & ptsRbwAdj)
                {
                    result = NoiseFigureEnums.CalDataInterpolationType.Both;
                }
                else if (ptsInterp)
                {
                    result = NoiseFigureEnums.CalDataInterpolationType.PtsInterpolated;
                }
                else if (ptsRbwAdj)
                {
                    result = NoiseFigureEnums.CalDataInterpolationType.RbwAdjusted;
                }
                return result;
            }
        }

        /// <summary>
        /// Sometimes the entire cal point won't be updated for example when we add
        /// power results to a point that already exist, in that case this flag will
        /// be false. The only the case this flag will be true is when the entire
        /// cal point is added to the cal collection.
        /// </summary>
        public bool LastPointUpdated { get; set; }
    }
}
