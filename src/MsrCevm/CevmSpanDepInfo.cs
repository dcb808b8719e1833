/*
 * Sets the span frequency parameter from the selected LTE demodulation bandwidth, capped at the
 * span's maximum. The base class receives the InfoBw parameter as the object written here, one
 * related entry name and this entry's own name, each name suffixed with suffixStr.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.Lte;

namespace BriroDor.Measurements.MsrCevm
{
    public class CevmSpanDepInfo : DataObjDepInfo
    {
        public CevmSpanDepInfo(IDataDictionary dic, string suffixStr) : base(dic.SafeGet<IFrequencyParameter>("InfoBw"), dic, new string[] { "CevmModeBWDepInfo" + suffixStr }, "CevmSpanDepInfo" + suffixStr)
        {
        }

        public override void Adjust()
        {
            doAdjust();
        }

        private void doAdjust()
        {
            IEnumParameter bwE = _data.SafeGet<IEnumParameter>("DemodLTEBW");
            // This value is kept when the enum matches none of the cases below.
            double bwVal = 6144E3;
            switch ((LteBWType)bwE.Value)
            {
                case LteBWType.MHz1_4:
                    bwVal = 3.072E6;
                    break;
                case LteBWType.MHz3:
                    bwVal = 6.144E6;
                    break;
                case LteBWType.MHz5:
                    bwVal = 6.144E6;
                    break;
                case LteBWType.MHz10:
                    bwVal = 12.288E6;
                    break;
                case LteBWType.MHz15:
                    bwVal = 24.576E6;
                    break;
                case LteBWType.MHz20:
                    bwVal = 24.576E6;
                    break;
            }

            IFrequencyParameter span = (IFrequencyParameter)_externalObj;

            // Example: for MHz10 the target is 12.288E6, and if span.MaxValue is 10E6 the span is
            // set to 10E6 instead, so the write never exceeds the maximum.
            if (span.MaxValue < bwVal)
            {
                span.Value = span.MaxValue;
            }
            else
            {
                span.Value = bwVal;
            }
        }
    }
}
