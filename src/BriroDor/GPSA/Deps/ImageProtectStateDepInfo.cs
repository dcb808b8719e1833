using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the image protection (software preselection) state, "ImageProtectState", into the
    /// dependency graph, so the sweep and restart rules can name it as a superior.
    /// </summary>
    public class ImageProtectStateDepInfo : DataObjDepInfo
    {
        public ImageProtectStateDepInfo(IDataDictionary info)
            : base(info.SafeGet<IBooleanParameter>("ImageProtectState"), info, new Type[] { })
        {
        }
    }
}
