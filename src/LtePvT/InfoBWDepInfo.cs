/*
 * Keeps the info bandwidth parameter's step, knob and entry quantizer in line with the IF filter
 * type and the channel filter state. The constructor reads the parameters from the data dictionary
 * and builds two explicit sequence providers from platform database tables, one for Gaussian and
 * one for Flattop filters. On a first change, and on Adjust after the maximum bandwidth is
 * rechecked, SelectiveIFBw installs the right providers, but only while the dependency resolver
 * reports an instigator. When the optional auto flag is present, a first change of the bandwidth
 * turns it off.
 */
using System;

using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.Dsp;
using BriroDor.Vsa.LTE;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

using BriroDor.Application;

using Common.DR;
using BriroDor.Measurements.LteAdvCommon;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// for management relationship of info bw and rbw
    /// </summary>
    public class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Filter type enum; its value picks which of the two sequence providers is installed.
        /// </summary>
        private IEnumParameter m_IFBwType;
        /// <summary>
        /// The info bandwidth parameter whose providers and value are rewritten; the same parameter
        /// is also given to the base class as the governed object.
        /// </summary>
        private IFrequencyParameter m_IFBW;
        /// <summary>
        /// Recomputed from the active IF database in the constructor and in Adjust.
        /// </summary>
        private double          m_MaxIFBW;
        /// <summary>
        /// Built from the "RbwSetTenPercent" table and installed when the filter type is Gaussian.
        /// </summary>
        private ExplicitSequenceProvider m_GausStepProvider;
        /// <summary>
        /// Built from the "RbwFlattopTable" table and installed when the filter type is Flattop.
        /// </summary>
        private ExplicitSequenceProvider m_FlattopStepProvider;
        /// <summary>
        /// Set from the constructor argument; when false, the auto flag is never fetched and stays
        /// null.
        /// </summary>
        private bool _hasAutoMan;
        private IBooleanParameter _ibwAutoMan;
        private ActiveIFDatabase m_ActiveIFDB;
        /// <summary>
        /// Constructor
        /// </summary>
        public InfoBWDepInfo(IDataDictionary data) : this(data, m_superiors, false)
        {
        }

        /// <summary>
        /// Constructor for LTE ADV phase 1.
        /// </summary>
        /// <param name="data"></param>
        public InfoBWDepInfo(IDataDictionary data, Type[] superior, bool hasAutoMan = false) : base(data.SafeGet<IFrequencyParameter>("PVT_InfoBw"), data, superior)
        {
            // Each parameter is looked up by key; the providers below are built once here and
            // reused on every switch.
            m_IFBwType  = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

            // The Flattop table is extended for BBIQ using the six-per-decade sequence before it
            // becomes an explicit sequence.
            double[] ifBWVals = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwFlattopTable"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD);
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(ifBWVals));

            // Same extension as the Flattop table, applied to the Gaussian table.
            double[] rbwVals = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD);
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(rbwVals));
            _hasAutoMan = hasAutoMan;
            if (hasAutoMan)
            {
                _ibwAutoMan = data.SafeGet<IBooleanParameter>("PvT_IbwAutoMan");
            }
        }

        /// <summary>
        /// Override base method
        /// </summary>
        public override void FirstChange()
        {
            // Both checks are needed because _ibwAutoMan is only fetched when hasAutoMan is true,
            // and SafeGet may still have found nothing.
            if (_hasAutoMan && _ibwAutoMan != null)
            {
                if (_ibwAutoMan.Value)
                {
                    // Written only when currently true, so an already-off flag is not written
                    // again.
                    _ibwAutoMan.Value = false; 
                }
            }
            // Runs after the auto flag is cleared, so the provider switch happens with the flag
            // already off.
            SelectiveIFBw();
        }

        /// <summary>
        /// Override base method
        /// </summary>
        public override void Adjust()
        {
            //Check the max bandwidth for all routes
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_ActiveIFDB);
            // The max is read again after AdjustMaxValue, so it reflects the current route.
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            SelectiveIFBw();
        }

        /// <summary>
        /// True between the app_Presetting and app_Presetted calls.
        /// </summary>
        protected bool m_IsPresettingFlag = false;

        /// <summary>
        /// handler for presetting event
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        /// <summary>
        /// handler for presetted event
        /// </summary>
        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        private void SelectiveIFBw()
        {
            // Without an instigator the change did not come through the resolver, so the providers
            // are left as they are.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instigatorName = _dependencyResolver.Instigator.Name;
            SwitchStepRpgProviderForFiterType();
        }

        /// <summary>
        /// With the channel filter off, the filter type chooses a table-based provider; with it on,
        /// fixed per-decade providers are used instead.
        /// </summary>
        private void SwitchStepRpgProviderForFiterType()
        {
            // The current value is saved before any provider is replaced, so it can be written
            // back afterwards.
            double tmpIFBW = 0;
            tmpIFBW = m_IFBW.Value;
            if (!IFPathStateHelpers.IsChannelFilterActive(_data)) // Only set StepProvider and RpgProvider when Channel filter off.
            {
                if (m_IFBwType.Value == BriroDor.Types.ChannelFilterType.Gaussian)
                {
                    // The Equals check skips reassigning all three providers when the Gaussian one
                    // is already installed.
                    if (!m_IFBW.StepProvider.Equals(m_GausStepProvider))
                    {
                        m_IFBW.StepProvider = m_GausStepProvider;
                        m_IFBW.RpgProvider  =  m_GausStepProvider;
                        m_IFBW.EntryQuantizer = m_GausStepProvider;
                    }
                }
                else if (m_IFBwType.Value == BriroDor.Types.ChannelFilterType.Flattop)
                {
                    if (!m_IFBW.StepProvider.Equals(m_FlattopStepProvider))
                    {
                        m_IFBW.StepProvider = m_FlattopStepProvider;
                        m_IFBW.RpgProvider = m_FlattopStepProvider;
                        m_IFBW.EntryQuantizer = m_FlattopStepProvider;
                    }
                }
                // For a saved value of 1e6 this writes 999999 and then 1e6, so the saved value is
                // written again after the providers were swapped rather than left untouched. A
                // filter type other than Gaussian or Flattop keeps the old providers but still
                // goes through this rewrite.
                m_IFBW.Value = tmpIFBW - 1;
                m_IFBW.Value = tmpIFBW;
            }
            else
            {
                // The step provider uses six points per decade and the knob 24, and the entry
                // quantizer set by the table branches is cleared.
                if (!m_IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)) )
                {
                    m_IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    m_IFBW.RpgProvider  = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD); // user PPD 24
                    m_IFBW.EntryQuantizer = null;
                }
            }
        }

        // the superiors of this dependency; describes which dataObjects this DataObjDepInfo can depend on.
        private static Type[] m_superiors = new Type[] { typeof(InfoBWTypeDepInfo),
                                                    typeof(SignalInputPortDepInfo),
                                                    typeof(BbiqSignalInputDepInfo),
                                                    typeof(IFPathSelectionDepInfo)};

        /// <summary>
        /// Holds the same four types as the default list plus eight more; the one-argument
        /// constructor uses the shorter private list.
        /// </summary>
        public static Type[] m_superiorsLteAdv = new Type[]
                                                {
                                                  typeof(InfoBWTypeDepInfo),
                                                  typeof(SignalInputPortDepInfo),
                                                  typeof(BbiqSignalInputDepInfo),
                                                  typeof(IFPathSelectionDepInfo),
                                                  typeof(LinkTypeDepInfo),
                                                  typeof(NumberOfComponentCarriersDepInfo),
                                                  typeof(CarrierRefFrequencyDepInfo),
                                                  typeof(ComponentCarrierFreqOffsetDepInfo),
                                                  typeof(MultiCarrierArrayDepInfo),
                                                  typeof(DemodLteBWDepInfo),
                                                  typeof(LteAdvCurrentCCDepInfo),
                                                  typeof(LteAdvPvtIbwAutoDepInfo)
                                                };
    }
}
