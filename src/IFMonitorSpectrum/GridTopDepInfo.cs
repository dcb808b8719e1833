using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This dependency info adjusts GridTop, ScalePerDiv and RefValue
    /// </summary>
    public class GridTopDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The gridTopLevel parameter
        /// </summary>
        private IAmplitudeParameter m_gridTopLevel;
        /// <summary>
        /// The gridBottomLevel parameter
        /// </summary>
        private IAmplitudeParameter m_gridBottomLevel;
        /// <summary>
        /// The referencelevel parameter
        /// </summary>
        private IAmplitudeParameter m_refValue;
        /// <summary>
        /// The Scale per division parameter
        /// </summary>
        private IRelativeAmplitudeParameter m_scaleDiv;

        /// <summary>
        /// Only the reference level is a superior; scale per division is written here rather than
        /// read as an input.
        /// </summary>
        public GridTopDepInfo(IDataDictionary data) : base(data.SafeGet<IAmplitudeParameter>(NameStrings.GridTopLevel), data, m_superiors)
        {
            m_gridTopLevel = data.SafeGet<IAmplitudeParameter>(NameStrings.GridTopLevel);
            m_gridBottomLevel = data.SafeGet<IAmplitudeParameter>(NameStrings.GridBottomLevel);
            m_refValue = data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel);
            m_scaleDiv = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivison);
        }

        /// <summary>
        /// The method to adjust dependent object
        /// </summary>
        public override void FirstChange()
        {
            // The grid top and the reference level are the same value, and an edit of the top
            // keeps the bottom fixed by rescaling.
            m_refValue.Value = m_gridTopLevel.Value;
            // For example, top 0 and bottom -80 give 8 dB per division over ten divisions.
            m_scaleDiv.Value = (m_gridTopLevel.Value - m_gridBottomLevel.Value) / 10;
        }
        public override void Adjust()
        {
            // Keeps the grid top equal to the reference level after any other change.
            m_gridTopLevel.Value = m_refValue.Value;
        }
        static private Type[] m_superiors = new Type[] { typeof(RefLevelDepInfo) };
    }
}
