/*
 * Bounds the SegIndex parameter by the segment count. Each time the segment-count dependency
 * adjusts, the maximum index becomes Segment Num minus one, counting indices from zero.
 */
using System;

using Common.DR;

using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class SegIndexMaxDepInfo : DataObjDepInfo
    {
        #region Constructors

        public SegIndexMaxDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IIntParameter>("SegIndex"),
                data,
                m_superiors)
        {
            m_segNum = data.SafeGet<IIntParameter>("Segment Num");
            m_segIndex = data.SafeGet<IIntParameter>("SegIndex");
        }

        public override void Adjust()
        {
            // Example: 13 segments allow SegIndex 0 to 12. Only the maximum is set here; the
            // current SegIndex value is not assigned.
            m_segIndex.MaxValue = m_segNum.Value - 1;
        }
        #endregion

        #region Variables
        private static readonly Type[] m_superiors = new Type[]
		{
			typeof(SegNumDepInfo),
		};
		
		// Member variables
		private IIntParameter m_segNum;
		private IIntParameter m_segIndex;
		#endregion
    }
}
