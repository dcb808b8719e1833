/*
 * Keeps PRACH exclusive with the other auto-detected uplink channels for user 1. Turning the PRACH
 * flag on clears the PUSCH, PUCCH and SRS flags. The second class watches a boolean named by the
 * caller and clears PRACH when that flag turns on. Both act only on FirstChange and only when the
 * new value is true, so turning a flag off changes nothing.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    public class UlAutoPrachActiveDepInfo : DataObjDepInfo
    {

        /// <summary>
        /// Passes null for the dependency names and binds to the user-1 auto PRACH flag.
        /// </summary>
        public UlAutoPrachActiveDepInfo(BriroDor.InstInterfaces.IDataDictionary dic,string suffixStr)
            :base( dic.SafeGet<IParameter>("DemodLTE_Auto_UL_U1_PRACH_Active")
            , dic, null, "UlAutoPrachActiveDepInfo" + suffixStr)
         {
         }

        public override void FirstChange()
        {
            IBooleanParameter autoModeActive = _externalObj as IBooleanParameter;
            if (autoModeActive.Value)
            {
                IBooleanParameter pusch = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active");
                pusch.Value = false;

                IBooleanParameter pucch = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active");
                pucch.Value = false;
                
                IBooleanParameter srs = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active");
                srs.Value = false;
            }
        }
    }


    public class UlAutoExtraPrachActiveDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// doName selects the watched boolean parameter and depInfoName names this handler.
        /// </summary>
        public UlAutoExtraPrachActiveDepInfo(BriroDor.InstInterfaces.IDataDictionary dic,string doName, string depInfoName)
            :base( dic.SafeGet<IParameter>(doName)
            , dic, null, depInfoName)
         {            
         }

        public override void FirstChange()
        {
            IBooleanParameter autoModeActive = _externalObj as IBooleanParameter;
            if (autoModeActive.Value)
            {
                 IBooleanParameter autoModePrach = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active");
                 autoModePrach.Value = false;
            }
        }
    }
}
