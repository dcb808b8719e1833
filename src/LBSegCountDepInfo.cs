/*
 * Derives the range and value of "Layer B Segment Count" from the layer A and layer C counts, so
 * that the three layers add up to 13 segments. LASegCountDepInfo is its superior. The Instigator
 * check on the resolver chooses between recomputing from the other layers and restoring the
 * default.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{   /// <summary>
    /// LBSegCount Dependence Information
    /// </summary>
    public class LBSegCountDepInfo : DataObjDepInfo
    {

        private static System.Type[] m_superiors =
           new System.Type[] { 
                typeof(LASegCountDepInfo),
      };

        private IIntParameter m_LayerASegCount;

        private IIntParameter m_LayerBSegCount;

        private IIntParameter m_LayerCSegCount;

        /// <summary>
        /// LBSegCount Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LBSegCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Layer B Segment Count"), data, m_superiors)
        {
            m_LayerASegCount = data.SafeGet<IIntParameter>("Layer A Segment Count");
            m_LayerBSegCount = data.SafeGet<IIntParameter>("Layer B Segment Count");
            m_LayerCSegCount = data.SafeGet<IIntParameter>("Layer C Segment Count");
        }

        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {

            if (_dependencyResolver.Instigator != null)
            {
                m_LayerBSegCount.Enabled = true;
                // With layer A holding all 13 segments, layer B's range collapses to 0 to 0.
                // Otherwise the range is 1 to 13 minus A; for example, A = 5 gives 1 to 8.
                if (m_LayerASegCount.Value == 13)
                {
                    m_LayerBSegCount.MinValue = 0;
                    m_LayerBSegCount.MaxValue = 13 - m_LayerASegCount.Value;
                }
                else
                {
                    m_LayerBSegCount.MaxValue = 13 - m_LayerASegCount.Value;
                    m_LayerBSegCount.MinValue = 1;
                }
                // The value is whatever remains after A and C; for example, A = 5 and C = 3 give B
                // = 5.
                m_LayerBSegCount.Value = 13 - m_LayerASegCount.Value - m_LayerCSegCount.Value;
            }
            else
            {
                
                // Both branches end at a range of 1 to 12. When the maximum is below 1, it is
                // raised first, so the minimum never sits above the maximum between the two
                // assignments.
                if (m_LayerBSegCount.MaxValue < 1)
                {
                    m_LayerBSegCount.MaxValue = 12;
                    m_LayerBSegCount.MinValue = 1;
                }
                else
                {
                    m_LayerBSegCount.MinValue = 1;
                    m_LayerBSegCount.MaxValue = 12;
                }
                m_LayerBSegCount.Value = m_LayerBSegCount.DefaultValue;
            }
        }

    }
}
