using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the band limit extension setting, "UseGlobalExtendBandLimit", into the dependency
    /// graph, so the measurements can restart on it; BandLimitExtensionAssignOperation hands it to
    /// the engine.
    /// </summary>
    public class BandLimitExtensionDepInfo : DataObjDepInfo
    {
        public BandLimitExtensionDepInfo(IDataDictionary info)
            : base(info.SafeGet<IBooleanParameter>("UseGlobalExtendBandLimit"), info, new Type[] { })
        {
        }
    }
}
