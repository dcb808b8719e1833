/*
 * Keeps the uplink sync type pointing at an active auto-detected channel for user 1. Adjust walks
 * the fixed cycle RS, PUCCH, SRS, PRACH and back to RS, moving on whenever the current channel's
 * flag is off. It writes the result back only when it differs from the stored value.
 */
using Common.DR;
using Keysight.SA.Data;
namespace BriroDor.Measurements.LteAdvEvmCommon
{
    public class UlSyncTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// These parameters are looked up once in the constructor and reused on every Adjust.
        /// </summary>
        IEnumParameter ulSyncType;
        IBooleanParameter pucch,pusch,srs,prach;

        public UlSyncTypeDepInfo(BriroDor.InstInterfaces.IDataDictionary dic, string suffixStr)
            :
            base(dic.SafeGet<IParameter>("ULSyncType"),dic, new string[] {
                "UlAutoPrachActiveDepInfo"+suffixStr,
                "UlAutoPuschActiveDepInfo"+suffixStr,
                "UlAutoPucchActiveDepInfo"+suffixStr,
                "UlAutoSRSActiveDepInfo"+suffixStr
                    }, "UlSyncTypeDepInfo" + suffixStr)
        {
            ulSyncType = dic.SafeGet<IEnumParameter>("ULSyncType");

            pucch = dic.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active");
            pusch = dic.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active");
            srs = dic.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active");
            prach = dic.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active");
        }

        public override void Adjust()
        {
            // The base adjustment runs before the sync type is checked.
            base.Adjust();

            var type = (LteCevmUlSyncType)ulSyncType.Value;

            // Each step moves on only if the current type's channel is inactive. Example: RS with
            // PUSCH off and PUCCH off but SRS on ends at SRS.
            if (type == LteCevmUlSyncType.RS && !pusch.Value)
                type = LteCevmUlSyncType.PUCCH;

            if (type == LteCevmUlSyncType.PUCCH && !pucch.Value)
                type = LteCevmUlSyncType.SRS;

            if (type == LteCevmUlSyncType.SRS && !srs.Value)
                type = LteCevmUlSyncType.PRACH;

            if (type == LteCevmUlSyncType.PRACH && !prach.Value)
                type = LteCevmUlSyncType.RS;

            // After one pass the walk can land back on RS with PUSCH off, since PRACH falls
            // through to RS. Example: PRACH with only SRS on goes to RS, then to SRS here. With no
            // channel active the result is RS.
            if (type == LteCevmUlSyncType.RS && !pusch.Value)
            {
                if (pucch.Value)
                    type = LteCevmUlSyncType.PUCCH;
                else if (srs.Value)
                    type = LteCevmUlSyncType.SRS;
            }

            // Writing only on a real change avoids setting the parameter to the value it already
            // holds.
            if ((LteCevmUlSyncType)ulSyncType.Value != type)
                ulSyncType.Value = type;
        }
    }
}
