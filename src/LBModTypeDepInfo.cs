/*
 * Enables or disables the "Layer B Mod Type" enum parameter from the "Layer B Segment Count", with
 * LBSegCountDepInfo named as its superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;


namespace BriroDor.Measurements
{
    /// <summary>
    /// LBModType Dependence Information
    /// </summary>
    public class LBModTypeDepInfo : DataObjDepInfo
    {



        private static System.Type[] m_superiors =
            new System.Type[] { 
                typeof(LBSegCountDepInfo),
      };

        private IIntParameter m_LayerBSegCount;

        private IEnumParameter m_LayerBModType;


        /// <summary>
        /// LBModType Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LBModTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Layer B Mod Type"), data, m_superiors)
        {

            m_LayerBSegCount = data.SafeGet<IIntParameter>("Layer B Segment Count");
            m_LayerBModType = data.SafeGet<IEnumParameter>("Layer B Mod Type");

        }

        public override void Adjust()
        {
            // A count of zero disables the modulation type. Any nonzero count, including a
            // negative one, enables it. The current modulation value itself is never changed.
            if (m_LayerBSegCount.Value != 0)
                m_LayerBModType.Enabled = true;
            else
                m_LayerBModType.Enabled = false;
        }

    }
}
