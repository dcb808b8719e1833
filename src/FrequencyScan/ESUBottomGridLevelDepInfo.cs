using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This dependency class changes the Y scale per div when the bottom of the grid is changed.
    /// </summary>
    public class ESUBottomGridLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for this class
        /// </summary>
        public ESUBottomGridLevelDepInfo(IDataDictionary info)
            : base(info[NameStrings.ESUGridBottomLevel] as IAmplitudeParameter,
                   info,
                   new Type[] { typeof(RefLevelDepInfo), typeof(ScalePerDivDepInfo) })
        {
            m_refLevel = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            m_scalePerDiv = _data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_bottomGridLevel = _data.SafeGet<IAmplitudeParameter>(NameStrings.ESUGridBottomLevel);
        }

        public override void FirstChange()
        {
            // Reference level is the top of a 10-division grid: bottom -80 dBm at 10 dB/div gives
            // reference level 20 dBm.
            m_refLevel.Value = m_bottomGridLevel.Value + 10 * m_scalePerDiv.Value;
            // Recomputed from the new reference level so the bottom holds what the reference level
            // parameter actually accepted after limits.
            m_bottomGridLevel.Value = m_refLevel.Value - 10 * m_scalePerDiv.Value;
        }

        public override void Adjust()
        {
            // Keeps the bottom at reference level minus 10 divisions whenever the reference level
            // or scale changes.
            m_bottomGridLevel.Value = m_refLevel.Value - 10 * m_scalePerDiv.Value;
        }
        private IAmplitudeParameter m_refLevel;
        private IRelativeAmplitudeParameter m_scalePerDiv;
        private IAmplitudeParameter m_bottomGridLevel;


    }//end ESUBottomGridLevelDepInfo class
}
