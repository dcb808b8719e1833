/*
 * Keeps the selected frequency list enum aligned with the frequency context and limits access to
 * it by DUT type. Adjust runs the base Adjust, then acts only when the frequency-context or
 * DUT-type info instigated the change. It maps context RF, LO or IF to the matching list value and
 * disables the list unless the DUT is MixerExtInput.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
    public class SelectedFreqListDepInfo : DataObjDepInfo
    {
        #region privates
        private IEnumParameter m_SelectedFreqList;
        private IEnumParameter m_FreqContext;
        private IEnumParameter m_DUT;
        #endregion

        public SelectedFreqListDepInfo(IDataDictionary dd)
            : base((IParameter)dd[NameStrings.SelectedFreqList], dd, sups)
        {
            m_SelectedFreqList = dd.SafeGet<IEnumParameter>(NameStrings.SelectedFreqList);
            m_FreqContext = dd.SafeGet<IEnumParameter>("Context");
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");
        }

        #region DataObjDepInfo members
        public override void Adjust()
        {
            base.Adjust();
            DependencyInfo instigator = _dependencyResolver.Instigator;
            // Changes from any other instigator return early, leaving the list's value and enabled
            // state as they were.
            if (!((instigator is FrequencyContextDepInfo) || (instigator is DUTTypeDepInfo)))
                return;
            // Enabled is set true before the switch, so the DUT check below is the only thing that
            // can turn it off.
            m_SelectedFreqList.Enabled = true;
            // A context outside RF, LO and IF matches no case and leaves the value unchanged.
            switch ((BriroDor.Types.FrequencyContext)m_FreqContext.Value)
            {
                case (BriroDor.Types.FrequencyContext.RF):
                    m_SelectedFreqList.Value = NoiseFigureEnums.SelectedFreqList.RF;
                    break;
                case (BriroDor.Types.FrequencyContext.LO) :
                    m_SelectedFreqList.Value = NoiseFigureEnums.SelectedFreqList.LO;
                    break;
                case (BriroDor.Types.FrequencyContext.IF) :
                    m_SelectedFreqList.Value = NoiseFigureEnums.SelectedFreqList.IF;
                    break;
            }
            // Example: context LO with DUT None sets the list to LO but disables it; with
            // MixerExtInput it stays enabled.
            if ((DUTTypes)m_DUT.Value != DUTTypes.MixerExtInput)
            {
                m_SelectedFreqList.Enabled = false;
            }
        }

        #endregion

        #region ---- Statics ----
        static Type[] sups = {   
			typeof(FrequencyContextDepInfo),
            typeof(DUTTypeDepInfo)
        };
        #endregion
    }
}
