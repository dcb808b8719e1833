using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// This dependency info adjusts GridBottom and RefValue
    /// </summary>
    public class GridBottomDepInfo : DataObjDepInfo
    {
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
        /// Runs after the reference level and scale per division have been settled.
        /// </summary>
        public GridBottomDepInfo(IDataDictionary data) : base(data.SafeGet<IAmplitudeParameter>(NameStrings.GridBottomLevel), data, m_superiors)
        {
            m_gridBottomLevel = data.SafeGet<IAmplitudeParameter>(NameStrings.GridBottomLevel);
            m_refValue = data.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel);
            m_scaleDiv = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivison);
        }

        /// <summary>
        /// The method to adjust dependent object
        /// </summary>
        public override void FirstChange()
        {
            // A user edit of the grid bottom moves the reference level to ten divisions above it,
            // e.g. bottom -100 at 10 dB/div gives 0.
            m_refValue.Value = m_gridBottomLevel.Value + 10 * m_scaleDiv.Value;
        }

        public override void Adjust()
        {
            // Otherwise the bottom follows the reference level, staying ten divisions below it.
            m_gridBottomLevel.Value = m_refValue.Value - 10 * m_scaleDiv.Value;
        }
        static private Type[] m_superiors = new Type[] { typeof(RefLevelDepInfo), typeof(ScalePerDivDepInfo) };
    }
}
