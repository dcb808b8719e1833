/*
 * Keeps the 1-based reference carrier index within the carrier count. The value is clipped when
 * the reference carrier first changes and again during Adjust, when the instigator is a
 * DataObjDepInfo. The carrier count dependency is declared so that changes to the count lead to
 * Adjust.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
namespace BriroDor.Measurements
{
    public class GsmRefCarrierDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter m_numOfCarriers;
        private IIntParameter m_refCarrier;

        public GsmRefCarrierDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("RefCarrier"),
            new System.Type[] { 
                    typeof(GsmNumOfCarriersDepInfo)
            }
            )
        {
            m_numOfCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
            m_refCarrier = dict.SafeGet<IIntParameter>("RefCarrier");
        }

        public override void FirstChange()
        {
            // Only the carrier count is checked for null before clipping.
            if (null != m_numOfCarriers)
            {
                ClippedRefCarrierToNumOfCarriersIfNeeded();
            }
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator as global::Common.DR.DataObjDepInfo != null)
            {
                ClippedRefCarrierToNumOfCarriersIfNeeded();
            }
        }

        private void ClippedRefCarrierToNumOfCarriersIfNeeded()
        {
            // Unlike the break point, the cap here is N, not N-1. Example: with 3 carriers, a
            // reference of 5 becomes 3.
            if (m_refCarrier.Value > m_numOfCarriers.Value)
            {
                m_refCarrier.Value = m_numOfCarriers.Value;
            }
        }
    }
}
