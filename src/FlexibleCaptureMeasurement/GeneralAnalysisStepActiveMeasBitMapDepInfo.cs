/*
 * Keeps the List Seq Analysis Step Active Meas Bit Map integer in line with each measurement's
 * on/off state. Every measurement state parameter has its own dep info type listed as a sup. When
 * Adjust runs, the resolver's Instigator shows which one changed, and only that measurement's
 * MeasBitMap flag is set (On) or cleared (any other value). All other bits stay as they were.
 * GeneralMeasurementStateDepInfo works in the other direction, passing the bitmap to
 * FlexCapCommonFunctions.UpdateMeasStates.
 */
using System;
using System.Collections.Generic;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

using BriroDor.Types;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class to define general dependency info of Analysis Step Active Meas Bit Map
    /// and each measurement state.
    /// </summary>
    class GeneralAnalysisStepActiveMeasBitMapDepInfo : global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// This is the bitmap Adjust edits: it is read once at the start and written once at the
        /// end.
        /// </summary>
        IIntParameter m_AnalysisStepActiveMeasBitMap;
        /// <summary>
        /// One enum state per measurement; each is read as OnOff only when its own dep info is the
        /// instigator.
        /// </summary>
        IEnumParameter m_BasicTransmitPowerState;
        IEnumParameter m_BasicPhaseErrorState;
        IEnumParameter m_BasicDiscretePAvTrState;
        IEnumParameter m_BasicIqDataState;
        IEnumParameter m_PvtState;
        IEnumParameter m_OrfsState;
        IEnumParameter m_GmskPferState;
        IEnumParameter m_EdgeEvmState;
        IEnumParameter m_AcpState;
        IEnumParameter m_SemState;
        IEnumParameter m_ObwState;
        IEnumParameter m_ModAccState;
        IEnumParameter m_QpskEvmState;
        IEnumParameter m_CdpState;
        IEnumParameter m_PhaseDisconState;
        IEnumParameter m_LoopbackBerState;
        IEnumParameter m_BtIbemState;
        IEnumParameter m_BtIbspState;
        IEnumParameter m_MimoEvmState;
        IEnumParameter m_BasicEvmState;
        IEnumParameter m_BasicPSDState;
        /// <summary>
        /// There is one dep info type here per state field above, and the instigator's type selects
        /// which bit Adjust touches.
        /// </summary>
        private static Type[] sups = {
            typeof(BasicTransmitPowerStateDepInfo),
            typeof(BasicPhaseFreqErrorStateDepInfo),
            typeof(BasicDiscretePAvTStateDepInfo),
            typeof(BasicIqDataStateDepInfo),
            typeof(PvtStateDepInfo),
            typeof(OrfsStateDepInfo),
            typeof(GmskPferStateDepInfo),
            typeof(EdgeEvmStateDepInfo),
            typeof(AcpStateDepInfo),
            typeof(SemStateDepInfo),
            typeof(ObwStateDepInfo),
            typeof(ModAccStateDepInfo),
            typeof(QpskEvmStateDepInfo),
            typeof(CdpStateDepInfo),
            typeof(PhaseDisconDepInfo),
            typeof(LoopbackBerDepInfo),
            typeof(BtIbemDepInfo),
            typeof(BtIbspDepInfo),
            typeof(MimoEvmStateDepInfo),
            typeof(BasicEvmStateDepInfo),
            typeof(BasicPSDStateDepInfo)};

        /// <summary>
        /// Only the sups go to the base; the parameters are fetched by name from data and kept for
        /// Adjust.
        /// </summary>
        public GeneralAnalysisStepActiveMeasBitMapDepInfo(IDataDictionary data)
            : base(sups)
        {
            this.m_AnalysisStepActiveMeasBitMap = data.SafeGet<IIntParameter>("List Seq Analysis Step Active Meas Bit Map");
            this.m_BasicTransmitPowerState = data.SafeGet<IEnumParameter>("Basic Transmit Power Active State");
            this.m_BasicPhaseErrorState = data.SafeGet<IEnumParameter>("Basic Phase Freq Error Active State");
            this.m_BasicDiscretePAvTrState = data.SafeGet<IEnumParameter>("Basic Discrete PAvT Active State");
            this.m_BasicIqDataState = data.SafeGet<IEnumParameter>("Basic IQ Data Active State");
            this.m_PvtState = data.SafeGet<IEnumParameter>("Pvt Active State");
            this.m_OrfsState = data.SafeGet<IEnumParameter>("Orfs Active State");
            this.m_GmskPferState = data.SafeGet<IEnumParameter>("Gmsk Pfer Active State");
            this.m_EdgeEvmState = data.SafeGet<IEnumParameter>("Edge Evm Active State");
            this.m_AcpState = data.SafeGet<IEnumParameter>("Acp Active State");
            this.m_SemState = data.SafeGet<IEnumParameter>("Sem Active State");
            this.m_ObwState = data.SafeGet<IEnumParameter>("Obw Active State");
            this.m_ModAccState = data.SafeGet<IEnumParameter>("Mod Acc Active State");
            this.m_QpskEvmState = data.SafeGet<IEnumParameter>("Qpsk Evm Active State");
            this.m_CdpState = data.SafeGet<IEnumParameter>("Cdp Active State");
            this.m_PhaseDisconState = data.SafeGet<IEnumParameter>("Phase Discon Active State");
            this.m_LoopbackBerState = data.SafeGet<IEnumParameter>("Loopback Ber Active State");
            this.m_BtIbemState = data.SafeGet<IEnumParameter>("BT Ibem Activate State");
            this.m_BtIbspState = data.SafeGet<IEnumParameter>("BT Ibsp Activate State");
            this.m_MimoEvmState = data.SafeGet<IEnumParameter>("Mimo Evm Active State");
            this.m_BasicEvmState = data.SafeGet<IEnumParameter>("Basic EVM Active State");
            this.m_BasicPSDState = data.SafeGet<IEnumParameter>("Basic PSD Active State");
        }

        public override void Adjust()
        {
            base.Adjust();
            // The instigator is read with "as", so anything that is not a DataObjDepInfo gives
            // null, every type test below fails, and the bitmap is written back unchanged.
            global::Common.DR.DataObjDepInfo sup = this._dependencyResolver.Instigator as global::Common.DR.DataObjDepInfo;
            // This is a working copy of the current bitmap; the matching branch changes one flag
            // in it.
            int newVal = this.m_AnalysisStepActiveMeasBitMap.Value;
            // Only the first matching type test runs, so one change edits one bit. If the
            // BasicTransmitPower flag were 4 and the map held 3, On gives 3 | 4 = 7 and Off gives
            // 3 & ~4 = 3.
            if (sup is BasicTransmitPowerStateDepInfo)
            {
                // Any value other than On clears the flag, not just Off.
                if ((OnOff)this.m_BasicTransmitPowerState.Value == OnOff.On)
                {
                    // OR sets this flag and leaves every other bit as it was; setting a flag that
                    // is already set changes nothing.
                    newVal |= (int)MeasBitMap.BasicTransmitPower;
                }
                else
                {
                    // ~ keeps every bit except this flag, so the AND clears only this measurement:
                    // with map 7 and flag 4, 7 & ~4 = 3.
                    newVal &= ~(int)MeasBitMap.BasicTransmitPower;
                }
            }
            else if (sup is BasicPhaseFreqErrorStateDepInfo)
            {
                // The phase freq error state maps to the MeasBitMap.BasicPhaseError flag.
                if ((OnOff)this.m_BasicPhaseErrorState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BasicPhaseError;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BasicPhaseError;
                }
            }
            else if (sup is BasicDiscretePAvTStateDepInfo)
            {
                // The Discrete PAvT state sets the BasicDiscretePAvT flag when On and clears it
                // otherwise.
                if ((OnOff)this.m_BasicDiscretePAvTrState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BasicDiscretePAvT;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BasicDiscretePAvT;
                }
            }
            else if (sup is BasicIqDataStateDepInfo)
            {
                // The IQ data state drives BasicIqData; clearing a flag that is already clear
                // leaves the map as it is, so repeating the same state gives the same map.
                if ((OnOff)this.m_BasicIqDataState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BasicIqData;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BasicIqData;
                }
            }
            else if (sup is PvtStateDepInfo)
            {
                // The Pvt state drives only the Pvt flag, and neighbouring flags are kept by the
                // OR and the ~ mask.
                if ((OnOff)this.m_PvtState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.Pvt;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.Pvt;
                }
            }
            else if (sup is OrfsStateDepInfo)
            {
                // The Orfs state: On ORs MeasBitMap.Orfs into the working copy, and any other
                // value ANDs it out.
                if ((OnOff)this.m_OrfsState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.Orfs;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.Orfs;
                }
            }
            else if (sup is GmskPferStateDepInfo)
            {
                // The Gmsk Pfer state drives the GmskPfer flag in the same way.
                if ((OnOff)this.m_GmskPferState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.GmskPfer;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.GmskPfer;
                }
            }
            else if (sup is EdgeEvmStateDepInfo)
            {
                // The Edge Evm state drives the EdgeEvm flag, handled apart from the QpskEvm,
                // MimoEvm and BasicEvm branches below.
                if ((OnOff)this.m_EdgeEvmState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.EdgeEvm;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.EdgeEvm;
                }
            }
            else if (sup is AcpStateDepInfo)
            {
                // The Acp state sets the Acp flag when On and clears it otherwise.
                if ((OnOff)this.m_AcpState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.Acp;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.Acp;
                }
            }
            else if (sup is SemStateDepInfo)
            {
                // The Sem state sets or clears the Sem flag.
                if ((OnOff)this.m_SemState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.Sem;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.Sem;
                }
            }
            else if (sup is ObwStateDepInfo)
            {
                // The Obw state sets or clears the Obw flag.
                if ((OnOff)this.m_ObwState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.Obw;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.Obw;
                }
            }
            else if (sup is QpskEvmStateDepInfo)
            {
                // The Qpsk Evm state sets or clears the QpskEvm flag.
                if ((OnOff)this.m_QpskEvmState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.QpskEvm;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.QpskEvm;
                }
            }
            else if (sup is ModAccStateDepInfo)
            {
                // The Mod Acc state sets or clears the ModAcc flag.
                if ((OnOff)this.m_ModAccState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.ModAcc;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.ModAcc;
                }
            }
            else if (sup is CdpStateDepInfo)
            {
                // The Cdp state sets or clears the Cdp flag.
                if ((OnOff)this.m_CdpState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.Cdp;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.Cdp;
                }
            }
            else if (sup is PhaseDisconDepInfo)
            {
                // The Phase Discon state drives the PhaseDiscon flag; its dep info type is
                // PhaseDisconDepInfo.
                if ((OnOff)this.m_PhaseDisconState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.PhaseDiscon;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.PhaseDiscon;
                }
            }
            else if (sup is LoopbackBerDepInfo)
            {
                // The Loopback Ber state drives the LoopbackBer flag.
                if ((OnOff)this.m_LoopbackBerState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.LoopbackBer;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.LoopbackBer;
                }
            }
            else if (sup is BtIbemDepInfo)
            {
                // The BT Ibem state, fetched under "BT Ibem Activate State", drives the BTIbem
                // flag.
                if ((OnOff)this.m_BtIbemState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BTIbem;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BTIbem;
                }
            }
            else if (sup is BtIbspDepInfo)
            {
                // The BT Ibsp state, fetched under "BT Ibsp Activate State", drives the BTIbsp
                // flag.
                if ((OnOff)this.m_BtIbspState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BTIbsp;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BTIbsp;
                }
            }
            else if (sup is MimoEvmStateDepInfo)
            {
                // The Mimo Evm state drives the MimoEvm flag.
                if ((OnOff)this.m_MimoEvmState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.MimoEvm;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.MimoEvm;
                }
            }
            else if (sup is BasicEvmStateDepInfo)
            {
                // The Basic EVM state drives the BasicEvm flag.
                if ((OnOff)this.m_BasicEvmState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BasicEvm;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BasicEvm;
                }
            }
            else if (sup is BasicPSDStateDepInfo)
            {
                // The Basic PSD state is the last branch, so any other instigator falls through
                // with no bit changed.
                if ((OnOff)this.m_BasicPSDState.Value == OnOff.On)
                {
                    newVal |= (int)MeasBitMap.BasicPSD;
                }
                else
                {
                    newVal &= ~(int)MeasBitMap.BasicPSD;
                }
            }
            // The bitmap is written back even when no branch matched; in that case it gets its own
            // current value.
            this.m_AnalysisStepActiveMeasBitMap.Value = newVal;
        }
    }
}
