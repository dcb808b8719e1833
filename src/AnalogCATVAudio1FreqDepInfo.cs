/*
 * Dependency objects for analog CATV settings, each tied into the DR dependency resolver through
 * the superior types it passes to its base. AnalogCATVAudio1FreqDepInfo governs the audio1
 * frequency offset: FirstChange clears its auto-state flag, and Adjust, only while that flag is
 * true, rebuilds the offset from the active channel plan as the plan's audio1 offset plus the
 * channel's luminance frequency. AnalogCATVRestartDepInfo lists the luminance, chroma and audio1
 * dependency types as superiors and aborts and restarts the measurement in its Adjust.
 */
using System;
using System.Collections;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurement;
using BriroDor.PlatformDatabase;

using DR = Common.DR;

namespace BriroDor.Measurements
{
    #region Analog CATV
    #region Dependencies
   
    public class AnalogCATVAudio1FreqDepInfo : DR.DataObjDepInfo   
    {
        /// <summary>
        /// Kept so Adjust can hand the whole dictionary to GetPlanTable.
        /// </summary>
        IDataDictionary m_DataDic;
        IDoubleParameter m_ChanNum;
        IFrequencyParameter m_Audio1Freq;
        IBooleanParameter m_Audio1FreqAutoState;
        DVBUtilities m_DVBUtilities;

        /// <summary>
        /// Channel number, each plan-table dependency and the auto-state dependency are passed to
        /// the base as superiors of the offset parameter.
        /// </summary>
        private static Type[] m_superiors = { typeof(DVBChanNumDepInfo),
                                                typeof(DVBChanTableDepInfo),
                                                typeof(DVBNTSCMTableDepInfo),
                                                typeof(DVBNTSCJTableDepInfo),
                                                typeof(DVBPALMTableDepInfo),
                                                typeof(DVBPALITableDepInfo),
                                                typeof(DVBPALBGTableDepInfo),
                                                typeof(DVBPALDKTableDepInfo),
                                                typeof(AnalogCATVAudio1FreqAutoStateDepInfo)};
        /// <summary>
        /// The offset parameter is given to the base as the governed object and is also held in
        /// m_Audio1Freq so Adjust can write it.
        /// </summary>
        public AnalogCATVAudio1FreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("audio1 frequency offset"), data, m_superiors)
        {
            m_ChanNum = data.SafeGet<IDoubleParameter>("DVB Channel Number");
            m_Audio1Freq = data.SafeGet<IFrequencyParameter>("audio1 frequency offset");
            // The auto-state flag is looked up under the key "audio1 frequency auto state", so
            // this class reads and clears that parameter.
            m_Audio1FreqAutoState = data.SafeGet<IBooleanParameter>("audio1 frequency auto state");

            m_DataDic = data;
            m_DVBUtilities = new DVBUtilities();
        }
        /// <summary>
        /// Once the flag is false, Adjust leaves the offset as it is.
        /// </summary>
        public override void FirstChange()
        {
            // Turn auto off   
            m_Audio1FreqAutoState.Value = false;
        }

        public override void Adjust()
        {
            if (m_Audio1FreqAutoState.Value == true)
            {
                Hashtable planTable = new Hashtable();
                Hashtable chanTable = new Hashtable();
                string planName = "";
                // GetPlanTable fills planTable and planName through its ref arguments, and every
                // key read below is built from planName.
                m_DVBUtilities.GetPlanTable(m_DataDic, ref planTable, ref planName);

                double ChanCFOffset, Audio1, LuminanceFreq;
                // The channel number is a double and is rounded up, so 12.2 looks up channel 13.
                int ChanNum = (int)Math.Ceiling(m_ChanNum.Value);
                // Keys join plan name and channel with dots: plan "X" and channel 13 give "X.13"
                // for the channel table and "X.13." plus a field name for its entries; a channel
                // missing from the plan gives null here, and the next lookup then throws.
                chanTable = (Hashtable)planTable[planName+"."+ChanNum];
                ChanCFOffset = (double)chanTable[planName+"."+ChanNum+"."+DVBUtilities.Name_ChanCF];
                LuminanceFreq = (double)chanTable[planName+"."+ChanNum+"."+DVBUtilities.Name_Luminance];
                Audio1 = (double)planTable[planName+"."+DVBUtilities.Name_Audio1Offset];
                // The audio1 offset is stored once per plan, not per channel, and is added to the
                // channel's luminance frequency: an offset of 4.5e6 with a luminance of 55.25e6
                // gives 59.75e6.
                m_Audio1Freq.Value = Audio1 + LuminanceFreq;
            }
        }
    }
    public class AnalogCATVRestartDepInfo : DR.DependencyInfo
    {
        IMeasurement m_theMeas;
        /// <summary>
        /// The luminance, chroma and audio1 auto-state, search range, search limit and frequency
        /// dependency types, twelve in all, are the superiors of this restart.
        /// </summary>
        private static Type[] m_superiors = { typeof(AnalogCATVLuminanceFreqAutoStateDepInfo),
                                                typeof(AnalogCATVLuminanceSearchRangeDepInfo),
                                                typeof(AnalogCATVLuminanceSearchLimitDepInfo),
                                                typeof(AnalogCATVLuminanceFreqDepInfo),
                                                typeof(AnalogCATVChromaFreqAutoStateDepInfo),
                                                typeof(AnalogCATVChromaSearchRangeDepInfo),
                                                typeof(AnalogCATVChromaSearchLimitDepInfo),
                                                typeof(AnalogCATVChromaFreqDepInfo),
                                                typeof(AnalogCATVAudio1FreqAutoStateDepInfo),
                                                typeof(AnalogCATVAudio1SearchRangeDepInfo),
                                                typeof(AnalogCATVAudio1SearchLimitDepInfo),
                                                typeof(AnalogCATVAudio1FreqDepInfo)};
        public AnalogCATVRestartDepInfo(IMeasurement theMeas)
            : base(m_superiors)
        {
            m_theMeas = theMeas;
        }

        /// <summary>
        /// Does no parameter work; it only aborts and restarts the measurement held from the
        /// constructor.
        /// </summary>
        public override void Adjust()
        {
            m_theMeas.AbortAndRestart();
        }
    }
#endregion
#endregion Analog CATV
}
