using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency for analog CATV luminance frequency Auto State
    /// </summary>
    public class AnalogCATVLuminanceFreqAutoStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV luminance frequency Auto State Dependency
        /// </summary>
        public AnalogCATVLuminanceFreqAutoStateDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("luminance frequency auto state"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV luminance frequency search range
    /// </summary>
    public class AnalogCATVLuminanceSearchRangeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV luminance frequency search range
        /// </summary>
        public AnalogCATVLuminanceSearchRangeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("luminance frequency search range"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV luminance frequency search limit
    /// </summary>
    public class AnalogCATVLuminanceSearchLimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV luminance frequency search limit
        /// </summary>
        public AnalogCATVLuminanceSearchLimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IAmplitudeParameter>("luminance frequency search limit"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV luminance frequency
    /// </summary>
    public class AnalogCATVLuminanceFreqDepInfo : DataObjDepInfo
    {
        #region private Variable

        /// <summary>
        /// Derives the luminance carrier from the selected channel plan whenever auto state is on.
        /// </summary>
        private IDataDictionary m_DataDic;
        private IDoubleParameter m_ChanNum;
        private IFrequencyParameter m_LuminanceFreq;
        private IBooleanParameter m_LuminanceFreqAutoState;
        private static Type[] m_superiors = new Type[]
        {
            typeof(DVBChanNumDepInfo),
            typeof(DVBChanTableDepInfo),
            typeof(DVBNTSCMTableDepInfo),
            typeof(DVBNTSCJTableDepInfo),
            typeof(DVBPALMTableDepInfo),
            typeof(DVBPALITableDepInfo),
            typeof(DVBPALBGTableDepInfo),
            typeof(DVBPALDKTableDepInfo),            
            typeof(AnalogCATVLuminanceFreqAutoStateDepInfo),            
        };

        private DVBUtilities m_DVBUtilities;

        #endregion

        /// <summary>
        /// Constructor for analog CATV luminance frequency
        /// </summary>
        public AnalogCATVLuminanceFreqDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("luminance frequency "),
           data, m_superiors)
        {
            m_ChanNum = data.SafeGet<IDoubleParameter>("DVB Channel Number");
            m_LuminanceFreq = data.SafeGet<IFrequencyParameter>("luminance frequency ");
            m_LuminanceFreqAutoState = data.SafeGet<IBooleanParameter>("luminance frequency auto state");
            m_DataDic = data;
            m_DVBUtilities = new DVBUtilities();
        }

        public override void FirstChange()
        {
            // A direct edit of the luminance frequency turns auto off, so the typed value is not
            // replaced by the table value.
            m_LuminanceFreqAutoState.Value = false;
        }

        public override void Adjust()
        {
            if (m_LuminanceFreqAutoState.Value)
            {
                Hashtable DVBTables = new Hashtable();
                Hashtable ChannelTable = new Hashtable();
                String ChannelTableName = "";

                m_DVBUtilities.GetPlanTable(m_DataDic, ref DVBTables, ref ChannelTableName);

                Double ChanCF, luminance;
                // Channel numbers are rounded up to find the table entry, so 12.1 looks up channel
                // 12 → "Plan.13". A channel missing from the table makes ChannelTable null, and
                // the next line throws.
                int Num = (int)Math.Ceiling(m_ChanNum.Value);
                ChannelTable = (Hashtable)DVBTables[ChannelTableName + "." + Num];
                // ChanCF is read here but is not used in the result.
                ChanCF = (double)ChannelTable[ChannelTableName + "." + Num + "." + DVBUtilities.Name_ChanCF];
                luminance = (double)ChannelTable[ChannelTableName + "." + Num + "." + DVBUtilities.Name_Luminance];
                m_LuminanceFreq.Value = luminance;
            }
        }
    }

    /// <summary>
    /// Dependency for analog CATV Chroma frequency Auto State
    /// </summary>
    public class AnalogCATVChromaFreqAutoStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV CATV Chroma frequency Auto State Dependency
        /// </summary>
        public AnalogCATVChromaFreqAutoStateDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("chroma frequency auto state"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV Chroma frequency search range
    /// </summary>
    public class AnalogCATVChromaSearchRangeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV Chroma frequency search range
        /// </summary>
        public AnalogCATVChromaSearchRangeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("chroma frequency search range"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV Chroma frequency search limit
    /// </summary>
    public class AnalogCATVChromaSearchLimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV Chroma frequency search limit
        /// </summary>
        public AnalogCATVChromaSearchLimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IAmplitudeParameter>("chroma frequency search limit"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV Chroma frequency
    /// </summary>
    public class AnalogCATVChromaFreqDepInfo : DataObjDepInfo
    {
        #region private Variable

        /// <summary>
        /// The chroma frequency is derived from the same plan tables as the luminance frequency.
        /// </summary>
        private IDataDictionary m_DataDic;
        private IDoubleParameter m_ChanNum;
        private IFrequencyParameter m_ChromaFreq;
        private IBooleanParameter m_ChromFreqAutoState;
        private static Type[] m_superiors = new Type[]
        {
            typeof(DVBChanNumDepInfo),
            typeof(DVBChanTableDepInfo),
            typeof(DVBNTSCMTableDepInfo),
            typeof(DVBNTSCJTableDepInfo),
            typeof(DVBPALMTableDepInfo),
            typeof(DVBPALITableDepInfo),
            typeof(DVBPALBGTableDepInfo),
            typeof(DVBPALDKTableDepInfo),            
            typeof(AnalogCATVChromaFreqAutoStateDepInfo)
        };

        private DVBUtilities m_DVBUtilities;

        #endregion

        /// <summary>
        /// Constructor for analog CATV chroma  frequency
        /// </summary>
        public AnalogCATVChromaFreqDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("chroma frequency"),
           data, m_superiors)
        {
            m_ChanNum = data.SafeGet<IDoubleParameter>("DVB Channel Number");
            m_ChromaFreq = data.SafeGet<IFrequencyParameter>("chroma frequency");
            m_ChromFreqAutoState = data.SafeGet<IBooleanParameter>("chroma frequency auto state");
            m_DataDic = data;
            m_DVBUtilities = new DVBUtilities();
        }

        public override void FirstChange()
        {
            // Editing the chroma frequency turns off automatic derivation.
            m_ChromFreqAutoState.Value = false;
        }

        public override void Adjust()
        {
            if (m_ChromFreqAutoState.Value)
            {                
                Hashtable DVBTables = new Hashtable();
                Hashtable ChannelTable = new Hashtable();
                String ChannelTableName = "";

                m_DVBUtilities.GetPlanTable(m_DataDic, ref DVBTables, ref ChannelTableName);

                Double ChanCF,luminance,ChromaOffset;
                int Num = (int)Math.Ceiling(m_ChanNum.Value);
                ChannelTable = (Hashtable)DVBTables[ChannelTableName + "." + Num];
                ChanCF = (double)ChannelTable[ChannelTableName + "." + Num + "." + DVBUtilities.Name_ChanCF];
                luminance = (double)ChannelTable[ChannelTableName + "." + Num + "." + DVBUtilities.Name_Luminance];
                // The chroma offset is stored per plan rather than per channel. For example, a
                // luminance of 55.25e6 with an offset of 3.58e6 gives 58.83e6.
                ChromaOffset = (double)DVBTables[ChannelTableName + "." + DVBUtilities.Name_ChromaOffset];
                m_ChromaFreq.Value = ChromaOffset + luminance;
            }
        }
    }

    /// <summary>
    /// Dependency for analog CATV audio1 frequency Auto State
    /// </summary>
    public class AnalogCATVAudio1FreqAutoStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV audio1 frequency Auto State Dependency
        /// </summary>
        public AnalogCATVAudio1FreqAutoStateDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("audio1 frequency auto state"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV audio1 frequency search range
    /// </summary>
    public class AnalogCATVAudio1SearchRangeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV audio1 frequency search range
        /// </summary>
        public AnalogCATVAudio1SearchRangeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("audio1 frequency search range"),
           data)
        {

        }
    }

    /// <summary>
    /// Dependency for analog CATV audio1 frequency search limit
    /// </summary>
    public class AnalogCATVAudio1SearchLimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for analog CATV audio1 frequency search limit
        /// </summary>
        public AnalogCATVAudio1SearchLimitDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IAmplitudeParameter>("audio1 frequency search limit"),
           data)
        {

        }
    }
}
