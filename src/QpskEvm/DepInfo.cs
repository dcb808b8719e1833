/*
 * Dependency-info nodes for the QPSK EVM measurement, each tied to one parameter, whose Adjust
 * (and sometimes FirstChange) rewrites dependent parameters when something upstream changes. The
 * radio device selects the trigger source; the filter type selects which platform bandwidth table
 * supplies InfoBw's step, knob and entry quantization; OI_LENGTH is mirrored into MeasInterval;
 * and the OI_START offset comes from a predefined table unless the trigger is free-run or sync.
 * The static superior type arrays passed to base constructors name the dependency infos each node
 * depends on.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.CDMA1XEVDO;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Wraps the radio device parameter so other nodes can name it by type, as C2KFilterTypeDepInfo
    /// does in its base constructor.
    /// </summary>
    public class RadioDeviceDepInfo : DataObjDepInfo {
        public RadioDeviceDepInfo(IEnumParameter<RadioDevice> radioDevice) : base(radioDevice) {        
        }
    }

    public class CDMA1XEVDO_QPSKEVM_TriggerSourceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Radio device mode and predefined interval/offset nodes are the superiors whose changes
        /// drive this trigger-source adjustment.
        /// </summary>
        static Type[] m_superiors = { 
        typeof(CDMA1XEVDO_Mode_RadioDeviceDepInfo),
        typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo),
        };

        IEnumParameter m_triggerSource;
        IEnumParameter<RadioDevice> m_radioDevice;

        public CDMA1XEVDO_QPSKEVM_TriggerSourceDepInfo(IDataDictionary data):base(data.SafeGet<IEnumParameter>("TriggerSource"),data,m_superiors)
        {                                                    
            m_triggerSource = data.SafeGet<IEnumParameter>("TriggerSource");
            m_radioDevice = (IEnumParameter<RadioDevice>)data["Radio Device"];
        }
        public override void Adjust()
        {            
            // The base adjustment runs before the trigger source is overwritten.
            base.Adjust();
            AdjustTriggerSource();
        }
        void AdjustTriggerSource()
        {
            // MS selects RF burst; every other radio device value, BS included, selects External.
            if (m_radioDevice.Value == RadioDevice.MS)
            {
                m_triggerSource.Value = TriggerSource.RFBurst;
            }
            else
            {
                m_triggerSource.Value = TriggerSource.External;
            }
        }
    }   
    public class InfoBwFilterTypeDepInfo : DataObjDepInfo 
    {
        public InfoBwFilterTypeDepInfo(IEnumParameter filterType) : base (filterType) {
        }
    }
    
    /// <summary>
    /// Chooses the InfoBw quantization table from the filter type, using two providers built once
    /// from platform database arrays.
    /// </summary>
    public class InfoBwSeqSwitchDepInfo : DependencyInfo 
    {
        private Hashtable m_platformDB;
        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_FilterType;
        private ExplicitSequenceProvider m_sequenceProviderFlattop;
        private ExplicitSequenceProvider m_sequenceProviderGaussian;

        public InfoBwSeqSwitchDepInfo(IFrequencyParameter infoBw, IEnumParameter filterType, Hashtable platformDB)
            : base(typeof(InfoBwFilterTypeDepInfo))
        {
            m_InfoBw = infoBw;
            m_FilterType = filterType;
            m_platformDB = platformDB;
            m_sequenceProviderFlattop = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_platformDB["RbwFlattopTable"]));
            m_sequenceProviderGaussian = new ExplicitSequenceProvider(new ExplicitSequence((double[])m_platformDB["RbwSetTenPercent"]));
        }

        public override void Adjust()
        {
            // Only acts when the channel filter is unavailable; otherwise InfoBw's providers and
            // value are left untouched.
            if (!IFPathStateHelpers.IsChannelFilterAvailable)
            {
                IFFilterShape filterShape = (IFFilterShape)m_FilterType.Value;
                // A shape other than Gaussian or FlatTop keeps the current providers, but the
                // value below is still re-quantized with them.
                if (filterShape == IFFilterShape.Gaussian)
                {
                    m_InfoBw.StepProvider = m_sequenceProviderGaussian;
                    m_InfoBw.RpgProvider = m_sequenceProviderGaussian;
                    m_InfoBw.EntryQuantizer = m_sequenceProviderGaussian;
                }
                else if (filterShape == IFFilterShape.FlatTop)
                {
                    m_InfoBw.StepProvider = m_sequenceProviderFlattop;
                    m_InfoBw.RpgProvider = m_sequenceProviderFlattop;
                    m_InfoBw.EntryQuantizer = m_sequenceProviderFlattop;
                }

                // Re-applies the active entry quantizer to the current value so InfoBw conforms to
                // the table it now follows.
                m_InfoBw.Value = m_InfoBw.EntryQuantizer.AdjustValue(m_InfoBw.Value);
            }
        }
    }

    public class InfoBwDepInfo : DataObjDepInfo 
    {
        public InfoBwDepInfo(IFrequencyParameter infoBw) : base (infoBw) {
        }
    }

    /// <summary>
    /// Keeps InfoBw's maximum current and switches its step, knob and entry quantization between
    /// Gaussian and flattop tables, extended for baseband IQ input.
    /// </summary>
    public class IfbwMaxAndStepDepInfo : DataObjDepInfo
    {
        static Type[] m_superiors = {
        typeof(InfoBwFilterTypeDepInfo),
        typeof(SignalInputPortDepInfo),
        typeof(BbiqSignalInputDepInfo),
        };

        IEnumParameter m_IFBwType;
        IFrequencyParameter m_IFBW;
        double m_MaxIFBW;
        ExplicitSequenceProvider m_GausStepProvider;
        ExplicitSequenceProvider m_FlattopStepProvider;
        /// <summary>
        /// Raised between the presetting and presetted handlers below.
        /// </summary>
        protected bool m_IsPresettingFlag;
        Hashtable m_Platform;

        public IfbwMaxAndStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("FilterType");
            m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            m_Platform = (Hashtable)data["PlatformDatabase"];

            // Initial maximum from the platform database; Adjust recomputes it with explicit
            // flags.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);

            // Flattop
            double[] flattopTable = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_Platform["RbwFlattopTable"], m_Platform, CommonPPDSequence.sixPPD);
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(flattopTable));
           
            // Gauss        
            double[] gauTable = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_Platform["RbwSetTenPercent"], m_Platform, CommonPPDSequence.sixPPD);
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(gauTable));
        }
        
        /// <summary>
        /// On a first change the quantizer switch happens only when the filter-type node started
        /// the resolution, via SelectiveIFBw.
        /// </summary>
        public override void FirstChange()
        {
            SelectiveIFBw();
        }
        public override void Adjust()
        {
            // The maximum is clamped on the parameter first, the cached maximum is refreshed with
            // the same flags, then the quantizers are swapped.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform, true, false);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform, true, false);

            SwitchGaussAndFlat();                        
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        void SelectiveIFBw() {
            // With no instigator there is nothing to match, so no switch is done.
            if (_dependencyResolver.Instigator == null) {
                return;
            }

            var instigatorName = _dependencyResolver.Instigator.Name;

            // Matches the instigator by its name string, so only a node named exactly
            // IFBWTypeDepInfo triggers the switch.
            if (instigatorName == "IFBWTypeDepInfo")
            {
                SwitchGaussAndFlat();
            }
        }

        void SwitchGaussAndFlat() {
            // Only when arbitrary sample rate is unavailable; otherwise InfoBw keeps whatever
            // providers it has.
            if (!IFPathStateHelpers.IsArbitrarySampleRateAvailable) {
                double beforeAdjustNum = 0;

                // The value is saved before the providers change so it can be written back through
                // the new quantizer.
                beforeAdjustNum = m_IFBW.Value;

                // All three providers are cleared before the new set is assigned.
                m_IFBW.EntryQuantizer = null;
                m_IFBW.StepProvider = null;
                m_IFBW.RpgProvider = null;

                // Any RBW type other than Flattop falls to the Gaussian table.
                if ((BriroDor.MAC.PhysicsEnums.RBWType)m_IFBwType.Value == BriroDor.MAC.PhysicsEnums.RBWType.Flattop) {
                    m_IFBW.StepProvider = m_FlattopStepProvider;
                    m_IFBW.RpgProvider = m_FlattopStepProvider;
                    m_IFBW.EntryQuantizer = m_FlattopStepProvider;
                } else {
                    m_IFBW.StepProvider = m_GausStepProvider;
                    m_IFBW.RpgProvider = m_GausStepProvider;
                    m_IFBW.EntryQuantizer = m_GausStepProvider;
                }

                StimulateQuantizer(beforeAdjustNum);
            }
        }

        /// <summary>
        /// Writes a value one below the saved one and then the saved one, so the final write
        /// differs from the current value; for a saved 1e6 the writes are 999999 then 1e6.
        /// </summary>
        protected virtual void StimulateQuantizer(double inputIFBW) 
        {
            m_IFBW.Value = inputIFBW - 1;
            m_IFBW.Value = inputIFBW;
        }
    }

    public class CDMA1xEVDOTriggerDepInfo : DataObjDepInfo
    {
        public CDMA1xEVDOTriggerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TriggerSource"), data)
        {
        }
    }
    /// <summary>
    /// This class handles the OI_LENGTH/MeasInterval depency.
    /// </summary>
    public class CDMA1XEVDOMeasIntervalDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The OI interval node is the only superior.
        /// </summary>
        static Type[] m_superiors = { 
            typeof(CDMA1XEVDO_Meas_OI_Interval_DepInfo)
        };
        IIntParameter m_measInterval; 
        IIntParameter m_measInt;

        public CDMA1XEVDOMeasIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("MeasInterval"), data, m_superiors)
        {
            // Despite its name this field holds OI_LENGTH, while m_measInt holds MeasInterval;
            // both methods copy the former into the latter.
            m_measInterval = data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_LENGTH");
            m_measInt = data["MeasInterval"] as IIntParameter;
        }
        
        public override void FirstChange()
        {            
            base.FirstChange();            
            // After the base change, MeasInterval takes OI_LENGTH so the two stay equal.
            m_measInt.Value = m_measInterval.Value;
        }
        
        public override void Adjust()
        {
            base.Adjust();
            m_measInt.Value = m_measInterval.Value;
        }
    }

    /// <summary>
    /// This class handles the OI_START/Meas Offset and OI_LENGTH/Meas Interval dependency.
    /// There are variables for the index into the CDMA1XEVDO_MEAS_IO (Pre-Defined Interval and Offset interval)
    /// There are variables for trigger source as well because we need to select the external trigger, since there's no
    /// Meas Offset if the source is free run.
    /// </summary>
    public class CDMA1XEVDO_Meas_OI_Offset_DepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Predefined interval/offset, trigger and preset OI value nodes all feed the offset.
        /// </summary>
        static Type[] m_superiors = { 
            typeof(CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo),
            typeof(CDMA1xEVDOTriggerDepInfo),
            typeof(CDMA1XEVDO_QPSKEVM_Mode_PresetOI_ValueDepInfo)
        };
        IIntParameter m_measOffset;       
        IIntParameter m_measInterval;
        IEnumParameter m_preDefOI;
        IIntParameter m_measInt;

        IEnumParameter m_triggerSource;

        public CDMA1XEVDO_Meas_OI_Offset_DepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_START"), data, m_superiors)
        {            
            m_measOffset = data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_START");
            m_measInterval = data.SafeGet<IIntParameter>("CDMA1XEVDO_OI_LENGTH");                
            m_preDefOI = data.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Pre-Defined Interval/Offset");
            m_measInt = data["MeasInterval"] as IIntParameter;
            m_triggerSource = data["TriggerSource"] as IEnumParameter;           

        }
        /// <summary>
        /// To make sure (Offset + Interval) is not out of range
        /// </summary>
        public override void FirstChange()
        {            
            base.FirstChange();                       
            // Offset plus interval is capped at 2048 by shrinking the interval; offset 2000 with
            // interval 100 gives 2100, so the interval becomes 48.
            if (m_measOffset.Value + m_measInterval.Value > 2048)
            {
                m_measInterval.Value = 2048 - m_measOffset.Value;
            }
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {            
            base.Adjust();            

            // The predefined interval/offset enum is used as a row index into CDMA1XEVDO_MEAS_IO.
            int modeOption = (int)m_preDefOI.Value;            
            
           // only return a 0 when we select free trigger or a sync trigger
            if( ((BriroDor.Types.TriggerSource)m_triggerSource.Value == TriggerSource.Free) 
                ||((BriroDor.Types.TriggerSource)m_triggerSource.Value == TriggerSource.SyncPIF)
                ||((BriroDor.Types.TriggerSource)m_triggerSource.Value == TriggerSource.SyncNIF))
                {
                    // Free-run and both sync trigger sources force the offset to 0.
                    m_measOffset.Value = 0;
                }
             else
              {             
                  // Any other trigger takes the offset from column 0 of the selected predefined
                  // row.
                  m_measOffset.Value = QpskEvmMeasurement.CDMA1XEVDO_MEAS_IO[modeOption, 0];
                }            
        }        
    }
}
