/*
 * Binds ACP measurement parameters to the dependency framework by passing each named
 * data-dictionary entry to the shared base class, and most classes add nothing beyond that
 * binding. Two classes carry logic. InfoBWDepInfo caps InfoBw against the active IF database and
 * switches its step, RPG and entry providers between tables built from that database, choosing by
 * filter shape and channel-filter state. PreAdcFilterBwDepInfo derives the pre-ADC filter
 * bandwidth from InfoBw and the shape, and lists InfoBWDepInfo among its superiors so that it
 * follows bandwidth changes. The classes share state only through the parameters held in the data
 * dictionary.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Instrument.Shared;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.AcpMeasurement;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.MAC;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.AcpMeasurement
{
    //----------------------------------------------------------------------
    public class FarLimitDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public FarLimitDepInfo(IDataDictionary dd)
            : base((IParameter)dd["FarLimit"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class NearLimitDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public NearLimitDepInfo(IDataDictionary dd)
            : base((IParameter)dd["NearLimit"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class RelativeLimitDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public RelativeLimitDepInfo(IDataDictionary dd) :
            base((IParameter)dd["RelativeLimit"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class PreSelectDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public PreSelectDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Preselector Adjust"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class MaskPositionAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public MaskPositionAutoDepInfo(IDataDictionary dd)
            : base((IParameter)dd["MaskPositionAuto"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class MaskPositionTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public MaskPositionTypeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["MaskPositionType"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class RbwFilterShapeDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public RbwFilterShapeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Resolution BW Shape"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class DetectTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public DetectTypeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["DetectType"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class FftOverlapDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public FftOverlapDepInfo(IDataDictionary dd)
            : base((IParameter)dd["FftOverlapFactor"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class DetectorRestartDepInfo : global::Common.DR.DataObjDepInfo
    {

        //----------------------------------------------------------------------
        public DetectorRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Detector"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class DetectorAutoRestartDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public DetectorAutoRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Detector Auto"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class TraceTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public TraceTypeDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Trace Type"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class MeasMethodDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public MeasMethodDepInfo(IDataDictionary dd)
            : base((IParameter)dd["MeasMethod"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class RbwRestartDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public RbwRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Resolution Band Width"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class VbwRestartDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public VbwRestartDepInfo(IDataDictionary dd)
            : base((IParameter)dd["Video Bandwidth"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class LimitTestStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public LimitTestStateDepInfo(IDataDictionary dd)
            : base((IParameter)dd["LimitTestState"], dd)
        {
        }

        //----------------------------------------------------------------------
    }

    //----------------------------------------------------------------------
    public class SweepNumDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public SweepNumDepInfo(IDataDictionary dd)
            : base((IParameter)dd["SweepNum"], dd)
        {
        }
    }

    //----------------------------------------------------------------------
    public class External1TriggerZeroSpanDelayCompDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public External1TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base((IParameter)dd["External1 Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    //----------------------------------------------------------------------
    public class External2TriggerZeroSpanDelayCompDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public External2TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base((IParameter)dd["External2 Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    //----------------------------------------------------------------------
    public class RFBurstTriggerZeroSpanDelayCompDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public RFBurstTriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base((IParameter)dd["RFBurst Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    //----------------------------------------------------------------------
    public class InfoBWTypeDepInfo : global::Common.DR.DataObjDepInfo
    {
        //----------------------------------------------------------------------
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"), data)
        {
        }
    }

    //----------------------------------------------------------------------
    public class InfoBWDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// These types are passed to the base as the dependencies InfoBw follows: the filter shape,
        /// the signal input port, the BBIQ input and the IF path selection. A change to any of them
        /// runs FirstChange or Adjust here.
        /// </summary>
        private static Type[] m_superiors = new Type[] {
            typeof(InfoBWTypeDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo),
            typeof(IFPathSelectionDepInfo) };

        /// <summary>
        /// This is the same "Resolution Bandwidth Shape" entry that InfoBWTypeDepInfo is bound to,
        /// read here as ChannelFilterType to choose the table.
        /// </summary>
        private IEnumParameter m_IFBwType;
        /// <summary>
        /// This is the InfoBw parameter that the base class is bound to, so this class rewrites its
        /// own value and providers.
        /// </summary>
        private IFrequencyParameter m_IFBW;
        /// <summary>
        /// Holds the largest InfoBw the active IF database permits; it is set once at construction
        /// and recomputed on each Adjust.
        /// </summary>
        private double m_MaxIFBW;

        // members for handling step RPG
        private ExplicitSequenceProvider m_GausStepProvider;
        /// <summary>
        /// Built once from the flattop table and reused, so switching shapes never rebuilds a
        /// sequence.
        /// </summary>
        private ExplicitSequenceProvider m_FlattopStepProvider;

        //active IF database
        private ActiveIFDatabase m_ActiveIFDB;

        //----------------------------------------------------------------------
        protected bool m_IsPresettingFlag;

        //----------------------------------------------------------------------
        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
        {
            m_IFBwType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            // This fetches the same entry as the one passed to the base constructor, kept as a
            // typed field for direct value and provider access.
            m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            // The constructor reads this database at once for the maximum and for both tables, so
            // it must already be in the dictionary when this class is built.
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

            // Turns the flattop table from the PDB into the explicit list of allowed bandwidths,
            // extended for BBIQ on the sixPPD sequence.
            double[] a = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwFlattopTable"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            // One provider object serves as the step, RPG and entry provider when Flattop is
            // selected.
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(a));

            // The Gaussian list is built the same way from the RbwSetTenPercent table.
            double[] b = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(b));
        }
        //-------------------------------------------------------
        public override void FirstChange()
        {
            // The first change only reselects providers and does not re-cap the maximum the way
            // Adjust does.
            SelectiveIFBw();
        }
        //-------------------------------------------------------
        public override void Adjust()
        {
            // The maximum is re-applied to the parameter first, so the value read by
            // SwitchStepRpgProviderForFiterType is already within the current IF database limit.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_ActiveIFDB);
            // The cached maximum is refreshed after the parameter is capped, so both reflect the
            // same database state.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            SelectiveIFBw();
        }
        //----------------------------------------------------------------------
        protected void app_Presetting(object sender, EventArgs e)
        {
            // Raised at the start of a preset; sets the protected flag so that subclasses can tell
            // a preset is under way.
            m_IsPresettingFlag = true;
        }

        //----------------------------------------------------------------------
        protected void app_Presetted(object sender, EventArgs e)
        {
            // Clears the flag once the preset has completed.
            m_IsPresettingFlag = false;
        }
        //-------------------------------------------------------
        private void SelectiveIFBw()
        {
            // When no parameter instigated the change, the method returns and neither the
            // providers nor the value are touched.
            if (_dependencyResolver.Instigator == null)
                return;

            String instName = _dependencyResolver.Instigator.Name;

            // All provider selection happens in the call below; the instigator only gates whether
            // it runs.
            SwitchStepRpgProviderForFiterType();

        }
        //-------------------------------------------------------
        private void SwitchStepRpgProviderForFiterType()
        {
            // The value is captured before any provider swap, so the same bandwidth can be written
            // back afterwards.
            double infobw = 0;
            infobw = m_IFBW.Value;

            // When the channel filter is inactive, the explicit table that matches the shape is
            // used; when it is active, the generic PPD sequences are used instead.
            if (!IFPathStateHelpers.IsChannelFilterActive(_data))
            {
                //-------------------------------------------------------
                if ((ChannelFilterType)m_IFBwType.Value == ChannelFilterType.Gausian)
                {
                    // The providers are reassigned only when the current step provider differs, so
                    // repeated Adjust calls with the same shape leave them untouched.
                    if (!m_IFBW.StepProvider.Equals(this.m_GausStepProvider))
                    {
                        // Step, RPG and entry quantizer all get the Gaussian list, so step keys,
                        // the RPG and typed entry move over the same values.
                        m_IFBW.StepProvider = this.m_GausStepProvider;
                        m_IFBW.RpgProvider = this.m_GausStepProvider;
                        m_IFBW.EntryQuantizer = this.m_GausStepProvider;
                    }
                } //-------------------------------------------------------

                else if ((ChannelFilterType)m_IFBwType.Value == ChannelFilterType.Flattop)
                {
                    // Same guard as the Gaussian branch. A shape that is neither Gaussian nor
                    // Flattop keeps whatever providers are in place, but the value is still
                    // rewritten below.
                    if (!m_IFBW.StepProvider.Equals(this.m_FlattopStepProvider))
                    {
                        // Step, RPG and entry quantizer all get the flattop list so that every
                        // input path follows it.
                        m_IFBW.StepProvider = this.m_FlattopStepProvider;
                        m_IFBW.RpgProvider = this.m_FlattopStepProvider;
                        m_IFBW.EntryQuantizer = this.m_FlattopStepProvider;
                    }
                } //-------------------------------------------------------

                //update IF through RPG Provider to update hardware once in SA HW
                m_IFBW.Value = infobw - 1;
                // Restores the captured value. With InfoBw at 3e6 the pair writes 2999999 and then
                // 3e6, so the final write passes through the newly installed providers.
                m_IFBW.Value = infobw;
            }
            else
            {
                // This branch runs only when the channel filter is active. Its guard compares
                // against the SixPPD sequence so that the generic providers are installed once.
                if (!m_IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
                {
                    // Steps use the SixPPD sequence while the RPG uses the finer Rpg24PPD
                    // sequence, so the two providers differ here, unlike in the table branches.
                    this.m_IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    this.m_IFBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                    // The entry quantizer is cleared, because no explicit table applies while the
                    // channel filter is active.
                    m_IFBW.EntryQuantizer = null;
                }
            }
        }
    }
    //----------------------------------------------------------------------
    public class PreAdcFilterOnOffDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Binds the on/off switch with no superiors of its own; PreAdcFilterBwDepInfo lists this
        /// type, so toggling the switch reruns that class's Adjust.
        /// </summary>
        public PreAdcFilterOnOffDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff"), data)
        {
        }

    }
    //----------------------------------------------------------------------
    public class PreAdcFilterBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Reruns whenever the info bandwidth, the filter shape or the pre-ADC filter switch changes,
        /// since its value is derived from them.
        /// </summary>
        private static Type[] m_superiors = new Type[]
    {
        typeof(InfoBWDepInfo),
        typeof(InfoBWTypeDepInfo),
      typeof(PreAdcFilterOnOffDepInfo)
    };

        /// <summary>
        /// InfoBw is the input that both enabled branches of Adjust scale.
        /// </summary>
        private IFrequencyParameter m_IFBW;
        /// <summary>
        /// Shape read as PhysicsEnums.RBWType to pick the multiplier.
        /// </summary>
        private IEnumParameter m_IFBWType;
        /// <summary>
        /// The output parameter, the same entry that is passed to the base constructor.
        /// </summary>
        private IFrequencyParameter m_PreAdcFilterBw;
        /// <summary>
        /// The switch that decides between a fixed bandwidth and one derived from InfoBw.
        /// </summary>
        private IBooleanParameter m_PreAdcFilterBwOnOff;

        //----------------------------------------------------------------------
        private Hashtable m_Platform;

        //----------------------------------------------------------------------
        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        //----------------------------------------------------------------------
        public override void Adjust()
        {
            // The switch is tested before the shape, so while the filter is off the shape and
            // InfoBw have no effect.
            if (m_PreAdcFilterBwOnOff.Value == false)
            {
                // A fixed 10e6 applies while the filter is off, whatever InfoBw holds.
                m_PreAdcFilterBw.Value = 10e6;
            }
            else if ((PhysicsEnums.RBWType)m_IFBWType.Value == PhysicsEnums.RBWType.Gausian)
            {
                // For a Gaussian shape the bandwidth is 2.5 times InfoBw, so an InfoBw of 1e6
                // gives 2.5e6.
                m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
            }
            else
            {
                // Every other shape uses 1.25 times InfoBw, so an InfoBw of 1e6 gives 1.25e6, half
                // the Gaussian figure.
                m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
            }

        }

        //----------------------------------------------------------------------

    }
    //----------------------------------------------------------------------
}
