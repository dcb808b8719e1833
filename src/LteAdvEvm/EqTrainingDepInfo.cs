/*
 * Enables or disables the RSD member of the per-carrier equalizer training enum, based on link
 * direction, transmit antenna count and uplink sync type. It depends on NumTxAntennaDepInfo and
 * UlSyncTypeDepInfo with the same suffix, and on LinkTypeDepInfo, which takes no suffix and is
 * therefore shared by all carriers. Adjust also sets the message shown when RSD is disabled.
 */
using Keysight.SA.Data;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class EqTrainingDepInfo : DataObjDepInfo
    {
        public EqTrainingDepInfo(IDataDictionary dic, string suffixStr
            ) : base(dic.SafeGet<IParameter>("DemodLTEEqTraining"), dic, new string[] {"NumTxAntennaDepInfo" + suffixStr,
            "UlSyncTypeDepInfo" + suffixStr,typeof(LinkTypeDepInfo).Name}, "EqTrainingDepInfo" + suffixStr)
        {
        }

        public override void Adjust()
        {
            base.Adjust();

            IEnumParameter linkTypeParam = _data.SafeGet<IEnumParameter>("DemodLTELinkType");
            IEnumParameter numTxParam = _data.SafeGet<IEnumParameter>("DemodLTENumTxAntenna");
            IEnumParameter cevmUlSyncTypeParam = _data.SafeGet<IEnumParameter>("ULSyncType");
            
            IEnumParameter eqTrainingParam = _data.SafeGet<IEnumParameter>("DemodLTEEqTraining");
            EnumMemberInfo rsdMemberInfo = eqTrainingParam.GetEnumMemberInfo(LteEqTraining.RSD);

            // The message is rebuilt on every Adjust and joins the RSD display name with the
            // common "not applicable" text.
            rsdMemberInfo.DisabledErrorMessage = EnumDisplayNames.LteRsData + ApplicationResourceHelper.GetMessage(CommonResources.SettingEnumNotApplicable_Msg);

            // Case #1 : Downlink measurement w link type FDD,TDD and antenna count one
            // Case #2 : Uplink measurement w link type FDD,TDD and antenna count one & Uplink Sync type is not PRACH
            rsdMemberInfo.Enabled = ((LteLinkType)linkTypeParam.Value == LteLinkType.Downlink
                                    && (LteNumTxAntenna)numTxParam.Value == LteNumTxAntenna.One)
                                    || ((LteLinkType)linkTypeParam.Value == LteLinkType.Uplink && 
                                    ((LteCevmUlSyncType)cevmUlSyncTypeParam.Value) != LteCevmUlSyncType.PRACH);

        }
    }
}
