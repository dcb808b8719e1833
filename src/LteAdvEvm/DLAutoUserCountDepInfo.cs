/*
 * Restricts the per-carrier automatic downlink user count "DemodLTE_Auto_DL_Count" to one value,
 * set by whether HOM is enabled: exactly 4 users with HOM and exactly 3 without. It depends on
 * "HOMEnabledDepInfo" plus the same suffix, so a HOM toggle triggers Adjust.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.GpsaTypes;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class DLAutoUserCountDepInfo : DataObjDepInfo
    {
        private IDataDictionary _ccDic;
        public DLAutoUserCountDepInfo(IDataDictionary dic, string suffixStr
            ) : base(dic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count"), dic, new string[] { "HOMEnabledDepInfo" + suffixStr }, "DLAutoUserCountDepInfo" + suffixStr)
        {
            _ccDic = dic;
        }

        public override void Adjust()
        {
            IBooleanParameter _homEnable = _ccDic.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled");
            if (_homEnable.Value)
            {
                // Going from 3 to 4, the maximum is raised before the minimum, so the minimum
                // never exceeds the maximum between the two writes.
                _ccDic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count").MaxValue = 4;
                _ccDic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count").MinValue = 4;
                _ccDic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count").DefaultValue = 4;
            }
            else
            {
                // Going from 4 to 3, the order is reversed: the minimum is lowered first, so the
                // range stays valid at each step.
                _ccDic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count").MinValue = 3;
                _ccDic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count").MaxValue = 3;
                _ccDic.SafeGet<IIntParameter>("DemodLTE_Auto_DL_Count").DefaultValue = 3;
            }
        }
    }
}
