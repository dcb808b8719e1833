/*
 * Computes the RBW for LTE-Advanced channel power while RBW auto is on: the smallest CHP_rbw among
 * the carriers being measured, capped at 3 MHz. The constructor registers the info under
 * RbwDepInfo's name with a fixed list of superiors. FirstChange turns auto off, after which Adjust
 * leaves the RBW value alone.
 */
using System.Linq;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Measurements.LteAdvCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdv
{
    public class LteAdvChpRbwDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_span;
        private IBooleanParameter m_isRbwAuto;
        /// <summary>
        /// Span, RBW auto, carrier count, carrier array and the five integration bandwidth entries
        /// numbered 0 to 4, the last given as literal names.
        /// </summary>
        private static readonly string[] superiors = new[] 
                                                         {
                                                             typeof(SpanDepInfo).Name, 
                                                             typeof(RbwAutoDepInfo).Name,
                                                             typeof(NumberOfComponentCarriersDepInfo).Name,
                                                             typeof(MultiCarrierArrayDepInfo).Name,
                                                             "ChpIntegBwDepInfo0",
                                                             "ChpIntegBwDepInfo1",
                                                             "ChpIntegBwDepInfo2",
                                                             "ChpIntegBwDepInfo3",
                                                             "ChpIntegBwDepInfo4"
                                                          };
       

        
        public LteAdvChpRbwDepInfo(IFrequencyParameter rbw, IFrequencyParameter span, IBooleanParameter isRbwAuto)
            : base(rbw, superiors)
        {
            // Takes RbwDepInfo's type name rather than this class's own.
            _name = typeof(RbwDepInfo).Name;
            m_rbw = rbw;
            m_span = span;
            m_isRbwAuto = isRbwAuto;
        }

        public override void FirstChange()
        {
            // With auto false, every later Adjust skips its calculation and keeps the current RBW.
            m_isRbwAuto.Value = false;
        }

        public override void Adjust()
        {

            if (m_isRbwAuto.Value)
            {
                var rbwValue = CalculateRbw(_data);
                // Cap example: a computed 5e6 is written as 3e6, while 1e6 is written unchanged.
                if (rbwValue > 3e6)
                {
                    m_rbw.Value = 3e6;
                    return;
                }
                m_rbw.Value = rbwValue;
            }
            
        }


        private double CalculateRbw(IDataDictionary dict)
        {               
            // Only the first NumberOfCarriers entries are considered, and of those only ones with
            // MeasureOn set. Example: CHP_rbw values 30e3 (on), 10e3 (off) and 100e3 (on) give
            // 30e3. If no carrier is on, the minimum falls back to entry 0's CHP_rbw.
            return (from c in LteAdvEntireCarrierInfo.LteAdvCarrierInfoList.Take(LteAdvEntireCarrierInfo.NumberOfCarriers) where c.MeasureOn select c.CHP_rbw).DefaultIfEmpty(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[0].CHP_rbw).Min();
        }
    }
}
