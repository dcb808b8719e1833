using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{

    #region Basic Peak Power dependency info

    /// <summary>
    /// DependencyInfo for Basic Peak Power's parameters.
    /// </summary>
    internal class PeakPowerMarginDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This tracks the peak power margin so that other rules can list it as a supporter. It
        /// adds no adjustment of its own.
        /// </summary>
        public PeakPowerMarginDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Peak Power Margin"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Peak Power's parameters.
    /// </summary>
    internal class PeakPowerMarginOffsetStateDepInfo : DataObjDepInfo
    {
        public PeakPowerMarginOffsetStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Peak Power Margin Offset State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Peak Power's parameters.
    /// </summary>
    internal class MaxMixerLevelDepInfo : DataObjDepInfo
    {
        public MaxMixerLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("Max Mixer Level"), data)
        {
        }
    }
    #endregion

    #region Trigger Timeout dependency info

    /// <summary>
    /// DependencyInfo for Trigger Timeout Time parameter.
    /// </summary>
    internal class TriggerTimeoutDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This tracks the trigger timeout value for dependency purposes only and has no clamping
        /// or enabling logic.
        /// </summary>
        public TriggerTimeoutDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("Trigger Timeout"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Trigger Timeout State parameter.
    /// </summary>
    internal class TriggerTimeoutStateDepInfo : DataObjDepInfo
    {
        public TriggerTimeoutStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Trigger Timeout State"), data)
        {
        }
    }

    #endregion

    #region List Sequencer dependency info

    /// <summary>
    /// DependencyInfo for List Seq Include Source parameter.
    /// </summary>
    internal class IncludeSourceInSequenceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Internal source controller interface object.
        /// </summary>
        private IInternalSourceCtrl m_InternalSrcCtrl;

        /// <summary>
        /// Include source parameter object.
        /// </summary>
        private IEnumParameter m_IncludeSource;

        /// <summary>
        /// Source list sequence local control parameter.
        /// </summary>
        private IBooleanParameter m_SrcListSeqLocalControl;
        
        /// <summary>
        /// Construct an include source in sequence dependancy info.
        /// </summary>
        /// <param name="data">Container data dictionary.</param>
        /// <param name="iIntSrcCtrl">Internal source control object.</param>
        public IncludeSourceInSequenceDepInfo(IDataDictionary data, IInternalSourceCtrl iIntSrcCtrl)
            : base(data.SafeGet<IEnumParameter>("Include Source"), data, sups)
        {
            // Without an internal source controller there is no list-sequencer source to include.
            // The local-control field then stays null, and Adjust keeps Include Source disabled.
            if (iIntSrcCtrl != null)
            {
                this.m_InternalSrcCtrl = iIntSrcCtrl;
                // The cast fails with InvalidCastException if the controller's ListSeqLocalControl
                // entry is not a boolean parameter.
                this.m_SrcListSeqLocalControl = (IBooleanParameter)this.m_InternalSrcCtrl.DataDictionary["ListSeqLocalControl"];
            }

            // The base class holds the Include Source parameter as the external object; a typed
            // reference is kept here to avoid casting on every change.
            this.m_IncludeSource = (IEnumParameter)this._externalObj;
        }
        
        /// <summary>
        /// This function is called the FIRST TIME the DataObject is changed.  It can be used to program
        ///    values in accordance to an interdependent  parameter
        /// </summary>
        public override void FirstChange()
        {
            // The base bookkeeping runs first, so the local-control update follows the framework's
            // change handling.
            base.FirstChange();

            // Local control is only driven when a source controller exists, because the field is
            // null otherwise.
            if (this.m_InternalSrcCtrl != null)
            {
                // When the Include Source parameter changes, set the local ctrl parameter to 
                // opposite of include source param b/c it can't be on if we are including the source.
                this.m_SrcListSeqLocalControl.Value = ((YesNo)this.m_IncludeSource.Value == YesNo.No);
            }
        }

        /// <summary>
        /// Disable or enable the include source param based on whether the list sequencer is on or off.
        /// </summary>
        public override void Adjust()
        {
            // The base adjustment runs before the enable state is decided here.
            base.Adjust();

            if (this.m_InternalSrcCtrl != null)
            {
                // If the List Sequencer State is OFF then we should 
                // disable the Include Source param as per measurement requirement.
                bool listSeqState = ((IBooleanParameter)this.m_InternalSrcCtrl.DataDictionary["ListSeqState"]).Value;
                // The list sequencer state is read fresh on each Adjust rather than cached. Its
                // dependency info is registered as a supporter, so a change to it triggers this
                // method.
                if (!listSeqState)
                {
                    // The value is forced to No before the parameter is disabled. This stops a
                    // hidden Yes from surviving while the sequencer is off.
                    this.m_IncludeSource.Value = YesNo.No;
                    this.m_IncludeSource.Enabled = false;

                    // When this is disabled, set the local ctrl parameter to "ON".
                    this.m_SrcListSeqLocalControl.Value = true;
                }
                else
                {
                    // With the sequencer on, the user choice is kept and only the enable state and
                    // local control are refreshed.
                    this.m_IncludeSource.Enabled = true;

                    // Set the local ctrl parameter to opposite of include source param
                    this.m_SrcListSeqLocalControl.Value = ((YesNo)this.m_IncludeSource.Value == YesNo.No);
                }
            }
            else
            {
                // Without a source controller, Include Source can never be enabled.
                this.m_IncludeSource.Enabled = false;
            }
        }

        /// <summary>
        /// Supporting dependancy type.
        /// </summary>
        private static System.Type[] sups = new System.Type[] { typeof(BriroDor.InternalSource.SourceListSeqStateDepInfo) };
    }
    #endregion

    #region List Sequecer Results dependency info

   
    /// <summary>
    /// DependencyInfo for Abort on Limit Fail parameter.
    /// </summary>
    internal class AbortOnLimitFailDepInfo : DataObjDepInfo
    {
        public AbortOnLimitFailDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Abort On Limit Fail"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Abort on Error parameter.
    /// </summary>
    internal class AbortOnErrorDepInfo : DataObjDepInfo
    {
        public AbortOnErrorDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Abort On Error"), data)
        {
        }
    }

    #endregion

    #region List Sequencer Trigger dependency info

    /// <summary>
    /// DependencyInfo for List Seq RF Burst Trig Slope parameter.
    /// </summary>
    internal class RfBurstTrigSlopeDepInfo : DataObjDepInfo
    {
        public RfBurstTrigSlopeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq RF Burst Trig Slope"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Video Trig Slope parameter.
    /// </summary>
    internal class VideoTrigSlopeDepInfo : DataObjDepInfo
    {
        public VideoTrigSlopeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq Video Trig Slope"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext1 Trig Level parameter.
    /// </summary>
    internal class Ext1TrigLevelDepInfo : DataObjDepInfo
    {
        public Ext1TrigLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("List Seq Ext1 Trig Level"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext1 Trig Slope parameter.
    /// </summary>
    internal class Ext1TrigSlopeDepInfo : DataObjDepInfo
    {
        public Ext1TrigSlopeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq Ext1 Trig Slope"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext2 Trig Level parameter.
    /// </summary>
    internal class Ext2TrigLevelDepInfo : DataObjDepInfo
    {
        public Ext2TrigLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("List Seq Ext2 Trig Level"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext2 Trig Slope parameter.
    /// </summary>
    internal class Ext2TrigSlopeDepInfo : DataObjDepInfo
    {
        public Ext2TrigSlopeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq Ext2 Trig Slope"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext3 Trig Level parameter.
    /// </summary>
    internal class Ext3TrigLevelDepInfo : DataObjDepInfo
    {
        public Ext3TrigLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("List Seq Ext3 Trig Level"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext3 Trig Slope parameter.
    /// </summary>
    internal class Ext3TrigSlopeDepInfo : DataObjDepInfo
    {
        public Ext3TrigSlopeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq Ext3 Trig Slope"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext4 Trig Level parameter.
    /// </summary>
    internal class Ext4TrigLevelDepInfo : DataObjDepInfo
    {
        public Ext4TrigLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("List Seq Ext4 Trig Level"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Ext4 Trig Slope parameter.
    /// </summary>
    internal class Ext4TrigSlopeDepInfo : DataObjDepInfo
    {
        public Ext4TrigSlopeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq Ext4 Trig Slope"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Trig Holdoff State parameter.
    /// </summary>
    internal class TrigHoldoffStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This registers the holdoff state so that it takes part in dependency tracking. The
        /// holdoff time dependency info writes to this state.
        /// </summary>
        public TrigHoldoffStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("List Seq Trig Holdoff State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Trig Holdoff Type parameter.
    /// </summary>
    internal class TrigHoldoffTypeDepInfo : DataObjDepInfo
    {
        public TrigHoldoffTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq Trig Holdoff Type"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Trig Holdoff Time parameter.
    /// </summary>
    internal class TrigHoldoffTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Trigger holdoff state parameter.
        /// </summary>
        private IBooleanParameter m_trigHoldoffState;

        /// <summary>
        /// Construct a trig holdoff time dependancy info.
        /// </summary>
        /// <param name="data">Container data dictionary.</param>
        public TrigHoldoffTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>("List Seq Trig Holdoff Time"), data)
        {
            // The holdoff state parameter is fetched once at construction and is reused on every
            // first change of the holdoff time.
            this.m_trigHoldoffState = data.SafeGet<IBooleanParameter>("List Seq Trig Holdoff State");
        }

        /// <summary>
        /// When the object changes this function is called
        /// </summary>
        public override void FirstChange()
        {
            // Editing the holdoff time implies the user wants holdoff. The state is switched on
            // only if it is currently off, so an already-on state is not written again.
            if (!this.m_trigHoldoffState.Value)
            {
                this.m_trigHoldoffState.Value = true;
            }
        }
    }

    #endregion

    #region List Sequencer Measurement dependency info

    /// <summary>
    /// DependencyInfo for List Seq IF Gain parameter.
    /// </summary>
    internal class IfGainDepInfo : DataObjDepInfo
    {
        public IfGainDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("List Seq IF Gain"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for List Seq Init Preparing State parameter.
    /// </summary>
    internal class InitPreparingStateDepInfo : DataObjDepInfo
    {
        public InitPreparingStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("List Seq Init Preparing State"), data)
        {
        }
    }

    #endregion

    #region Basic Phase Frequency Error dependency info

    /// <summary>
    /// DependencyInfo for Basic Phase Frequency Error's parameters.
    /// </summary>
    internal class BasicPhaseFreqErrorDigitalIFBWDepInfo : DataObjDepInfo
    {
        public BasicPhaseFreqErrorDigitalIFBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Basic Phase Frequency Error Digital IF BW"), data)
        {
        }
    }

    #endregion

    #region Basic Discrete Power vs Time dependency info

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT Measurement Type parameter.
    /// </summary>
    internal class BasicDiscretePAvTMeasTypeDepInfo : DataObjDepInfo
    {
        public BasicDiscretePAvTMeasTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Basic Discrete PAvT Measurement Type"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT Filter Type parameter.
    /// </summary>
    internal class BasicDiscretePAvTFilterTypeDepInfo : DataObjDepInfo
    {
        public BasicDiscretePAvTFilterTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Basic Discrete PAvT Filter Type"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT's Common Filter Type parameter.
    /// </summary>
    internal class BasicDiscretePAvTCommonFilterTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This looks up the shared "Filter Type" entry, not a PAvT-prefixed key. Any measurement
        /// using that entry shares this dependency.
        /// </summary>
        public BasicDiscretePAvTCommonFilterTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Filter Type"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT's Common Filter BW parameter.
    /// </summary>
    internal class BasicDiscretePAvTCommonFilterBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This looks up the shared "Filter BW" entry, not a PAvT-prefixed key.
        /// </summary>
        public BasicDiscretePAvTCommonFilterBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Filter BW"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT's Common Filter Alpha parameter.
    /// </summary>
    internal class BasicDiscretePAvTCommonFilterAlphaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This looks up the shared "Filter Alpha" entry, not a PAvT-prefixed key.
        /// </summary>
        public BasicDiscretePAvTCommonFilterAlphaDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("Filter Alpha"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT Step Count parameter.
    /// </summary>
    internal class BasicDiscretePAvTStepCountDepInfo : DataObjDepInfo
    {
        public BasicDiscretePAvTStepCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT Interval Center Time parameter array.
    /// </summary>
    internal class BasicDiscretePAvTIntervalCenterTimeDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Parameter-array dependency infos are built from the array alone; the data dictionary is
        /// not passed to the base.
        /// </summary>
        public BasicDiscretePAvTIntervalCenterTimeDepInfo(IDataDictionary data) : base(data.SafeGet<IParameterArray>("Basic Discrete PAvT Interval Center Time")) { }
    }

    /// <summary>
    /// DependencyInfo for Basic Discrete PAvT Interval Width parameter array.
    /// </summary>
    internal class BasicDiscretePAvTIntervalWidthDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// This is the same array-based pattern as the interval center time, so width and center
        /// time are tracked as separate arrays.
        /// </summary>
        public BasicDiscretePAvTIntervalWidthDepInfo(IDataDictionary data) : base(data.SafeGet<IParameterArray>("Basic Discrete PAvT Interval Width")) { }
    }

    #endregion

    #region Basic FreqError Quality dependency info

    /// <summary>
    /// DependencyInfo for Basic Freq Error Limit parameter.
    /// </summary>
    internal class BasicFreqErrorLimitDepInfo : DataObjDepInfo
    {
        public BasicFreqErrorLimitDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("Basic Freq Error Limit"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic Freq Error Limit State parameter.
    /// </summary>
    internal class BasicFreqErrorLimitStateDepInfo : DataObjDepInfo
    {
        public BasicFreqErrorLimitStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Basic Freq Error Limit State"), data)
        {
        }
    }

    #endregion

    #region Basic IQ Data dependency info

    /// <summary>
    /// DependencyInfo for Basic IQ Data Measurement Type parameter.
    /// </summary>
    internal class BasicIQDataMeasTypeDepInfo : DataObjDepInfo
    {
        public BasicIQDataMeasTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Basic IQ Data Measurement Type"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic IQ Data Digital IF BW parameter.
    /// </summary>
    internal class BasicIQDataDigitalIFBWDepInfo : DataObjDepInfo
    {
        public BasicIQDataDigitalIFBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Basic IQ Data Digital IF BW"), data)
        {
        }
    }

    #endregion

    #region Basic IQ Waveform dependency info

    /// <summary>
    /// DependencyInfo for Simulation State parameter.
    /// </summary>
    internal class SimulationStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This tracks the simulation state for dependency ordering only.
        /// </summary>
        public SimulationStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Simulation State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Simulation File Type parameter.
    /// </summary>
    internal class SimulationFileTypeDepInfo : DataObjDepInfo
    {
        public SimulationFileTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Simulation File Type"), data)
        {
        }
    }

    #endregion

    #region Basic Multi Capture IQ Waveform dependency info

    /// <summary>
    /// DependencyInfo for Re-Adjust IFBW State parameter.
    /// </summary>
    internal class ReAdjustIFBWStateDepInfo : DataObjDepInfo
    {
        public ReAdjustIFBWStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Re-Adjust IFBW State"), data)
        {
        }
    }

    #endregion

    #region Overlapped Spectrum Data dependency info

    /// <summary>
    /// DependencyInfo for Overlap Acquistion State parameter.
    /// </summary>
    internal class OverlapAcqStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This tracks the overlap acquisition state for dependency purposes only. The key string
        /// must match the dictionary entry exactly, spelling included.
        /// </summary>
        public OverlapAcqStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Overlap Acquistion State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Overlap Spectrum State parameter.
    /// </summary>
    internal class OverlapSpectrumStateDepInfo : DataObjDepInfo
    {
        public OverlapSpectrumStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Overlapped Spectrum State"), data)
        {
        }
    }
    #endregion

    #region Basic TxPower dependency info

    /// <summary>
    /// DependencyInfo for Basic TxPower Upper limit.
    /// </summary>
    internal class BasicTxPowerUpperLimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This tracks the upper limit for dependency purposes only. No ordering against the lower
        /// limit is enforced here.
        /// </summary>
        public BasicTxPowerUpperLimitDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Basic TxPower Upper Limit"), data)
        {
        }
    }


    /// <summary>
    /// DependencyInfo for Basic TxPower Lower limit.
    /// </summary>
    internal class BasicTxPowerLowerLimitDepInfo : DataObjDepInfo
    {
        public BasicTxPowerLowerLimitDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("Basic TxPower Lower Limit"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower Upper limit state.
    /// </summary>
    internal class BasicTxPowerUpperLimitStateDepInfo : DataObjDepInfo
    {
        public BasicTxPowerUpperLimitStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Basic TxPower Upper Limit State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower Lower limit state.
    /// </summary>
    internal class BasicTxPowerLowerLimitStateDepInfo : DataObjDepInfo
    {
        public BasicTxPowerLowerLimitStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Basic TxPower Lower Limit State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower None Digital IF BW parameter.
    /// </summary>
    internal class BasicTxPowerNoneDigitalIFBWDepInfo : DataObjDepInfo
    {
        public BasicTxPowerNoneDigitalIFBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Basic TxPower None Digital IF BW"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower None Filter Type parameter.
    /// </summary>
    internal class BasicTxPowerNoneFilterTypeDepInfo : DataObjDepInfo
    {
        public BasicTxPowerNoneFilterTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Basic TxPower None Filter Type"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower None Filter BW parameter.
    /// </summary>
    internal class BasicTxPowerNoneFilterBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The basic TxPower IF BW parameter.
        /// </summary>
        private IFrequencyParameter m_BasicTxPowerNoneIFBW;

        /// <summary>
        /// The basic TxPower IF Filter BW parameter.
        /// </summary>
        private IFrequencyParameter m_BasicTxPowerNoneFilterBW;

        /// <summary>
        /// The TxPowerNone Filter Type parameter.
        /// </summary>
        private IEnumParameter m_BasicTxPowerNoneFilterType;

        /// <summary>
        ///  Constructor.
        /// </summary>
        public BasicTxPowerNoneFilterBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Basic TxPower None Filter BW"), data, sups)
        {
            // The IF BW is read on every Adjust to set the filter BW upper bound.
            this.m_BasicTxPowerNoneIFBW = this._data.SafeGet<IFrequencyParameter>("Basic TxPower None Digital IF BW");
            this.m_BasicTxPowerNoneFilterBW = this._data.SafeGet<IFrequencyParameter>("Basic TxPower None Filter BW");
            // The filter type decides whether the filter BW is editable at all.
            this.m_BasicTxPowerNoneFilterType = this._data.SafeGet<IEnumParameter>("Basic TxPower None Filter Type");
        }

        /// <summary>
        /// Limits the filter BW to the IF BW and disables it for the Flattop filter type.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            bool enabled = this.m_BasicTxPowerNoneFilterBW.Enabled;
            // The enabled state is saved and briefly forced on so the new MaxValue is applied to
            // an enabled parameter. It is then restored; the filter-type branch below sets the
            // final enabled state either way.
            this.m_BasicTxPowerNoneFilterBW.Enabled = true;
            // The filter BW may not exceed the digital IF BW. For example, with a 5 MHz IF BW the
            // filter BW range tops out at 5 MHz.
            this.m_BasicTxPowerNoneFilterBW.MaxValue = this.m_BasicTxPowerNoneIFBW.Value;            
            this.m_BasicTxPowerNoneFilterBW.Enabled = enabled;
            
            // The enum parameter's value is cast to the list-sequencer filter type, so both enums
            // must keep the same underlying values.
            ListSequencerBandwidthFilterType userFilterType = (ListSequencerBandwidthFilterType)this.m_BasicTxPowerNoneFilterType.Value;
            // A Flattop filter has no adjustable bandwidth, so the filter BW is greyed out and
            // carries a reason for a user who tries to edit it. Every other filter type re-enables
            // it.
            if (userFilterType == ListSequencerBandwidthFilterType.Flattop)
            {
                this.m_BasicTxPowerNoneFilterBW.Enabled = false;
                // This message is what the user sees when editing the disabled filter BW.
                this.m_BasicTxPowerNoneFilterBW.DisabledErrorMessage = "Feature not available with filter type Flattop";
            }
            else
                this.m_BasicTxPowerNoneFilterBW.Enabled = true;
        }

        /// <summary>
        /// Listing the IF BW and filter type dependency infos as supporters makes Adjust run again
        /// whenever either of them changes. This keeps the upper bound and the enabled state
        /// current.
        /// </summary>
        private static System.Type[] sups = new System.Type[] { typeof(BasicTxPowerNoneDigitalIFBWDepInfo), typeof(BasicTxPowerNoneFilterTypeDepInfo) };
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower None Filter Alpha parameter.
    /// </summary>
    internal class BasicTxPowerNoneFilterAlphaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The TxPowerNone Filter Type parameter.
        /// </summary>
        private IEnumParameter m_BasicTxPowerNoneFilterType;

        /// <summary>
        /// The TxPowerNone Filter Alpha parameter.
        /// </summary>
        private IDoubleParameter m_BasicTxPowerNoneFilterAlpha;

        /// <summary>
        ///  Constructor.
        /// </summary>
        public BasicTxPowerNoneFilterAlphaDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("Basic TxPower None Filter Alpha"), data, sups)
        {
            // The filter type is the only input that controls whether alpha is editable.
            this.m_BasicTxPowerNoneFilterType = this._data.SafeGet<IEnumParameter>("Basic TxPower None Filter Type");
            this.m_BasicTxPowerNoneFilterAlpha = this._data.SafeGet<IDoubleParameter>("Basic TxPower None Filter Alpha");
        }

        /// <summary>
        /// Disables the filter alpha for the Flattop filter type.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            ListSequencerBandwidthFilterType userFilterType = (ListSequencerBandwidthFilterType)this.m_BasicTxPowerNoneFilterType.Value;
            // Alpha follows the same Flattop rule as the filter BW. A Flattop filter exposes no
            // alpha, and every other type re-enables it.
            if (userFilterType == ListSequencerBandwidthFilterType.Flattop)
            {
                this.m_BasicTxPowerNoneFilterAlpha.Enabled = false;
                // This message is what the user sees when editing the disabled alpha.
                this.m_BasicTxPowerNoneFilterAlpha.DisabledErrorMessage = "Feature not available with filter type Flattop";
            }
            else
                this.m_BasicTxPowerNoneFilterAlpha.Enabled = true;
        }

        /// <summary>
        /// The filter type is the only supporter, because only the filter type decides whether
        /// alpha is editable.
        /// </summary>
        private static System.Type[] sups = new System.Type[] { typeof(BasicTxPowerNoneFilterTypeDepInfo) };
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower WcdmaHspa RRC Filter State parameter.
    /// </summary>
    internal class BasicTxPowerWcdmaHspaRRCFilterStateDepInfo : DataObjDepInfo
    {
        public BasicTxPowerWcdmaHspaRRCFilterStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Basic TxPower WcdmaHspa RRC Filter State"), data)
        {
        }
    }

    /// <summary>
    /// DependencyInfo for Basic TxPower Tdscdma RRC Filter State parameter.
    /// </summary>
    internal class BasicTxPowerTdscdmaRRCFilterStateDepInfo : DataObjDepInfo
    {
        public BasicTxPowerTdscdmaRRCFilterStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Basic TxPower Tdscdma RRC Filter State"), data)
        {
        }
    }

    #endregion

    #region Basic EVM dependency info

    /// <summary>
    /// DependencyInfo for Basic EVM Digital IFBW parameter.
    /// </summary>
    internal class BasicEvmDigitalIFBWDepInfo : DataObjDepInfo
    {
        public BasicEvmDigitalIFBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Basic Evm Digital IFBW"), data)
        {
        }
    }

    #endregion

    #region Basic PSD dependency info

    /// <summary>
    /// DependencyInfo for Basic PSD Integration BW parameter.
    /// </summary>
    internal class BasicPSDIntegBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The integration BW parameter.
        /// </summary>
        private IFrequencyParameter m_IntegBW;
        
        /// <summary>
        /// The span parameter.
        /// </summary>
        private IFrequencyParameter m_Span;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BasicPSDIntegBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Basic PSD Integration BW"), data, sups)
        {
            // The dictionary lookup resolves the same integration BW parameter that was passed to
            // the base constructor; a typed copy is kept for the comparisons.
            m_IntegBW = this._data.SafeGet<IFrequencyParameter>("Basic PSD Integration BW");
            // Span is the upper bound for the integration BW.
            m_Span = this._data.SafeGet<IFrequencyParameter>("Basic PSD Span");
        }

        /// <summary>
        /// Handle the first edit of the integration BW.
        /// </summary>
        public override void FirstChange()
        {
            // The same clamp runs on the first edit so that an out-of-range entry is corrected
            // immediately, not only on a later adjustment pass.
            base.FirstChange();

            // if the IntegBW is bigger than the Span, limit it to the Span
            if (m_IntegBW.Value > m_Span.Value)
            {                
                // For example, a 10 MHz integration BW entered against a 5 MHz span becomes 5 MHz.
                // A value equal to the span is left alone.
                m_IntegBW.Value = m_Span.Value;
            }
        }

        /// <summary>
        /// Limits the integration BW to the span.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // if the IntegBW is bigger than the Span, limit it to the Span
            if (m_IntegBW.Value > m_Span.Value)
            {                
                // This applies the same clamp when the span shrinks. A span narrowed from 10 MHz
                // to 2 MHz pulls a 3 MHz integration BW down to 2 MHz.
                m_IntegBW.Value = m_Span.Value;
            }            
        }

        /// <summary>
        /// The span dependency info is a supporter, so a span change re-runs Adjust and the clamp.
        /// </summary>
        private static System.Type[] sups = new System.Type[] { typeof(BasicPSDSpanDepInfo) };
    }
    
    /// <summary>
    /// DependencyInfo for Basic PSD Sapn parameter.
    /// </summary>
    // dummy one for dependency tracking. don't remove
    internal class BasicPSDSpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This class has no rules of its own. It exists so that the span can be named as a
        /// supporter of the integration BW dependency info.
        /// </summary>
        public BasicPSDSpanDepInfo(IDataDictionary data)
            : base (data.SafeGet<IFrequencyParameter>("Basic PSD Span"), data)
        {            
        }
    }
        
    /// <summary>
    /// DependencyInfo for Basic PSD offset selection parameter
    /// </summary>    
    internal class BasicPSDOffsetSelectionDepInfo : DataObjDepInfo
    {
        public BasicPSDOffsetSelectionDepInfo(IDataDictionary data)
            : base (data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"), data)
        {            
        }
    }
        
    #endregion

}
