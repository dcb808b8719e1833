/*
 * Manages the InfoBw frequency parameter. It keeps the maximum in line with the active IF database
 * and swaps the step, knob (Rpg) and entry-quantizer providers to suit the filter shape. The
 * constructor builds two explicit step sequences from platform tables, one for each filter shape,
 * and extends both for BBIQ. Adjust refreshes the maximum and then, like FirstChange, calls
 * SelectiveIFBw, which switches providers only when the resolver reports an instigator.
 */
using BriroDor.Types;
using Common.DR;
namespace BriroDor.Measurements.WlanIbspMeasurement
{
    using BriroDor.Application;
    using BriroDor.Dsp;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using BriroDor.MAC.PhysicsEnums;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;
    using System;
    using System.Runtime.CompilerServices;

    public class InfoBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_IFBwType;
        private IFrequencyParameter m_IFBW;
        private double m_MaxIFBW;
        private ExplicitSequenceProvider m_GausStepProvider;
        private ExplicitSequenceProvider m_FlattopStepProvider;
        private ActiveIFDatabase m_ActiveIFDB;
        protected bool m_IsPresettingFlag;
        private static Type[] m_superiors = new Type[] { typeof(InfoBWTypeDepInfo), typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo), typeof(IFPathSelectionDepInfo) };

        public InfoBWDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>("InfoBw"), data, m_superiors)
        {
            this.m_IFBwType = data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            this.m_IFBW = data.SafeGet<IFrequencyParameter>("InfoBw");
            this.m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            this.m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(this.m_ActiveIFDB);
            // Flattop steps come from RbwFlattopTable and Gaussian steps from RbwSetTenPercent.
            // Each table is extended by ExtendSequenceForBBIQ with the sixPPD sequence and then
            // wrapped as an ExplicitSequenceProvider.
            double[] newValues = InfoBwUtils.ExtendSequenceForBBIQ((double[])this.m_ActiveIFDB.PDB["RbwFlattopTable"], this.m_ActiveIFDB, this.m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            this.m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence<double>(newValues));
            double[] precedents = InfoBwUtils.ExtendSequenceForBBIQ((double[])this.m_ActiveIFDB.PDB["RbwSetTenPercent"], this.m_ActiveIFDB, this.m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            this.m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence<double>(precedents));
        }

        public override void FirstChange()
        {
            this.SelectiveIFBw();
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            this.m_IsPresettingFlag = false;
        }

        /// <summary>
        /// Together with app_Presetted, this brackets a preset: the flag is true from Presetting
        /// until Presetted.
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            this.m_IsPresettingFlag = true;
        }

        public override void Adjust()
        {
            InfoBwUtils.AdjustMaxValue(this.m_IFBW, this.m_ActiveIFDB);
            // Recomputed after AdjustMaxValue so the cached maximum follows the current IF
            // database.
            this.m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(this.m_ActiveIFDB);
            this.SelectiveIFBw();
        }

        private void SelectiveIFBw()
        {
            // Without an instigator, the providers are left as they are.
            if (base._dependencyResolver.Instigator != null)
            {
                string name = base._dependencyResolver.Instigator.Name;
                this.SwitchStepRpgProviderForFiterType();
            }
        }

        private void SwitchStepRpgProviderForFiterType()
        {
            double preValue = 0.0;
            // Saved before any provider swap so it can be written back afterwards.
            preValue = this.m_IFBW.Value;
            if (!IFPathStateHelpers.IsArbitrarySampleRateActive(base._data))
            {
                // Gaussian_10 uses the ten-percent table and FlatTop_10 uses the flattop table;
                // any other shape keeps whatever providers are already set. The Equals checks skip
                // reassignment when the wanted provider is already in place.
                if (((ChannelFilterType)this.m_IFBwType.Value) == ChannelFilterType.Gaussian_10)
                {
                    if (!this.m_IFBW.StepProvider.Equals(this.m_GausStepProvider))
                    {
                        this.m_IFBW.StepProvider = this.m_GausStepProvider;
                        this.m_IFBW.RpgProvider = this.m_GausStepProvider;
                        this.m_IFBW.EntryQuantizer = this.m_GausStepProvider;
                    }
                }
                else if (((ChannelFilterType)this.m_IFBwType.Value) == ChannelFilterType.FlatTop_10)
                {
                    if (!this.m_IFBW.StepProvider.Equals(this.m_FlattopStepProvider))
                    {
                        this.m_IFBW.StepProvider = this.m_FlattopStepProvider;
                        this.m_IFBW.RpgProvider = this.m_FlattopStepProvider;
                        this.m_IFBW.EntryQuantizer = this.m_FlattopStepProvider;
                    }
                }
                // Writes a value 1.0 below the saved one and then the saved one, so the final
                // write is a change from a different value rather than a repeat. This runs on
                // every call through this branch, even when no provider was swapped.
                this.m_IFBW.Value = preValue - 1.0;
                this.m_IFBW.Value = preValue;
            }
            else if (!this.m_IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
            {
                // With arbitrary sample rate active, InfoBw steps through the SixPPD sequence, the
                // knob uses Rpg24PPD and there is no entry quantizer.
                this.m_IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                this.m_IFBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                this.m_IFBW.EntryQuantizer = null;
            }
        }
    }
}
