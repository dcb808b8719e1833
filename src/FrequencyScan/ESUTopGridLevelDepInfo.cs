/*
 * Keeps the grid top level equal to the reference level. A change to the top moves the reference
 * level to it and rescales each division so the bottom level holds across ten divisions, while
 * Adjust copies the reference level back into the top.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This dependency class changes the Y scare per div when the top of the grid is changed.
    /// </summary>
    public class ESUTopGridLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for this class
        /// </summary>
        public ESUTopGridLevelDepInfo(IDataDictionary info)
            : base(info[NameStrings.ESUGridTopLevel] as IAmplitudeParameter,
                   info,
                   new Type[] { typeof(RefLevelDepInfo), typeof(ScalePerDivDepInfo) })
        {
            m_refLevel = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            m_scalePerDiv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_bottomGridLevel = _data.SafeGet<IAmplitudeParameter>(NameStrings.ESUGridBottomLevel);
            m_topGridLevel = _data.SafeGet<IAmplitudeParameter>(NameStrings.ESUGridTopLevel);
        }

        public override void FirstChange()
        {
            m_refLevel.Value = m_topGridLevel.Value;
      
            // For example, a top of 0 with a bottom of -100 gives a scale of (0 - -100) / 10 = 10
            // per division.
            m_scalePerDiv.Value = (m_refLevel.Value - m_bottomGridLevel.Value) / 10;
            // The bottom is recomputed from the stored reference and scale, so the ten-division
            // relation holds with whatever value the scale parameter kept.
            m_bottomGridLevel.Value = m_refLevel.Value - 10 * m_scalePerDiv.Value;
        }

        public override void Adjust()
        {   
            m_topGridLevel.Value = m_refLevel.Value;
        }
        private IAmplitudeParameter m_refLevel;
        private IRelativeAmplitudeParameter m_scalePerDiv;
        private IAmplitudeParameter m_bottomGridLevel;
        private IAmplitudeParameter m_topGridLevel;

    }//end ESUTopGridLevelDepInfo class
}
