/*
 * Re-runs the reference filter enabling of the owning digital demod measurement each time Adjust
 * runs, and does nothing when the measurement is of another type.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.DemodDig
{
    public class ReferenceFilterDepInfo : VsaDepInfoBase
    {

        public ReferenceFilterDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
            : base(dict, targetKey, dependsOn)
        {

        }

        public override void Adjust()
        {
            DemodDigMeasurement dmdm = this.Measurement as DemodDigMeasurement;
            if (dmdm != null)
            {
                dmdm.PresetRefFilterEnumEnabled();
            }


        }
    }
}
