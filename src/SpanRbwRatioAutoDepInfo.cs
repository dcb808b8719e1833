/*
 * Handles the span/RBW ratio auto flag. When the flag changes and ends up on, the ratio is preset;
 * this node lists no superiors by type. Together with SpanRbwRatioDepInfo, which turns the flag
 * off when the ratio is edited, it keeps the flag and the ratio value consistent.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class SpanRbwRatioAutoDepInfo : DataObjDepInfo
    {
        #region Fields ---------------------------------------------------------------------------
            IIntParameter m_spanRbwRatio;
            IBooleanParameter m_spanRbwRatioAuto;
        #endregion

        #region Constructors ---------------------------------------------------------------------
            public SpanRbwRatioAutoDepInfo(IIntParameter spanRbwRatio, IBooleanParameter spanRbwRatioAuto)
                : base(spanRbwRatioAuto)
            {
                m_spanRbwRatio = spanRbwRatio;
                m_spanRbwRatioAuto = spanRbwRatioAuto;
            }
        #endregion

        #region Methods --------------------------------------------------------------------------
            /// <summary>
            /// Only turning auto on resets the ratio; turning it off keeps whatever ratio is in
            /// place.
            /// </summary>
            public override void FirstChange()
            {
                if (m_spanRbwRatioAuto.Value)
                {
                    m_spanRbwRatio.Preset();
                }
            }
        #endregion
    }
}
