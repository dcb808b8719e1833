/*
 * Caps the Meas Offset integer by a limit derived from Rho Calc Length, its only superior.
 */
using System;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class MeasOffsetDepInfo : DataObjDepInfo
    {
        public MeasOffsetDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IIntParameter>("Meas Offset"), data, new Type[] { typeof(RhoCalcLengthDepInfo) }) { }

        public override void FirstChange()
        {
            CheckConsistency();
        }

        public override void Adjust()
        {
            CheckConsistency();
        }

        private void CheckConsistency()
        {
            Keysight.SA.Data.IIntParameter im2 = (Keysight.SA.Data.IIntParameter)_externalObj;
            double rho_cal_len = DDUtil.ExtractDoubleVal(_data, "Rho Calc Length");
            // For example, a Rho Calc Length of 0.0101 divides to 15.15, truncates to 15 and gives
            // a maxVal of 11; any offset of 11 or more is then set to 10.
            int maxVal = (int)(rho_cal_len / 0.0006666666666666666) - 4;
            if (im2.Value >= maxVal) { im2.Value = maxVal - 1; }
        }
    }
}
