/*
 * Three dependency objects keep the WLAN spectrum-emission limit settings consistent. The limit
 * state and the two-80 MHz mask state drive each other: each lists the other as a superior, the
 * limit state follows the mask when the mask instigates a change, and the mask's Adjust turns it
 * on exactly when the limit state is ESCH3. The limit state also falls back to IEEE when user code
 * drives resolution, or when any of a fixed set of offset and limit settings instigates a change.
 * The mask-standard object enables or disables the LimitStandard parameter, and its ESCH1, ESCH2
 * and ESCH4 members, according to the radio standard.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using BriroDor.InstInterfaces;
using static BriroDor.MAC.Sem;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Wraps the LimitState parameter and passes the static name array m_superiors to the base as
    /// its superiors.
    /// </summary>
    public class WLANLimitStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary> Constructor </summary>
        public WLANLimitStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LimitState"), m_superiors)
        {
            // Both parameters come from the same dictionary; LimitState is also the object this
            // dependency wraps.
            m_two80MHzMask = data.SafeGet<IBooleanParameter>("Two80MHzMaskState");
            m_limitState = data.SafeGet<IEnumParameter>("LimitState");

            // For each offset index, adds eleven per-offset instigator names suffixed with that
            // index; index 0, for example, yields RbwDepInfo_BtsOffset0.
            for (int i = 0; i < WlanSemMeasurement.WLAN_NUM_OFFSET; i++)
            {
                m_instigatorsForSwitchAction.Add("VbwRbwRatioAutoDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("VbwRbwRatioDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("RbwAutoDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("RbwDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("VbwAutoDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("VbwDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("SweepTimeAutoDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("SweepPointsDepInfo_BtsOffset" + i);
                m_instigatorsForSwitchAction.Add("OffsetStartFreqDepInfo_BTS" + i);
                m_instigatorsForSwitchAction.Add("OffsetStopFrequencyDepInfo_BTS" + i);
                m_instigatorsForSwitchAction.Add("SweepTypeDepInfo_BtsOffset" + i);
            }
            // Unsuffixed names for the offset start and stop frequency dependencies.
            m_instigatorsForSwitchAction.Add("OffsetStartFreqDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetStopFrequencyDepInfo_BTS");

            // Names of list and array parameter dependencies; a change instigated by any of them
            // also resets a non-IEEE limit state.
            m_instigatorsForSwitchAction.Add("OffsetFreqDefineArrayDepInfo");
            m_instigatorsForSwitchAction.Add("OffsetStartFreqListParamDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetStopFreqListParamDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetResBwListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetResBwAutoListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetVideoBwListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetVideoBwAutoListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetVbwRbwRatioListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetMeasBwListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("OffsetStateListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("OffsetSideListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("OffsetSweepTimeListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetSweepTimeAutoListParamArrayDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("LimitAbsStartListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("LimitAbsStopDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetLimitAbsStopListArray");
            m_instigatorsForSwitchAction.Add("LimitAbsCouplingListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("LimitRelStartListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("LimitRelStopDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetLimitRelStopListArray");
            m_instigatorsForSwitchAction.Add("LimitRelCouplingListParamArrayDepInfo");
            m_instigatorsForSwitchAction.Add("LimitFailMaskListParamArrayDepInfo");


            // Single-value offset and limit dependencies, which are handled the same way.
            m_instigatorsForSwitchAction.Add("OffsetStateDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetSideDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("OffsetMeasBwDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("LimitAbsStartDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("LimitAbsCouplingDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("LimitRelStartDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("LimitRelCouplingDepInfo_BTS");
            m_instigatorsForSwitchAction.Add("LimitFailMaskArrayDepInfo_BTS");

        }

        /// <summary> Implement the method which is declared virtual in the base class </summary>
        public override void Adjust()
        {
            // The base adjustment runs before any of the checks below.
            base.Adjust();

            // When user code drives resolution, the state is reset to IEEE before the instigator
            // is examined; the mask branch below can still override that reset.
            if (_dependencyResolver.ResolveType == DependencyResolveType.UserCode)
                m_limitState.Value = LimitState.IEEE;

            // Without an instigator, only the user-code reset above can have applied.
            if (_dependencyResolver.Instigator == null)
                return;

            // A change to the mask state decides the limit state directly: on selects ESCH3, off
            // selects IEEE.
            if (_dependencyResolver.Instigator is WlanSemTwo80MHzMaskStateDepInfo)
            {
                if (m_two80MHzMask.Value)
                {
                    m_limitState.Value = LimitState.ESCH3;
                }
                else
                {
                    m_limitState.Value = LimitState.IEEE;
                }
            }

            // A non-IEEE state such as ESCH3 reverts to IEEE when the instigator's Name is in the
            // switch-action list; an instigator whose name is not listed leaves it alone.
            if ((LimitState)m_limitState.Value != LimitState.IEEE)
            {
                string instigator = _dependencyResolver.Instigator.Name;
                if (m_instigatorsForSwitchAction.Contains(instigator))
                    m_limitState.Value = LimitState.IEEE;
            }
        }

        #region data member

        private IBooleanParameter m_two80MHzMask;
        private IEnumParameter m_limitState;
        /// <summary>
        /// Filled once in the constructor; Contains compares by exact, case-sensitive string match,
        /// scanning the whole list.
        /// </summary>
        private Collection<String> m_instigatorsForSwitchAction = new Collection<string>();
        /// <summary>
        /// Superiors given by name: the mask-state dependency's type name first, followed by the
        /// offset and limit list-parameter dependencies.
        /// </summary>
        private static string[] m_superiors = {typeof(WlanSemTwo80MHzMaskStateDepInfo).Name, 
                                                 "OffsetStartFreqListParamDepInfo_BTS", 
                                                 "OffsetStopFreqListParamDepInfo_BTS", 
                                                 "OffsetResBwListParamArrayDepInfo_BTS",
                                                 "OffsetResBwAutoListParamArrayDepInfo_BTS",
                                                 "OffsetVideoBwListParamArrayDepInfo_BTS",
                                                 "OffsetVideoBwAutoListParamArrayDepInfo_BTS",
                                                 "OffsetVbwRbwRatioListParamArrayDepInfo_BTS",
                                                 "OffsetVbwRbwRatioAutoListParamArrayDepInfo_BTS",
                                                 "OffsetMeasBwListParamArrayDepInfo",
                                                 "OffsetStateListParamArrayDepInfo",
                                                 "OffsetSideListParamArrayDepInfo",
                                                 "OffsetSweepTimeListParamArrayDepInfo_BTS",
                                                 "OffsetSweepTimeAutoListParamArrayDepInfo_BTS",
                                                 "LimitAbsStartListParamArrayDepInfo",
                                                 "LimitAbsStopListParamArrayDepInfo",
                                                 "LimitAbsCouplingListParamArrayDepInfo",
                                                 "LimitRelStartListParamArrayDepInfo",
                                                 "LimitRelStopListParamArrayDepInfo",
                                                 "LimitRelCouplingListParamArrayDepInfo",
                                                 "LimitFailMaskListParamArrayDepInfo"};
        #endregion
    }

    /// <summary>
    /// Wraps the Two80MHzMaskState parameter and derives it from the limit state, with the
    /// limit-state dependency as its only superior.
    /// </summary>
    public class WlanSemTwo80MHzMaskStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary> Constructor </summary>
        public WlanSemTwo80MHzMaskStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Two80MHzMaskState"),m_superiors)
        {
            m_two80MHzMask = data.SafeGet("Two80MHzMaskState") as IBooleanParameter;
            m_limitState = data.SafeGet<IEnumParameter>("LimitState");
        }

        /// <summary> Implement the method which is declared virtual in the base class </summary>
        public override void Adjust()
        {
            base.Adjust();
            // True exactly when the limit state is ESCH3; IEEE or any other value turns the mask
            // off.
            m_two80MHzMask.Value = ((LimitState)m_limitState.Value == LimitState.ESCH3);
        }

        #region data member
        private IBooleanParameter m_two80MHzMask;
        private IEnumParameter m_limitState;
        private static Type[] m_superiors = { typeof(WLANLimitStateDepInfo)}; 

        #endregion
    }

    /// <summary>
    /// Wraps the LimitStandard parameter and makes its availability follow the WLANRadioStd
    /// parameter, re-evaluated after the radio-standard dependency.
    /// </summary>
    public class WlanMaskStandardDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary> Constructor </summary>
        public WlanMaskStandardDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LimitStandard"),m_superiors)
        {
            m_radio = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        /// <summary> Implement the method which is declared virtual in the base class </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Only 802.11g, REVmc ag and VHT160 enable LimitStandard at all.
            if ((WLANRadioStandard)m_radio.Value == WLANRadioStandard.IEEE80211G
                || (WLANRadioStandard)m_radio.Value == WLANRadioStandard.IEEE80211REVmcAG
                || (WLANRadioStandard)m_radio.Value == WLANRadioStandard.IEEE80211VHT160)
            {
                this._externalObj.Enabled = true;
                // REVmc ag is the one standard that offers ESCH1, ESCH2 and ESCH4, so its branch
                // enables them and returns, skipping the reset and disabling below.
                if ((WLANRadioStandard)m_radio.Value == WLANRadioStandard.IEEE80211REVmcAG)
                {
                    ((IEnumParameter)this._externalObj).GetEnumMemberInfo(WlanSemMeasurement.WLANLimitStandard.ESCH1).Enabled = true;
                    ((IEnumParameter)this._externalObj).GetEnumMemberInfo(WlanSemMeasurement.WLANLimitStandard.ESCH2).Enabled = true;
                    ((IEnumParameter)this._externalObj).GetEnumMemberInfo(WlanSemMeasurement.WLANLimitStandard.ESCH4).Enabled = true;
                    return;
                }
                else if ((WlanSemMeasurement.WLANLimitStandard)this._externalObj.Value == WlanSemMeasurement.WLANLimitStandard.ESCH1
                    || (WlanSemMeasurement.WLANLimitStandard)this._externalObj.Value == WlanSemMeasurement.WLANLimitStandard.ESCH2
                    || (WlanSemMeasurement.WLANLimitStandard)this._externalObj.Value == WlanSemMeasurement.WLANLimitStandard.ESCH4)
                {
                    // For 802.11g and VHT160, a current ESCH1, ESCH2 or ESCH4 selection is moved
                    // to IEEE first, so the value does not stay on a member that is disabled next.
                    this._externalObj.Value = WlanSemMeasurement.WLANLimitStandard.IEEE;
                }
                ((IEnumParameter)this._externalObj).GetEnumMemberInfo(WlanSemMeasurement.WLANLimitStandard.ESCH1).Enabled = false;
                ((IEnumParameter)this._externalObj).GetEnumMemberInfo(WlanSemMeasurement.WLANLimitStandard.ESCH2).Enabled = false;
                ((IEnumParameter)this._externalObj).GetEnumMemberInfo(WlanSemMeasurement.WLANLimitStandard.ESCH4).Enabled = false;
            }
            else
            {
                // Any other radio standard disables the whole parameter and attaches the common
                // dependency-with-mode error message as the reason.
                this._externalObj.Enabled = false;
                this._externalObj.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.DependencyWithModeError);
            }
        }
        #region data member
        private IEnumParameter m_radio;
        private static Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo)}; 
        #endregion
    }
}
