/*
 * Turns the outcome of one spectral flatness capture, held by the MAC measurement object, into
 * named result parameters in a shared data dictionary and a four-slot trace array. The constructor
 * binds every parameter handle by name once. Go then runs GenerateResult, followed by
 * UpdateTriggerLevel. GenerateResult does one of two things. If the capture failed, it resets the
 * results to sentinels. Otherwise it copies the segment A and B extremes, derives the maximum
 * deviation and the per-extreme limit flags, maps the OFDM standard output and MCS to a radio
 * code, and packs everything into the trace array. Two preallocated float buffers are reset to
 * zero length by the allocate, prepare and release hooks.
 */
using System;
using System.Collections;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// Holds one handle per published result and overwrites their values after each capture. The
    /// handles stay null until the constructor has run BindResultData.
    /// </summary>
    internal class ResultsGenerator : ResultsGeneratorBase
    {

        #region Fields

        /// <summary>
        /// Shared parameter dictionary. It supplies every handle below, the radio standard selector
        /// and the platform table used for the trigger check.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// Measured results of the current capture. Every value written in GenerateResult is read
        /// from this object, and it is also handed to the trigger adjustment.
        /// </summary>
        private SpectralFlatnessWlan m_MacMeas;
        private SpectralFlatnessMeasurement m_Meas;
        private IMeasurementStatusBitsManager m_statusBitsManager; 

        #endregion

        #region Simple Properties

        /// <summary>
        /// Reads and writes the overall verdict parameter directly, so a value set here stands
        /// until the next capture overwrites it.
        /// </summary>
        public bool IsPassed
        {
            get { return m_PassFail.Value; }
            set { m_PassFail.Value = value; }
        } 
        #endregion

        #region Parameters


        /// <summary>
        /// Handles to named result parameters; results leave this class by writing their Value. The
        /// A and B groups mirror each other: each has a maximum and a minimum value, two deltas,
        /// two indices and one pass flag per extreme.
        /// </summary>
        Keysight.SA.Data.IBooleanParameter m_PassFail;
        Keysight.SA.Data.SAListParameter<Single> m_SpectralFlatenssResult;
        /// <summary>
        /// Four-slot trace filled by PackResults: slot 0 holds raw IQ data, 1 a three-value
        /// summary, 2 the flatness curve and 3 a twelve-value range table.
        /// </summary>
        Keysight.SA.Data.SAListParameterArray<Single> m_traceArray;
        Keysight.SA.Data.IIntParameter m_OFDMStdOut;
        Keysight.SA.Data.IIntParameter m_MCSIndex;
        Keysight.SA.Data.IIntParameter m_OFDMRadioInfo;
        Keysight.SA.Data.IEnumParameter m_radioStd;

        Keysight.SA.Data.IDoubleParameter m_MaxValueInUpperA;
        Keysight.SA.Data.IDoubleParameter m_MinValueInLowerA;
        Keysight.SA.Data.IDoubleParameter m_MaxDeltaToUpperA;
        Keysight.SA.Data.IDoubleParameter m_MinDeltaToLowerA;
        Keysight.SA.Data.IIntParameter m_MaxIndexInUpperA;
        Keysight.SA.Data.IIntParameter m_MinIndexInLowerA;

        Keysight.SA.Data.IDoubleParameter m_MaxValueInUpperB;
        Keysight.SA.Data.IDoubleParameter m_MinValueInLowerB;
        Keysight.SA.Data.IDoubleParameter m_MaxDeltaToUpperB;
        Keysight.SA.Data.IDoubleParameter m_MinDeltaToLowerB;
        Keysight.SA.Data.IIntParameter m_MaxIndexInUpperB;
        Keysight.SA.Data.IIntParameter m_MinIndexInLowerB;

        Keysight.SA.Data.IBooleanParameter m_MaxAPass;
        Keysight.SA.Data.IBooleanParameter m_MinAPass;
        Keysight.SA.Data.IBooleanParameter m_MaxBPass;
        Keysight.SA.Data.IBooleanParameter m_MinBPass;

        /// <summary>
        /// Inclusive bounds for the four pass flags. Segment A extremes are checked against the A
        /// pair and segment B extremes against the B pair.
        /// </summary>
        Keysight.SA.Data.IDoubleParameter m_UpperLimitA;
        Keysight.SA.Data.IDoubleParameter m_LowerLimitA;
        Keysight.SA.Data.IDoubleParameter m_UpperLimitB;
        Keysight.SA.Data.IDoubleParameter m_LowerLimitB;

        /// <summary>
        /// Signed value of whichever of the four segment extremes has the largest magnitude.
        /// </summary>
        Keysight.SA.Data.IDoubleParameter m_maxDeviation;

        #endregion
        #region Internal Buffer

        /// <summary>
        /// Backing buffer for the flatness curve, sized in OnAllocateArraySegments.
        /// </summary>
        private ArraySegmentEx<Single> m_spetralFlatnssFloat = new ArraySegmentEx<Single>();
        /// <summary>
        /// Backing buffer for raw IQ samples. PackResults fills it, and UpdateTriggerLevel then
        /// passes it to the trigger adjustment.
        /// </summary>
        public ArraySegmentEx<Single> m_iqRawData = new ArraySegmentEx<Single>();
        

        #endregion

        #region Constructor

        /// <summary>
        /// All collaborators are stored before BindResultData runs, because binding reads through
        /// m_data.
        /// </summary>
        internal ResultsGenerator(SpectralFlatnessMeasurement meas, SpectralFlatnessWlan macMeas, IDataDictionary data, IMeasurementStatusBitsManager statusBitsMgr)
        {
            m_Meas = meas;
            m_MacMeas = macMeas;
            m_data = data;
            m_statusBitsManager = statusBitsMgr;
            BindResultData();
        }

        /// <summary>
        /// Looks up every result handle once by name; two lookups use literal keys instead of
        /// NameStrings entries. Each key must match the name under which the parameter is
        /// registered in the dictionary.
        /// </summary>
        private void BindResultData()
        {
            m_PassFail = m_data.SafeGet<IBooleanParameter>(NameStrings.PassFail);
            m_traceArray = m_data.SafeGet<SAListParameterArray<Single>>("ResultTraceArray");
            m_SpectralFlatenssResult = m_data.SafeGet<SAListParameter<Single>>(NameStrings.SpectralFlatnessResult);
            m_OFDMStdOut = m_data.SafeGet<IIntParameter>(NameStrings.OFDMStdOut);
            m_MCSIndex = m_data.SafeGet<IIntParameter>(NameStrings.MCSIndex);
            m_OFDMRadioInfo = m_data.SafeGet<IIntParameter>(NameStrings.OFDMRaidoInfo);
            m_radioStd = m_data.SafeGet<IEnumParameter>("WLANRadioStd");       
            m_MaxValueInUpperA = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxValueInUpperA);
            m_MinValueInLowerA = m_data.SafeGet<IDoubleParameter>(NameStrings.MinValueInLowerA);
            m_MaxDeltaToUpperA = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxDeltaToUpperA);
            m_MinDeltaToLowerA = m_data.SafeGet<IDoubleParameter>(NameStrings.MinDeltaToLowerA);
            m_MaxValueInUpperB = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxValueInUpperB);
            m_MinValueInLowerB = m_data.SafeGet<IDoubleParameter>(NameStrings.MinValueInLowerB);
            m_MaxDeltaToUpperB = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxDeltaToUpperB);
            m_MinDeltaToLowerB = m_data.SafeGet<IDoubleParameter>(NameStrings.MinDeltaToLowerB);
            m_MaxIndexInUpperA = m_data.SafeGet<IIntParameter>(NameStrings.MaxIndexInUpperA);
            m_MaxIndexInUpperB = m_data.SafeGet<IIntParameter>(NameStrings.MaxIndexInUpperB);
            m_MinIndexInLowerA = m_data.SafeGet<IIntParameter>(NameStrings.MinIndexInLowerA);
            m_MinIndexInLowerB = m_data.SafeGet<IIntParameter>(NameStrings.MinIndexInLowerB);
            m_MaxAPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MaxAPass);
            m_MaxBPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MaxBPass);
            m_MinAPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MinAPass);
            m_MinBPass = m_data.SafeGet<IBooleanParameter>(NameStrings.MinBPass);
            m_UpperLimitA = m_data.SafeGet<IDoubleParameter>(NameStrings.UpperLimitA);
            m_LowerLimitA = m_data.SafeGet<IDoubleParameter>(NameStrings.LowerLimitA);
            m_UpperLimitB = m_data.SafeGet<IDoubleParameter>(NameStrings.UpperLimitB);
            m_LowerLimitB = m_data.SafeGet<IDoubleParameter>(NameStrings.LowerLimitB);
            m_maxDeviation = m_data.SafeGet<IDoubleParameter>(NameStrings.MaxDeviation);
        }
        #endregion


        /// <summary>
        /// Results must come first: PackResults fills m_iqRawData with this capture's samples,
        /// which UpdateTriggerLevel then hands on.
        /// </summary>
        internal void Go()
        {
            LogTimeToFile("GetIQMacResults: ");
            GenerateResult();
            UpdateTriggerLevel();
        }

        private void GenerateResult()
        {
            // A failed capture leaves the results at their cleared sentinels and skips packing, so
            // the trace array keeps whatever an earlier successful capture wrote.
            if (!m_MacMeas.CaptureSuccess)
            {
                ClearResults();
                return;
            }
            // The overall verdict is copied from the MAC object unchanged. The four segment flags
            // computed below do not feed into it.
            m_PassFail.Value = m_MacMeas.PassFail;
            m_OFDMStdOut.Value = m_MacMeas.OFDMStdOut;
            m_MCSIndex.Value = m_MacMeas.MCSIndex;
            // Uses the values just written, so the radio code reflects this capture's standard
            // output and MCS index.
            m_OFDMRadioInfo.Value = GetRadioInt(m_OFDMStdOut.Value, m_MCSIndex.Value);
            // Runs before the limit parameters are read in the comparisons below.
            m_Meas.UpdateLimit();
            // Passes the MAC flatness vector together with the preallocated m_spetralFlatnssFloat
            // buffer and publishes the returned list.
            m_SpectralFlatenssResult.Value = ListValueUtil.CopyAndGetSAListValue(m_MacMeas.SpectralFlatnessV, m_spetralFlatnssFloat);
            // Picks the extreme with the largest magnitude and keeps its sign. For example,
            // extremes 1.5, -0.4, 2.0 and -3.2 give -3.2.
            double maxDev = (GetArrayMax(new double[]{m_MacMeas.MaxValueInSegA, m_MacMeas.MinValueInSegA,
                                                      m_MacMeas.MaxValueInSegB, m_MacMeas.MinValueInSegB}));
            // A NaN result is published as negative infinity instead.
            if(!Double.IsNaN(maxDev))
            {
                m_maxDeviation.Value = maxDev;
            }
            else
            {
                m_maxDeviation.Value = Double.NegativeInfinity;
            }
            m_MaxValueInUpperA.Value = m_MacMeas.MaxValueInSegA;
            m_MinValueInLowerA.Value = m_MacMeas.MinValueInSegA;
            m_MaxDeltaToUpperA.Value = m_MacMeas.MaxDeltaToUpperInSegA;
            m_MinDeltaToLowerA.Value = m_MacMeas.MinDeltaToLowerInSegA;
            m_MaxIndexInUpperA.Value = m_MacMeas.MaxValueIndexSegA;
            m_MinIndexInLowerA.Value = m_MacMeas.MinValueIndexInSegA;
            m_MaxValueInUpperB.Value = m_MacMeas.MaxValueInSegB;
            m_MinValueInLowerB.Value = m_MacMeas.MinValueInSegB;
            m_MaxDeltaToUpperB.Value = m_MacMeas.MaxDeltaToUpperInSegB;
            m_MinDeltaToLowerB.Value = m_MacMeas.MinDeltaToLowerInSegB;
            m_MaxIndexInUpperB.Value = m_MacMeas.MaxValueIndexSegB;
            m_MinIndexInLowerB.Value = m_MacMeas.MinValueIndexInSegB;

            // Each flag is true only when its extreme lies inside the inclusive range of its
            // segment's limits. A NaN extreme fails both comparisons and clears the flag. With
            // limits -2 and 2, a maximum of 2.0 passes and 2.1 fails.
            if (m_MaxValueInUpperA.Value <= m_UpperLimitA.Value && m_MaxValueInUpperA.Value >= m_LowerLimitA.Value)
            {
                m_MaxAPass.Value = true;
            }
            else
            {
                m_MaxAPass.Value = false;
            }
            if (m_MinValueInLowerA.Value <= m_UpperLimitA.Value && m_MinValueInLowerA.Value >= m_LowerLimitA.Value)
            {
                m_MinAPass.Value = true;
            }
            else
            {
                m_MinAPass.Value = false;
            }

            if (m_MaxValueInUpperB.Value <= m_UpperLimitB.Value && m_MaxValueInUpperB.Value >= m_LowerLimitB.Value)
            {
                m_MaxBPass.Value = true;
            }
            else
            {
                m_MaxBPass.Value = false;
            }
            if (m_MinValueInLowerB.Value <= m_UpperLimitB.Value && m_MinValueInLowerB.Value >= m_LowerLimitB.Value)
            {
                m_MinBPass.Value = true;
            }
            else
            {
                m_MinBPass.Value = false;
            }

            // Packing reads the parameters just written, so it has to come last.
            PackResults();
        }


        /// <summary>
        /// Maps the OFDM standard output code and the MCS index to the radio code. Codes 5 and 7
        /// also depend on the selected radio standard and stay 0 if it matches none of the listed
        /// ones. Codes outside 0 to 27 give 0.
        /// </summary>
        private int GetRadioInt(int input,int mcs)
        { 
            int ret = 0;
            switch(input)
            {
                case 0:
                    ret = 1;
                    break;
                case 1:
                    ret = 2;
                    break;
                case 2:
                    ret = 3;
                    break;
                case 3:
                    ret = 5;
                    break;
                case 4:
                    ret = 6;                      
                    break;
                case 5:
                    if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ag_n2_5GHz)
                        ret = 4;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ag_n2_40MHzIn5Ghz)
                        ret = 10;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ac)
                        ret = 30;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ac80)
                        ret = 32;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ac160)
                        ret = 34;
                    break;            
                case 6:
                    ret = 8;
                    break;
                case 7:
                    if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ag_n2_40MHzIn5Ghz)
                        ret = 9;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ac)
                        ret = 29;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ac80)
                        ret = 31;
                    else if((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Ac160)
                        ret = 33;
                    break;
                case 8:
                    ret = 11;
                    break;
                case 9:
                    ret = 13;
                    break;
                case 10:
                    ret = 12;
                    break;
                case 11:
                    ret = 14;
                    break;
                case 12:
                    ret = 15;
                    break;
                case 13:
                    ret = 16;
                    break;
                case 14:
                    ret = 17;
                    break;
                case 15:
                    ret = 18;
                    break;
                case 16:
                    ret = 19;
                    break;
                case 17:
                    ret = 20;
                    break;
                case 18:
                    ret = 21;
                    break;
                case 19:
                    ret = 22;
                    break;
                case 20:
                    ret = 23;
                    break;
                case 21:
                    ret = 24;
                    break;
                case 22:
                    ret = 25;
                    break;
                case 23:
                    ret = 26;
                    break;
                case 24:
                    ret = 35;
                    break;
                case 25:
                    ret = 36;
                    break;
                case 26:
                    ret = 37;
                    break;
                case 27:
                    ret = 38;
                    break;
            }           
            // MCS 32 turns the results of codes 3 and 4 into 7. For example, code 3 maps to 5, and
            // with MCS 32 that becomes 7.
            if (mcs == 32)
            {
                if (ret == 5 || ret == 6)
                {
                    ret = 7;                    
                }
            }
            // These radio standard overrides run after the table and the MCS rule, so they win
            // over both: DSSS and PBCC force 0, Ad gives 27 and Ay gives 28.
            if((WLANRadioStandard)m_radioStd.Value==WLANRadioStandard.Ag_g_DSSS||(WLANRadioStandard)m_radioStd.Value==WLANRadioStandard.Ag_g_PBCC)
            {
                ret = 0;
            }
            if((WLANRadioStandard)m_radioStd.Value==WLANRadioStandard.Ad)
            {
                ret = 27;
            }
            if((WLANRadioStandard)m_radioStd.Value==WLANRadioStandard.Ay)
            {
                ret = 28;
            }
            return ret;
        }

        /// <summary>
        /// Adjusts the RF burst relative trigger only when that trigger is in use and the platform
        /// table reports the capability as unavailable. It passes the MAC object and the IQ buffer
        /// filled by PackResults.
        /// </summary>
        private void UpdateTriggerLevel()
        {           
            if (TriggerUtils.IsRfBurstRel(m_data))
            {
                Hashtable platformHt = (m_data.SafeGet("PlatformDatabase") as Hashtable);
                // The entry must exist and hold a bool, since unboxing a missing entry throws. A
                // platform table that is absent or not a Hashtable makes the indexer fail on null.
                bool hwcapabilities = (bool)platformHt["RFBurst Trigger Rel Available"];
                if (!hwcapabilities)
            {
                TriggerUtils.AdjustRfBurstRel(m_MacMeas, m_data, m_iqRawData, true);
                }
            }
        }
        /// <summary>
        /// Returns the element with the largest absolute value, sign kept; ties go to the earliest
        /// element because the comparison is strict. Starting from zero means an all-zero array
        /// returns its first element. NaN entries never win the comparison, so NaN comes back only
        /// when it is first and every other entry is zero.
        /// </summary>
        private double GetArrayMax(double[] array)
        {
            double max=0;
            int index = 0;
            for (var i = 0; i < array.Length; i++)
            {
                if (max < Math.Abs(array[i]))
                {
                    max = Math.Abs(array[i]);
                    index = i;
                }                
            }
            return array[index];
        }
        /// <summary>
        /// Lays out the trace array that clients read. Slot 1 holds the maximum deviation, 0 for
        /// pass or 1 for fail, and the radio code. Slot 3 holds segment A then segment B; each
        /// segment gives its maximum value, delta and index, then its minimum value, delta and
        /// index, with indices stored as floats.
        /// </summary>
        private void PackResults()
        {
            // Copies the MAC raw IQ vector through m_iqRawData, the same buffer UpdateTriggerLevel
            // later passes on.
            m_traceArray[0].Value = ListValueUtil.CopyAndGetSAListValue<float, float>(this.m_MacMeas.IqRawDataVr, this.m_iqRawData);
            float[] resultList = new float[3];
            resultList[0] = (float)m_maxDeviation.Value;
            if(m_PassFail.Value)
            {
                resultList[1] = 0;
            }
            else
            {
                resultList[1] = 1;
            }            
            resultList[2] = m_OFDMRadioInfo.Value;
            m_traceArray[1].Value = new SAListValue<float>(resultList);
            m_traceArray[2].Value = m_SpectralFlatenssResult.Value;
            float[] rangeList = new float[12];
            rangeList[0] = (float)m_MaxValueInUpperA.Value;
            rangeList[1] = (float)m_MaxDeltaToUpperA.Value;
            rangeList[2] = (float)m_MaxIndexInUpperA.Value;
            rangeList[3] = (float)m_MinValueInLowerA.Value;
            rangeList[4] = (float)m_MinDeltaToLowerA.Value;
            rangeList[5] = (float)m_MinIndexInLowerA.Value;

            rangeList[6] = (float)m_MaxValueInUpperB.Value;
            rangeList[7] = (float)m_MaxDeltaToUpperB.Value;
            rangeList[8] = (float)m_MaxIndexInUpperB.Value;
            rangeList[9] = (float)m_MinValueInLowerB.Value;
            rangeList[10] = (float)m_MinDeltaToLowerB.Value;
            rangeList[11] = (float)m_MinIndexInLowerB.Value;
            m_traceArray[3].Value = new SAListValue<float>(rangeList);
        }
        /// <summary>
        /// Writes -999 to values, 0 to indices and false to flags, and replaces the flatness curve
        /// with a single -999 point. The trace array, standard output, MCS index and radio code
        /// keep their previous values.
        /// </summary>
        public void ClearResults()
        {
            m_PassFail.Value = false;
            m_maxDeviation.Value = -999;
            m_MaxValueInUpperA.Value = -999;
            m_MinValueInLowerA.Value = -999;
            m_MaxDeltaToUpperA.Value = -999;
            m_MinDeltaToLowerA.Value = -999;
            m_MaxValueInUpperB.Value = -999;
            m_MinValueInLowerB.Value = -999;
            m_MaxDeltaToUpperB.Value = -999;
            m_MinDeltaToLowerB.Value = -999;
            m_MaxIndexInUpperA.Value = 0;
            m_MinIndexInLowerA.Value = 0;
            m_MaxIndexInUpperB.Value = 0;
            m_MinIndexInLowerB.Value = 0;            
            m_MaxAPass.Value = false;
            m_MinAPass.Value = false;
            m_MaxBPass.Value = false;
            m_MinBPass.Value = false;
            Single[] m_zeroList ={ -999 };
            m_SpectralFlatenssResult.Value = new SAListValue<Single>(m_zeroList);
        }

        
        private void LogTimeToFile(string title)
        {
        }

        internal void FlushLogFile()
        {
        }

        internal void CloseLogFile()
        {
        } 

        #region ArraySegmentExAlloc

        /// <summary>
        /// Reserves capacity for both buffers when the base class raises allocation, then sets
        /// their logical length to zero. They hold no data until a result is copied in.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            this.AllocSegment(m_spetralFlatnssFloat, 2048).Resize(0);
            this.AllocSegment(m_iqRawData, 8000002).Resize(0);
        }

        /// <summary>
        /// Resets both buffers to zero length before a measurement.
        /// </summary>
        public void PrepareResources()
        {
            m_iqRawData.Resize(0);
            m_spetralFlatnssFloat.Resize(0);
        }
        /// <summary>
        /// Resets both buffers to zero length again after a measurement, the same as
        /// PrepareResources.
        /// </summary>
        public void ReleaseResources()
        {           
            m_spetralFlatnssFloat.Resize(0);
            m_iqRawData.Resize(0);
        }
        #endregion
    }
}
