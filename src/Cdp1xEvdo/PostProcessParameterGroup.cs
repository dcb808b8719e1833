/*
 * Builds and holds one set of parameter objects for post-processing: measurement and channel type,
 * code and branch selection, interval and offset counts, modulation and preamble settings,
 * thresholds, chip rate, flags and ordering. The constructor creates each object, and each
 * read-only property hands back that same stored instance. Every caller that reads a property
 * therefore shares one parameter and sees changes made through it. Enum parameters are typed by
 * their enum, and MeasPreset is exposed as the concrete ImmediateAction rather than an interface.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Application.CDMA1XEVDO;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// 
    /// </summary>
    public class PostProcessParameterGroup
    {
        /// <summary>
        /// Fields are private and are set only in the constructor. Each is filled with a newly
        /// created object, so none is null once construction ends.
        /// </summary>
        private IEnumParameter m_measType;
        private IEnumParameter m_chanType;
        private IIntParameter m_WalshCodeNum;
        private IEnumParameter m_IQBranch;
        private IIntParameter m_MeasInterval;
        private IIntParameter m_MeasOffset;
        private IIntParameter m_PNOffset;
        private IIntParameter m_SyncStartSlot;
        private IEnumParameter m_DataModScheme;
        private IIntParameter m_PreambleLength;
        private IEnumParameter m_ActiveDataChannel;
        private IIntParameter m_CaptureInterval;
        private IBooleanParameter m_DemodBitsTriState;
		/// <summary>
		/// Spcetrum keeps the spelling of the NameStringInput key, while the enum it is built on is
		/// named Spectrum.
		/// </summary>
		private IEnumParameter m_Spcetrum;
        // For RL 
		private ImmediateAction m_MeasPreset;
        private IDoubleParameter m_ActiveSetThreshold;
        private IDoubleParameter m_FilterAlpha;
        // For FL
        private IFrequencyParameter m_ChipRate;
        /// <summary>
        /// IFGainAuto and IFGainState are two independent Boolean parameters, and nothing in this
        /// class keeps one in step with the other.
        /// </summary>
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGainState;
        private IBooleanParameter m_SyncStartFlag;
        private IBooleanParameter m_PreambleSetFlag;
        private IBooleanParameter m_ActiveSetFlag;
        private IBooleanParameter m_IQCombined;

        /// <summary>
        /// The MacPosition field is exposed through the property MacPos.
        /// </summary>
        private IEnumParameter m_CodeOrder;
        private IEnumParameter m_SubType;
        private IEnumParameter m_MacPosition;

        /// <summary>
        /// 
        /// </summary>
        public PostProcessParameterGroup()
        {
            // Each EnumParameter takes its generic enum as the type of its values, and all are
            // created with the same two arguments, true and null.
            m_measType = new EnumParameter<MeasResultsType>(true, null);
            m_chanType = new EnumParameter<BurstType>(true, null);
            // Integer parameters are built with no arguments, so no range or default value is set
            // in this class.
            m_WalshCodeNum = new IntParameter();
            m_IQBranch = new EnumParameter<IQBranch>(true, null);
            m_MeasInterval = new IntParameter();
            m_MeasOffset = new IntParameter();
            m_PNOffset = new IntParameter();
            m_SyncStartSlot = new IntParameter();
            m_DataModScheme = new EnumParameter<DataModSchemeType>(true, null);
            m_PreambleLength = new IntParameter();
            m_ActiveDataChannel = new EnumParameter<ActiveDataChannel>(true, null);
            m_CaptureInterval = new IntParameter();
            m_DemodBitsTriState = new BooleanParameter();
            m_Spcetrum = new EnumParameter<Spectrum>(true, null);
            m_ActiveDataChannel = new EnumParameter<ActiveDataChannel>(true, null);

            m_MeasPreset = new ImmediateAction();
            // Double and frequency parameters are also built without arguments, so any limits or
            // defaults come from the parameter classes or from callers.
            m_ActiveSetThreshold = new DoubleParameter();
            m_FilterAlpha = new DoubleParameter();
            m_ChipRate = new FrequencyParameter();
            // Each Boolean parameter is a distinct object even where several flags are built in a
            // row, so setting one flag leaves the others unchanged.
            m_IFGainAuto = new BooleanParameter();
            m_IFGainState = new BooleanParameter();
            m_SyncStartFlag = new BooleanParameter();
            m_PreambleSetFlag = new BooleanParameter();
            m_ActiveSetFlag = new BooleanParameter();
            m_IQCombined = new BooleanParameter();

            // EVDO SubType
            m_SubType = new EnumParameter<Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType>(true, null);

            m_CodeOrder = new EnumParameter<CodeOrder>(true, null);
            m_MacPosition = new EnumParameter<MacPosition>(true, null);
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumParameter MeasType
        {
            // Returns the stored instance itself, not a copy, so a value set through it is visible
            // to every other holder of this group.
            get { return m_measType; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumParameter ChanType
        {
            get { return m_chanType; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter WalshCodeNum
        {
            get { return m_WalshCodeNum; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumParameter IQBranch
        {
            get { return m_IQBranch; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter MeasInterval
        {
            get { return m_MeasInterval; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter MeasOffset
        {
            get { return m_MeasOffset; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter PNOffset
        {
            get { return m_PNOffset; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter SyncStartSlot
        {
            get { return m_SyncStartSlot; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumParameter DataModScheme
        {
            get { return m_DataModScheme; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter PreambleLength
        {
            get { return m_PreambleLength; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumParameter ActiveDataChannel
        {
            get { return m_ActiveDataChannel; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IIntParameter CaptureInterval
        {
            get { return m_CaptureInterval; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IBooleanParameter DemodBitsTriState
        {
            get { return m_DemodBitsTriState; }
        }

		/// <summary>
		/// 
		/// </summary>
		public IEnumParameter Spcetrum
		{
			// As with the other getters, there is no setter, so callers change the value inside
			// the parameter and cannot replace the object.
			get { return m_Spcetrum; }
		}

		/// <summary>
        /// 
        /// </summary>
        public IDoubleParameter ActiveSetThreshold
        {
            get { return m_ActiveSetThreshold; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IDoubleParameter FilterAlpha
        {
            get { return m_FilterAlpha; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IFrequencyParameter ChipRate
        {
            get { return m_ChipRate; }
        }

		/// <summary>
		/// 
		/// </summary>
		public ImmediateAction MeasPreset
		{
			// Returns the single action object built in the constructor, so every caller triggers
			// the same instance.
			get { return m_MeasPreset; }
		}

		/// <summary>
		/// 
		/// </summary>
		public IBooleanParameter IFGainAuto
        {
            get { return m_IFGainAuto; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IBooleanParameter IFGainState
        {
            get { return m_IFGainState; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IBooleanParameter SyncStartFlag
        {
            get { return m_SyncStartFlag; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IBooleanParameter PreambleSetFlag
        {
            get { return m_PreambleSetFlag; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IBooleanParameter ActiveSetFlag
        {
            get { return m_ActiveSetFlag; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IBooleanParameter IQCombined
        {
            get { return m_IQCombined; }
        }

        /// <summary>
        /// CodeOrder, IQBranch and ActiveDataChannel share their names with the enum types they
        /// wrap. The constructor's type arguments still resolve to the enum types, because only
        /// types are looked up in that position.
        /// </summary>
        public IEnumParameter CodeOrder
        {
            get { return m_CodeOrder; }
        }
        /// <summary>
        /// 
        /// </summary>
        public IEnumParameter SubType
        {
            get { return m_SubType; }
        }

        /// <summary>
        /// The name MacPos differs from both the field and the MacPosition key text, so a lookup by
        /// key text does not match this property name.
        /// </summary>
        public IEnumParameter MacPos
        {
            get { return m_MacPosition; }
        }
    }
}
