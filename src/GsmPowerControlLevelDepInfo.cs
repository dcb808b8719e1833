/*
 * Binds the PwrCtrlLvl integer parameter. On its first change, the PwrCtrlLvlStateAutorange flag
 * is turned off, so setting a power control level ends auto ranging; a missing flag is ignored.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements{
    public class GsmPowerControlLevelDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _pwrCtrlLvlAuto = null;

        public GsmPowerControlLevelDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("PwrCtrlLvl"))
        {
            _pwrCtrlLvlAuto = dict.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
        }

        public override void FirstChange()
        {
            if (_pwrCtrlLvlAuto != null)
            {
                _pwrCtrlLvlAuto.Value = false;
            }
        }
    }
}
