/*
 * Keeps the display suffix of the "PSD Limit" double parameter in step with the "PSD Unit" enum
 * parameter. The constructor hands "PSD Limit" to the base class as the object this info adjusts
 * and names "PSD Unit" in the array it passes along. Adjust then reads the unit and picks the
 * suffix.
 */
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using static BriroDor.Names;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.ChannelPower
{
    public class PsdLimitDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IDoubleParameter PsdLimit
        {
            get
            {
                return (IDoubleParameter) ExternalObject;
            }
        }
        
        private PowerSpectralDensityUnit PsdUnit
        {
            get
            {
                return (PowerSpectralDensityUnit)_data.SafeGet<IEnumParameter>("PSD Unit").Value;
            }
        }

        public PsdLimitDepInfo(IDataDictionary dict)
            : base(GetExternalObject(dict), dict, new []{"PSD Unit"}, typeof(PsdLimitDepInfo).Name)
        {
        }

        private static IDoubleParameter GetExternalObject(IDataDictionary data)
        {
            return data.SafeGet<IDoubleParameter>("PSD Limit");
        }

        public override void Adjust()
        {
            // Only DbmPerHz gets the per-hertz suffix; every other unit value falls to the
            // per-megahertz suffix.
            if (PsdUnit == PowerSpectralDensityUnit.DbmPerHz)
            {
                PsdLimit.FormattedValueSuffix = SoftpanelResources.DbmPerHz;
            }
            else
            {
                PsdLimit.FormattedValueSuffix = SoftpanelResources.DbmPerMHz;
            }
        }       
    }
}
