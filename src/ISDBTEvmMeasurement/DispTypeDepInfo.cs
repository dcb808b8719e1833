/*
 * Keeps the LayerSegSelect display choice consistent with the radio standard, running as a
 * dependent of the radio standard dependency.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    /// <summary>
    /// Sets up the current DispType so it's always valid relative to Radio Std.
    /// </summary>
    public class DispTypeDepInfo : DataObjDepInfo
    {
        #region Fields
        private static Type[] m_superiors =
        {
            typeof(ISDBTRadioStdDepInfo)
        };

        private IEnumParameter m_radioStd;
        private IEnumParameter m_dispType;
        #endregion

        #region Constructors

        /// <summary>
        /// The target and m_dispType are the same LayerSegSelect parameter, so Adjust edits the
        /// value being resolved.
        /// </summary>
        public DispTypeDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LayerSegSelect"), data, m_superiors)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_dispType = data.SafeGet<IEnumParameter>("LayerSegSelect");
        }
        #endregion

        #region Public Overrides

        /// <summary>
        /// Adjust the value and state of the target (which is THIS object).
        /// </summary>
        public override void Adjust()
        {
            // Outside ISDBTmm, SuperSegment is not kept and falls back to All; under ISDBTmm,
            // Layer is the choice replaced by All. Every other choice is left as it is, so for
            // example Segment survives under either standard.
            if (!m_radioStd.Value.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
            {
                if (m_dispType.Value.Equals(LayerSegEnum.SuperSegment))
                {
                    m_dispType.Value = LayerSegEnum.All;
                }
            }
            else
            {
                if (m_dispType.Value.Equals(LayerSegEnum.Layer))
                {
                    m_dispType.Value = LayerSegEnum.All;
                }
            }
        }
        #endregion
    }
}
