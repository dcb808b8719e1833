using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Agilent.Physics;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the LISN network type, "LISNType", into the dependency graph, and sets the LISN
    /// control settings (type, user port line, protective earth and high-pass filter) that the
    /// EMI measurements read when they set up the receiver.
    /// </summary>
    public class LISNTypeDepInfo : DataObjDepInfo
    {
        public LISNTypeDepInfo(IDataDictionary info)
            : base(info["LISNType"], info, new Type[] { })
        {
        }

        public static void SetLISNValue(IDataDictionary data, LISNType type, UserPortLine userPort, LISNPEarth pEarth, bool highPass)
        {
            data.SafeGet<IEnumParameter>("LISNType").Value = type;
            data.SafeGet<IEnumParameter>("UserPortLine").Value = userPort;
            data.SafeGet<IEnumParameter>("LISNPEarth").Value = pEarth;
            data.SafeGet<IBooleanParameter>("HighPassFilterMode").Value = highPass;
        }
    }
}
