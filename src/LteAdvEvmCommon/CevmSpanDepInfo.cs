/*
 * Computes the span written to the InfoBw frequency parameter (the external object) from the LTE
 * demodulation bandwidth enum. It picks one of two lookup tables depending on whether the
 * instrument product family is MXA. When built with two dictionaries and isSpanSuperior set, the
 * InputSpan value from the main dictionary replaces the table value. The result is then capped at
 * the parameter's MaxValue before being written. The single-dictionary constructor leaves m_dic
 * null and m_isSpanSuperior false, so doAdjust never reads m_dic on that path.
 */
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    public class CevmSpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// When true, InputSpan from m_dic replaces the table span; only the four-argument
        /// constructor can set it, otherwise it keeps the bool default of false.
        /// </summary>
        private bool m_isSpanSuperior;
        //dic is where the analysis bw is a dependency, ccDic is where the info bw is a dependency 
        private IDataDictionary m_ccDic;
        
        //CA uses CevmSpanDepInfo, but m_dic will be null in this case 
        private IDataDictionary m_dic;
        /// <summary>
        /// Single-dictionary form: InfoBw, DemodLTEBW and the base dictionary all come from dic,
        /// and only the mode-bandwidth dependency is listed.
        /// </summary>
        public CevmSpanDepInfo(IDataDictionary dic, string suffixStr)
            : base(dic.SafeGet<IFrequencyParameter>("InfoBw")
            , dic, new string[] { "CevmModeBWDepInfo" + suffixStr }, "CevmSpanDepInfo" + suffixStr)
        {
            this.m_ccDic = dic;
            this.m_dic = null;

        }
        /// <summary>
        /// Two-dictionary form: the written InfoBw and the DemodLTEBW read both come from ccDic,
        /// while dic is the base dictionary and the source of InputSpan; it also lists
        /// EvmSpanDepInfo as a dependency.
        /// </summary>
        public CevmSpanDepInfo(IDataDictionary dic, IDataDictionary ccDic, string suffixStr, bool isSpanSuperior)
            : base(ccDic.SafeGet<IFrequencyParameter>("InfoBw")
            ,dic, new string[] { "CevmModeBWDepInfo" + suffixStr, "EvmSpanDepInfo" }, "CevmSpanDepInfo" + suffixStr)
         {
             this.m_isSpanSuperior = isSpanSuperior;
             this.m_ccDic = ccDic;
             this.m_dic = dic;
         }

        public override void Adjust()
        {
            doAdjust();
        }

        private void doAdjust()
        {
            // MXA spans equal the nominal channel bandwidth (e.g. 10 MHz gives 10e6); other
            // families use the larger values in the second table (10 MHz gives 12.288e6).
            bool isEVMPhysicalLayer = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MXA;
            IEnumParameter bw = m_ccDic.SafeGet<IEnumParameter>("DemodLTEBW");
            // Fallback kept when the bandwidth value matches no case in the chosen table.
            double span = 6.144e6;
            if (isEVMPhysicalLayer)
            {
                switch ((LteBWType)bw.Value)
                {
                    case LteBWType.BW1_4MHz:
                        span = 1.4e6;
                        break;
                    case LteBWType.BW3MHz:
                        span=3.0e6;
                        break;
                    case LteBWType.BW5MHz:
                        span=5.0e6;
                        break;
                    case LteBWType.BW10MHz:
                        span=10.0e6;
                        break;
                    case LteBWType.BW15MHz:
                        span=15.0e6;
                        break;
                    case LteBWType.BW20MHz:
                        span=20.0e6;
                        break;
                    case LteBWType.BW200kHz:
                        // The 200 kHz setting maps to 0.18 MHz, not 0.2 MHz.
                        span=0.18e6;
                        break;
                    default:
                        break;

                }
            }
            else
            {
                switch ((LteBWType)bw.Value)
                {
                    case LteBWType.BW1_4MHz:
                        span = 3.072e6;
                        break;
                    case LteBWType.BW3MHz:
                        span = 6.144e6;
                        break;
                    case LteBWType.BW5MHz:
                        span = 6.144e6;
                        break;
                    case LteBWType.BW10MHz:
                        span = 12.288e6;
                        break;
                    case LteBWType.BW15MHz:
                        span = 24.576e6;
                        break;
                    case LteBWType.BW20MHz:
                        span = 24.576e6;
                        break;
                    case LteBWType.BW200kHz:
                        span = 1.536e6;
                        break;
                    default:
                        break;
                }
            }
            IFrequencyParameter externalSpan = _externalObj as IFrequencyParameter;
            // The input span is copied whenever it differs from the table value, so with this flag
            // set the input span always wins.
            if (m_isSpanSuperior)
            {
                IFrequencyParameter inputSpanFreq = m_dic.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
                if (inputSpanFreq.Value != span)
                {
                    span = inputSpanFreq.Value;
                }
            }
            // Only the upper bound is enforced: a table value of 24.576e6 with MaxValue 20e6 is
            // written as 20e6; a value below MinValue is not raised.
            if ((double)externalSpan.MaxValue < span)
            {
                span = (double)externalSpan.MaxValue;
            }
            externalSpan.Value = span;
        }
    }
}
