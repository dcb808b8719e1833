/*
 * Holds one typed parameter object for each post-processing setting: boolean parameters, enum
 * parameters bound to specific enum types, and int, double and frequency parameters for numeric
 * values. The constructor creates all thirty-nine objects, and each get-only property returns the
 * same instance every time. Callers therefore read and change settings through that shared object
 * rather than by replacing it. Many property names match keys in RLNameStringInput, while some,
 * such as InternalPreamp, IFGainAuto, CodeOrder and SubType, have no key there.
 */
using Keysight.SA.Data;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Types;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLPostProcessParameterGroup
    {
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;

        private IEnumParameter m_MeasType;
        private IIntParameter m_WalshCodeLength;
        private IIntParameter m_WalshCodeNum;
        private IEnumParameter m_IQBranch;

        private IDoubleParameter m_MeasInterval;
        private IDoubleParameter m_MeasOffset;
        private IEnumParameter m_SyncType;

        /// <summary>
        /// The long code masks are double parameters, like the interval and offset above.
        /// </summary>
        private IDoubleParameter m_ILongCodeMask;
        private IDoubleParameter m_QLongCodeMask;

        /// <summary>
        /// A selection enum plus per-channel booleans. The Sub01 and Sub23 sets are separate
        /// objects, so changing one set leaves the other unchanged.
        /// </summary>
        private IEnumParameter m_ActiveCodeChannel;
        private IBooleanParameter m_PilotRRIChan;
        private IBooleanParameter m_Sub01DRCChan;
        private IBooleanParameter m_Sub01ACKChan;
        private IBooleanParameter m_Sub01DataChan;

        private IBooleanParameter m_Sub23PilotChan;
        private IBooleanParameter m_Sub23DRCChan;
        private IBooleanParameter m_Sub23RRIChan;
        private IBooleanParameter m_Sub23ACKDSCChan;
        private IBooleanParameter m_Sub23AuxPilotChan;
        /// <summary>
        /// Unlike the other Sub23 members, the data channel is an enum parameter over DataPreDefine
        /// rather than a boolean.
        /// </summary>
        private IEnumParameter m_Sub23DataChan;

        /// <summary>
        /// The start slot and its flag are separate objects, and nothing in this class ties the
        /// slot value to the flag.
        /// </summary>
        private IIntParameter m_SyncStartSlot;
        private IBooleanParameter m_SyncStartFlag;

        private IIntParameter m_CaptureInterval;
        private IEnumParameter m_Spcetrum;
        private IEnumParameter m_PackedMode;
        private IDoubleParameter m_FilterAlpha;
        /// <summary>
        /// A frequency-typed parameter, the only one of its kind in the group.
        /// </summary>
        private IFrequencyParameter m_ChipRate;

        private IDoubleParameter m_ActiveSetThreshold;
        private IEnumParameter m_FreqErrTolerance;

        private IBooleanParameter m_FreqCompensation;
        private IBooleanParameter m_PhaseCompensation;

        /// <summary>
        /// ActiveThresholdAuto is a separate boolean from ActiveSetThreshold, and this class does
        /// not link the two.
        /// </summary>
        private IBooleanParameter m_ActiveThresholdAuto;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFGainState;

        private IEnumParameter m_CodeOrder;
        private IBooleanParameter m_IQCombined;

        private IEnumParameter m_SubType;

        /// <summary>
        /// Assigns every field exactly once, so no property returns null after construction. Each
        /// enum parameter is bound to its enum type through the generic argument, and a new group
        /// starts with whatever defaults those parameter classes supply.
        /// </summary>
        public RLPostProcessParameterGroup()
        {
            m_InternalPreamp            = new BooleanParameter();
            // The only enum parameter constructed with false rather than true; what that argument
            // controls is defined by EnumParameter itself.
            m_InternalPreampBand        = new EnumParameter<PreampBand>(false);
            m_MeasType                  = new EnumParameter<RLMeasType>(true);
            m_WalshCodeLength           = new IntParameter();
            m_WalshCodeNum              = new IntParameter();
            m_IQBranch                  = new EnumParameter<RLIQBranch>(true);
            m_MeasInterval              = new DoubleParameter();
            m_MeasOffset                = new DoubleParameter();
            m_SyncType                  = new EnumParameter<RLSyncType>(true);
            m_ILongCodeMask             = new DoubleParameter();
            m_QLongCodeMask             = new DoubleParameter();
            m_ActiveCodeChannel         = new EnumParameter<RLActiveCodeChan>(true);
            m_PilotRRIChan              = new BooleanParameter();
            m_Sub01DRCChan              = new BooleanParameter();
            m_Sub01ACKChan              = new BooleanParameter();
            m_Sub01DataChan             = new BooleanParameter();
            m_Sub23PilotChan            = new BooleanParameter();
            m_Sub23DRCChan              = new BooleanParameter();
            m_Sub23RRIChan              = new BooleanParameter();
            m_Sub23ACKDSCChan           = new BooleanParameter();
            m_Sub23AuxPilotChan         = new BooleanParameter();
            m_Sub23DataChan             = new EnumParameter<DataPreDefine>(true);
            m_SyncStartSlot             = new IntParameter();
            m_CaptureInterval           = new IntParameter();
            m_Spcetrum                  = new EnumParameter<Spectrum>(true);
            m_PackedMode                = new EnumParameter<PackedMode>(true);
            m_FilterAlpha               = new DoubleParameter();
            m_ChipRate                  = new FrequencyParameter();
            m_ActiveSetThreshold        = new DoubleParameter();
            m_FreqErrTolerance          = new EnumParameter<RLFreqTolerance>(true);
            m_FreqCompensation          = new BooleanParameter();
            m_PhaseCompensation         = new BooleanParameter();
            m_SyncStartFlag             = new BooleanParameter();
            m_ActiveThresholdAuto       = new BooleanParameter();
            m_IFGainAuto                = new BooleanParameter();
            m_IFGainState               = new BooleanParameter();
            m_CodeOrder                 = new EnumParameter<CodeOrder>(true);
            m_IQCombined                = new BooleanParameter();
            // SubType binds to the physical-layer subtype enum. The Sub01 and Sub23 channel flags
            // above are held independently of it, so this class does not enforce which set matches
            // the chosen subtype.
            m_SubType                   = new EnumParameter<Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType>(true);
        }

        /// <summary>
        /// Each property returns the field reference itself, so changes made through it are seen by
        /// every other holder of this group. There are no setters, so the object behind a property
        /// cannot be swapped after construction.
        /// </summary>
        public IBooleanParameter InternalPreamp { get { return m_InternalPreamp; } }
        public IEnumParameter InternalPreampBand { get { return m_InternalPreampBand; } }
        public IEnumParameter MeasType { get { return m_MeasType; } }
        public IIntParameter WalshCodeLength { get { return m_WalshCodeLength; } }
        public IIntParameter WalshCodeNum { get { return m_WalshCodeNum; } }
        public IEnumParameter IQBranch { get { return m_IQBranch; } }
        public IDoubleParameter MeasInterval { get { return m_MeasInterval; } }
        public IDoubleParameter MeasOffset { get { return m_MeasOffset; } }
        public IEnumParameter SyncType { get { return m_SyncType; } }
        public IDoubleParameter ILongCodeMask { get { return m_ILongCodeMask; } }
        public IDoubleParameter QLongCodeMask { get { return m_QLongCodeMask; } }
        public IEnumParameter ActiveCodeChannel { get { return m_ActiveCodeChannel; } }
        public IBooleanParameter PilotRRIChan { get { return m_PilotRRIChan; } }
        public IBooleanParameter Sub01DRCChan { get { return m_Sub01DRCChan; } }
        public IBooleanParameter Sub01ACKChan { get { return m_Sub01ACKChan; } }
        public IBooleanParameter Sub01DataChan { get { return m_Sub01DataChan; } }
        public IBooleanParameter Sub23RRIChan { get { return m_Sub23RRIChan; } }
        public IBooleanParameter Sub23ACKDSCChan { get { return m_Sub23ACKDSCChan; } }
        public IBooleanParameter Sub23AuxPilotChan { get { return m_Sub23AuxPilotChan; } }
        public IEnumParameter Sub23DataChan { get { return m_Sub23DataChan; } }
        public IIntParameter SyncStartSlot { get { return m_SyncStartSlot; } }
        public IBooleanParameter SyncStartFlag { get { return m_SyncStartFlag; } }
        public IIntParameter CaptureInterval { get { return m_CaptureInterval; } }
        /// <summary>
        /// The property keeps the Spcetrum spelling used by the matching RLNameStringInput key.
        /// </summary>
        public IEnumParameter Spcetrum { get { return m_Spcetrum; } }
        public IEnumParameter PackedMode { get { return m_PackedMode; } }
        public IDoubleParameter FilterAlpha { get { return m_FilterAlpha; } }
        public IFrequencyParameter ChipRate { get { return m_ChipRate; } }
        public IDoubleParameter ActiveSetThreshold { get { return m_ActiveSetThreshold; } }
        public IEnumParameter FreqErrTolerance { get { return m_FreqErrTolerance; } }
        public IBooleanParameter FreqCompensation { get { return m_FreqCompensation; } }
        public IBooleanParameter PhaseCompensation { get { return m_PhaseCompensation; } }
        public IBooleanParameter ActiveThresholdAuto { get { return m_ActiveThresholdAuto; } }
        public IBooleanParameter IFGainAuto { get { return m_IFGainAuto; } }
        public IBooleanParameter IFGainState { get { return m_IFGainState; } }
        public IEnumParameter CodeOrder { get { return m_CodeOrder; } }
        public IBooleanParameter IQCombined { get { return m_IQCombined; } }
        /// <summary>
        /// Sub23DRCChan and Sub23PilotChan are listed after the other properties but behave the
        /// same way.
        /// </summary>
        public IBooleanParameter Sub23DRCChan { get { return m_Sub23DRCChan; } }
        public IBooleanParameter Sub23PilotChan { get { return m_Sub23PilotChan; } }
        public IEnumParameter SubType { get { return m_SubType; } }
    }
}
