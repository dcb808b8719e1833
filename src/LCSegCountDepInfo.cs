/*
 * Recomputes "Layer C Segment Count" as whatever remains of 13 after layers A and B, with
 * LASegCountDepInfo and LBSegCountDepInfo as its superiors. It sets only the value, never the
 * range. It does nothing when the resolver reports no instigator.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{   /// <summary>
    /// SegCount Dependence Information
    /// </summary>
    public class LCSegCountDepInfo : DataObjDepInfo
    {

        private static System.Type[] m_superiors =
              new System.Type[] { 
                typeof(LASegCountDepInfo),
                typeof(LBSegCountDepInfo)
      };
        private IIntParameter m_LayerASegCount;

        private IIntParameter m_LayerBSegCount;

        private IIntParameter m_LayerCSegCount;

        /// <summary>
        /// LCSegCount Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LCSegCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Layer C Segment Count"), data, m_superiors)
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
                // The instigator is matched by comparing its Name with the LASegCountDepInfo class
                // name.
                if (_dependencyResolver.Instigator.Name == typeof(LASegCountDepInfo).Name)
                {
                    // A change coming from layer A updates C only when A grew beyond its
                    // PreviousValue; a decrease or an equal value leaves C alone. Any other
                    // instigator always recomputes; for example, A = 7 and B = 3 give C = 3.
                    if (m_LayerASegCount.Value > m_LayerASegCount.PreviousValue)
                    {
                        m_LayerCSegCount.Value = 13 - m_LayerASegCount.Value - m_LayerBSegCount.Value;
                    }
                }
                else
                {
                    m_LayerCSegCount.Value = 13 - m_LayerASegCount.Value - m_LayerBSegCount.Value;
                }
            }
        }

    }
}
