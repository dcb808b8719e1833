/*
 * Decides whether the LayerIndex selector is enabled, and keeps its value on a layer that has
 * segments. The decision uses the display type, the type of the selected super segment and the
 * layer B and C segment counts.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Sets up the current LayerIndex enable and value so it's always valid relative to display type, super segment type and layer segment counts.
    /// </summary>
    public class LayerIndexDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(LBSegCountDepInfo),
            typeof(LCSegCountDepInfo),
            typeof(DispTypeDepInfo),
            typeof(SuperSegTypeVDepInfo),
            typeof(SuperSegIndexDepInfo)
        };
        IIntParameter m_LBSegCount;
        IIntParameter m_LCSegCount;
        IEnumParameter m_dispType;
        /// <summary>
        /// Holds one entry per super segment, indexed by SuperSegIndex; an entry of 0 is the type
        /// for which the layer selector is enabled.
        /// </summary>
        SAListParameter<int> m_superSegTypeV;
        IIntParameter m_superSegIndex;
        IEnumParameter m_Layer;
        #endregion

        #region Constructors

        public LayerIndexDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LayerIndex"), data, m_superiors)
        {
            m_LBSegCount = data.SafeGet<IIntParameter>("Layer B Segment Count");
            m_LCSegCount = data.SafeGet<IIntParameter>("Layer C Segment Count");
            m_dispType = data.SafeGet<IEnumParameter>("LayerSegSelect");
            m_superSegTypeV = data.SafeGet<SAListParameter<int>>("SuperSeg Type");
            m_superSegIndex = data.SafeGet<IIntParameter>("SuperSegIndex");
            m_Layer = data.SafeGet<IEnumParameter>("LayerIndex");
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// Adjust the value and state of the target (which is THIS object).
        /// </summary>
        public override void Adjust()
        {
            switch((LayerSegEnum)m_dispType.Value )
            {
                // The All and Segment views never enable the selector, and Layer always does. A
                // display type outside these four cases leaves Enabled as it was.
                case LayerSegEnum.All:
                    m_Layer.Enabled = false;
                    break;
                case LayerSegEnum.SuperSegment:
                    // The index is checked against the list length first, so a SuperSegIndex past
                    // the end disables the selector instead of reading beyond the list.
                    if (m_superSegTypeV.Value.Length > m_superSegIndex.Value)
                    {
                        if (m_superSegTypeV.Value[m_superSegIndex.Value] == 0)
                        {
                            m_Layer.Enabled = true;
                        }
                        else
                        {
                            m_Layer.Enabled = false;
                        }
                    }
                    else
                    {
                        m_Layer.Enabled = false;
                    }
                    break;
                case LayerSegEnum.Layer:
                    m_Layer.Enabled = true;
                    break;
                case LayerSegEnum.Segment:
                    m_Layer.Enabled = false;
                    break;
            }
            // Indexes the type list with the same length check used above.
            if (m_superSegTypeV.Value.Length > m_superSegIndex.Value &&
                m_superSegTypeV.Value[m_superSegIndex.Value] == 0)
            {
                // Runs for every display type, not only SuperSegment. Because && binds tighter
                // than ||, each layer is paired with its own count: B is dropped when Layer B has
                // 0 segments, and C when Layer C has 0. Either case resets the value to A, and A
                // itself is never changed.
                if (m_LBSegCount.Value == 0 && m_Layer.Value.Equals(LayerEnum.B) ||
                    m_LCSegCount.Value == 0 && m_Layer.Value.Equals(LayerEnum.C))
                {
                    m_Layer.Value = LayerEnum.A;
                }
            }
        }
        #endregion
    }
}
