/*
 * Sets the input span from the selected demodulation LTE bandwidth whenever the CEVM
 * mode-bandwidth node or the acquisition-mode node changes. One bandwidth-to-span table applies
 * when the instrument product family is NR and another applies otherwise. The result is clamped to
 * the span parameter's maximum. The span parameter is read from the first dictionary, while the
 * second dictionary is the one handed to the base class.
 */
using Keysight.SA.Data;
using BriroDor.Vsa;
using BriroDor.Measurements;
using BriroDor.Measurements.VSA;
using Agilent.TMFramework.DataVisualization;
using Agilent.Vsa.Measurement;
using BriroDor.Instrument.Shared;
using Common.DR;
using Agilent.Vsa.Assets;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.LteAdvEvm
{
    public class EvmSpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The bandwidth dependency name carries the caller's suffix, but this node is always
        /// registered as "EvmSpanDepInfo".
        /// </summary>
        public EvmSpanDepInfo(IDataDictionary dic, IDataDictionary ccDic, string suffixStr)
            : base(dic.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan),
            ccDic, new string[] { "CevmModeBWDepInfo" + suffixStr, "AcquisitionModeDepInfo" }, "EvmSpanDepInfo")
        {
        }

        public override void Adjust()
        {
            doAdjust();
        }

        private void doAdjust()
        {
            bool isNR = BriroDor.Utils.LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.NR;
            IEnumParameter dmodBWValue = _data.SafeGet<IEnumParameter>("DemodLTEBW");
            // 6.144 MHz is kept when the bandwidth matches no case below.
            double lteInputSpan = 6.144e6;
            // On NR the span equals the nominal channel bandwidth, for example LTEBW_10 gives 10
            // MHz; LTEBW_1_92 gives 1.536 MHz.
            if (isNR)
            {
                switch ((LteBWType)dmodBWValue.Value)
                {
                    case LteBWType.LTEBW_1P4:
                        lteInputSpan = 1.4e6;
                        break;
                    case LteBWType.LTEBW_3:
                        lteInputSpan = 3e6;
                        break;
                    case LteBWType.LTEBW_5:
                        lteInputSpan = 5e6;
                        break;
                    case LteBWType.LTEBW_10:
                        lteInputSpan = 10e6;
                        break;
                    case LteBWType.LTEBW_15:
                        lteInputSpan = 15e6;
                        break;
                    case LteBWType.LTEBW_20:
                        lteInputSpan = 20e6;
                        break;
                    case LteBWType.LTEBW_1_92:
                        lteInputSpan = 1.536e6;
                        break;
                }
            }
            else
            {
                // Otherwise wider spans are used. Pairs share a value: 3 and 5 MHz both give 6.144
                // MHz, and 15 and 20 MHz both give 24.576 MHz, while 10 MHz gives 12.288 MHz.
                switch ((LteBWType)dmodBWValue.Value)
                {
                    case LteBWType.LTEBW_1P4:
                        lteInputSpan = 3.072e6;
                        break;
                    case LteBWType.LTEBW_3:
                        lteInputSpan = 6.144e6;
                        break;
                    case LteBWType.LTEBW_5:
                        lteInputSpan = 6.144e6;
                        break;
                    case LteBWType.LTEBW_10:
                        lteInputSpan = 12.288e6;
                        break;
                    case LteBWType.LTEBW_15:
                        lteInputSpan = 24.576e6;
                        break;
                    case LteBWType.LTEBW_20:
                        lteInputSpan = 24.576e6;
                        break;
                    case LteBWType.LTEBW_1_92:
                        lteInputSpan = 1.536e6;
                        break;
                }
            }
            // Only the upper limit is checked. For example, with a maximum of 20 MHz and a table
            // value of 24.576 MHz, the span becomes 20 MHz.
            IFrequencyParameter lteInputSpanParameter = this.ExternalObject as IFrequencyParameter;
            if (lteInputSpanParameter.MaxValue < lteInputSpan)
            {
                lteInputSpanParameter.Value = lteInputSpanParameter.MaxValue;
            }
            else
            {
                lteInputSpanParameter.Value = lteInputSpan;
            }
        }
    }
}
