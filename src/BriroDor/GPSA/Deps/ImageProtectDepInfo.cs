using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Puts the image protection (software preselection) mode, "ImageProtect", into the
    /// dependency graph below its state, for the measurement that owns it.
    /// </summary>
    public class ImageProtectDepInfo : DataObjDepInfo
    {
        private static readonly Type[] s_superiors = { typeof(ImageProtectStateDepInfo) };

        public ImageProtectDepInfo(IDataDictionary info, IMeasurement meas)
            : base(info.SafeGet<IEnumParameter>("ImageProtect"), info, s_superiors)
        {
            Measurement = meas;
        }

        public IMeasurement Measurement { get; }
    }
}
