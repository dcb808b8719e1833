/*
 * Keeps the absolute and relative X of time-domain markers consistent after one marker changes. A
 * relative marker's absolute X is its reference's absolute X plus its own offset; any other
 * marker's absolute X is copied from its X value. Afterwards, every relative marker that
 * references the changed marker has its offset recomputed from the absolute positions.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using SA.Application;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class TDMarkerRelAbsResolveDepInfo : ParameterArrayDepInfo
    {
        private IDoubleParameterArray m_markerAbsXArray;
        private IDoubleParameterArray m_markerXArray;
        private IEnumParameterArray m_markerTypeArray;
        private IIntParameterArray m_markerRefArray;
        public TDMarkerRelAbsResolveDepInfo(IDoubleParameterArray markerAbsXArray,
            IDoubleParameterArray markerXArray,
            IEnumParameterArray markerTypeArray,
            IIntParameterArray markerRefArray)
            : base(null, null, typeof(TDMarkerRelXArrayDepInfo))
        {
            m_markerAbsXArray = markerAbsXArray;
            m_markerXArray = markerXArray;
            m_markerTypeArray = markerTypeArray;
            m_markerRefArray = markerRefArray;
        }
        //override
        public override void Adjust()
        {
            ParameterArrayDepInfo instigator
                = _dependencyResolver.Instigator
                    as ParameterArrayDepInfo;
            if (instigator == null)
            {
                return;
            }
            int markerIndex = instigator.ChangedIndex;

            if (m_markerTypeArray[markerIndex].Value.Equals(MarkerType.Relative))
            {
                // Reference numbers are 1-based. Example: a reference at 2.0e-3 and an offset of
                // 0.5e-3 give 2.5e-3. When either value is NaN, the absolute X is left as it was.
                int refIndex = m_markerRefArray[markerIndex].Value - 1;
                if (!double.IsNaN(m_markerAbsXArray[refIndex].Value) && !double.IsNaN(m_markerXArray[markerIndex].Value))
                {
                    m_markerAbsXArray[markerIndex].Value
                        = m_markerAbsXArray[refIndex].Value + m_markerXArray[markerIndex].Value;
                }
            }
            else
            {
                m_markerAbsXArray[markerIndex].Value = m_markerXArray[markerIndex].Value;
            }
            // Example: if marker 3 is relative to the changed marker 2 and sits at 4.0e-3 while
            // marker 2 is at 2.5e-3, its offset becomes 1.5e-3.
            for (int i = 0; i < m_markerXArray.Size; i++)
            {
                if (i != markerIndex 
                    && m_markerRefArray[i].Value == markerIndex + 1 
                    && m_markerTypeArray[i].Value.Equals(MarkerType.Relative))
                {
                    m_markerXArray[i].Value = m_markerAbsXArray[i].Value - m_markerAbsXArray[markerIndex].Value;
                }
            }
        }
    }
}
