/*
 * Groups the parameters used for post-processing code domain results. The constructor creates each
 * parameter object once. Every property then returns that same instance, so values set through a
 * property are seen by anyone else holding the group. No key, limit, default or SCPI command is
 * set here, unlike the similarly named parameters in MeasureSetupStateFactory.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Summary description for CdmaPostParameterGroup.
    /// </summary>
    public class PostProcessParameterGroup
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PostProcessParameterGroup()
        {
            // All objects are built in the constructor, so no property returns null. The enum ones
            // are fixed to their enum type at this point.
            _measType = new EnumParameter<MeasResultsType>(true, null);
            _codeNumber = new IntParameter();
            _codeLength = new IntParameter();
            _pnOffset = new IntParameter();
            _longCodeMask = new DoubleParameter();
            _iqBranch = new EnumParameter<DemodIqBranchType>(true, null);
            _measInterval = new IntParameter();
            _measOffset = new IntParameter();
            _activeSetThreshold = new DoubleParameter();
            _activeSetThresholdAuto = new BooleanParameter();
            // Packed mode and code order are enum parameters that MeasureSetupStateFactory does
            // not create.
            _packedMode = new EnumParameter<DemodBitsPackModeType>(true, null);
            _codeOrder = new EnumParameter<CodeOrderType>(true, null);
            // Base code length, sync start slot and its enable flag are likewise created only in
            // this group.
            _baseCodeLength = new IntParameter();
            _syncStartSlot = new IntParameter();
            _syncStartSlotEnable = new BooleanParameter();
            _walshCodeQOF = new IntParameter();
        }

        /// <summary>
        /// Return MeasType
        /// </summary>
        public IEnumParameter MeasType
        {
            
            // The concrete object is EnumParameter<MeasResultsType>, but callers see only the
            // non-generic interface.
            get { return _measType; }
        }

        /// <summary>
        /// Return CodeNumber
        /// </summary>
        public IIntParameter CodeNumber
        {
            
            get { return _codeNumber; }
        }

        /// <summary>
        /// Return CodeLength
        /// </summary>
        public IIntParameter CodeLength
        {
            
            get { return _codeLength; }
        }

        /// <summary>
        /// Return PnOffset
        /// </summary>
        public IIntParameter PnOffset
        {
           
           get { return _pnOffset; }
        }

        /// <summary>
        /// Return IqBranch
        /// </summary>
        public IEnumParameter IqBranch
        {
            
            get { return _iqBranch; }
        }

        /// <summary>
        /// Return LongCodeMask
        /// </summary>
        public IDoubleParameter LongCodeMask
        {
          
           // As in the setup factory, the mask is a DoubleParameter, which can hold a 42-bit
           // integer mask exactly.
           get { return _longCodeMask; }
        }

        /// <summary>
        /// Return MeasInterval
        /// </summary>
        public IIntParameter MeasInterval
        {
            
            get { return _measInterval; }
        }

        /// <summary>
        /// Return MeasOffset
        /// </summary>
        public IIntParameter MeasOffset
        {
            
            get { return _measOffset; }
        }

        /// <summary>
        /// Return ActiveSetThreshold
        /// </summary>
        public IDoubleParameter ActiveSetThreshold
        {
            
            get { return _activeSetThreshold; }
        }

        /// <summary>
        /// Return ActiveSetThresholdAuto
        /// </summary>
        public IBooleanParameter ActiveSetThresholdAuto
        {
            
            get { return _activeSetThresholdAuto; }
        }

         /// <summary>
        /// Return _packedMode
        /// </summary>
        public IEnumParameter PackedMode
        {
            
            // Backed by EnumParameter<DemodBitsPackModeType>.
            get { return _packedMode; }
        }

        /// <summary>
        /// Return _codeOrder
        /// </summary>
        public IEnumParameter CodeOrder
        {
            
            // Backed by EnumParameter<CodeOrderType>.
            get { return _codeOrder; }
        }

        /// <summary>
        /// Return base code length
        /// </summary>
        public IIntParameter BaseCodeLength
        {
            
            get { return _baseCodeLength; }
        }

        /// <summary>
        /// Return _ synchronous start slot
        /// </summary>
        public IIntParameter SyncStartSlot
        {
           
           // Returns the start slot value only; the separate boolean created alongside it is held
           // in its own field.
           get { return _syncStartSlot; }
        }

        /// <summary>
        /// Return _walshQOFmode
        /// </summary>
        public IIntParameter WalshcodeQOF
        {
            
            // The property name is spelled WalshcodeQOF, differing in case from the field.
            get { return _walshCodeQOF; }
        }
   
        #region Member
        /// <summary>
        /// Each field is assigned once in the constructor and never reassigned in the code shown,
        /// so the property getters always return the same objects.
        /// </summary>
        private IEnumParameter _measType;
        private IIntParameter _codeNumber;
        private IIntParameter _codeLength;
        private IIntParameter _pnOffset;
        private IEnumParameter _iqBranch;
        private IDoubleParameter _longCodeMask;
        private IIntParameter _measInterval;
        private IIntParameter _measOffset;
        private IDoubleParameter _activeSetThreshold;
        private IBooleanParameter _activeSetThresholdAuto;
        private IEnumParameter _packedMode;
        private IEnumParameter _codeOrder;
        private IIntParameter _baseCodeLength;
        private IIntParameter _syncStartSlot;
        private IBooleanParameter _syncStartSlotEnable;
        private IIntParameter _walshCodeQOF;
        #endregion
    }
}
