/*
 * Keeps uplink auto channel activation flags exclusive: turning on the single PRACH flag clears
 * the PUSCH, PUCCH and SRS flags, and turning on another named PRACH flag clears the single PRACH
 * flag. Both act only in FirstChange and only when their own flag is true, so setting a flag to
 * false changes nothing else.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.MsrCevm
{
    public class UlAutoPrachActiveDepInfo : DataObjDepInfo
    {
        public UlAutoPrachActiveDepInfo(IDataDictionary dic, string suffixStr) : base(dic.SafeGet<IParameter>("DemodLTE_Auto_UL_U1_PRACH_Active"),
             dic, null, "UlAutoPrachActiveDepInfo" + suffixStr)
        {
        }

        public override void FirstChange()
        {
            IBooleanParameter doPrachActive = (IBooleanParameter)_externalObj;

            if (doPrachActive.Value)
            {
                IBooleanParameter doPusch = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active");
                doPusch.Value = false;
                IBooleanParameter doPucch = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active");
                doPucch.Value = false;
                IBooleanParameter doSRS = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active");
                doSRS.Value = false;   
            }
        }
    }

    public class UlAutoExtraPrachActiveDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The caller supplies both the watched flag and the entry name, and no related entry names
        /// are passed to the base.
        /// </summary>
        public UlAutoExtraPrachActiveDepInfo(IDataDictionary dic, string doName, string depInfoName)
            : base(dic.SafeGet<IParameter>(doName), dic, null, depInfoName)
        { 
        }

        public override void FirstChange()
        {
            IBooleanParameter doPrachActive = (IBooleanParameter)_externalObj;

            if (doPrachActive.Value)
            {
                IBooleanParameter doSinglePrach = _data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PRACH_Active");
                doSinglePrach.Value = false;
            }   
        }
    }
}
