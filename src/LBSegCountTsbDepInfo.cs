/*
 * Fixes "Layer B Segment Count Tsb" from the integer "Segment Num", with SegNumDepInfo as its
 * superior. When the resolver reports an instigator, the count is pinned to a single value and the
 * parameter is disabled. With no instigator, it returns to its default.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{   /// <summary>
    /// LBSegCount Dependence Information
    /// </summary>
    public class LBSegCountTsbDepInfo : DataObjDepInfo
    {
        private static System.Type[] m_superiors =
     new System.Type[] { 
                typeof(SegNumDepInfo),
      };
        private IIntParameter m_LayerBSegCount;

        private IIntParameter m_SegNum;

        /// <summary>
        /// LBSegCount Tsb Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LBSegCountTsbDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Layer B Segment Count Tsb"), data,m_superiors)
        {
            m_LayerBSegCount = data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            m_SegNum = data.SafeGet<IIntParameter>("Segment Num");
        }

        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {

            if (_dependencyResolver.Instigator != null)
            {
                // The parameter is enabled first, so a segment number other than 3 or 1 leaves the
                // count enabled with its range and value untouched.
                m_LayerBSegCount.Enabled = true;

                // Three segments pin layer B to exactly 2, and one segment pins it to 0. In both
                // cases the minimum, maximum and value are made equal, and the parameter is then
                // disabled.
                if(m_SegNum.Value == 3)
                {
                    m_LayerBSegCount.MaxValue = 2;
                    m_LayerBSegCount.MinValue = 2;
                    m_LayerBSegCount.Value = 2;
                    m_LayerBSegCount .Enabled = false;
                  }
                else if(m_SegNum.Value == 1)

                {
                    m_LayerBSegCount.MinValue = 0;
                    m_LayerBSegCount.MaxValue = 0;
                    m_LayerBSegCount.Value = 0;
                    m_LayerBSegCount.Enabled = false;
                }
            }
            else
            {

                m_LayerBSegCount.Value = m_LayerBSegCount.DefaultValue;

            }
        }

    }
}
