/*
 * Enables or disables the "Layer C Mod Type" enum parameter from the "Layer C Segment Count", with
 * LCSegCountDepInfo named as its superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;


namespace BriroDor.Measurements
{
    /// <summary>
    /// LCModType Dependence Information
    /// </summary>
    public class LCModTypeDepInfo : DataObjDepInfo
    {



        private static System.Type[] m_superiors =
            new System.Type[] { 
                typeof(LCSegCountDepInfo),
      };

        private IIntParameter m_LayerCSegCount;

        private IEnumParameter m_LayerCModType;


        /// <summary>
        /// LCModType Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LCModTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Layer C Mod Type"), data, m_superiors)
        {

            m_LayerCSegCount = data.SafeGet<IIntParameter>("Layer C Segment Count");
            m_LayerCModType = data.SafeGet<IEnumParameter>("Layer C Mod Type");

        }

        public override void Adjust()
        {
            // A count of zero disables the modulation type. Any nonzero count, including a
            // negative one, enables it. The current modulation value itself is never changed.
            if (m_LayerCSegCount.Value != 0)
                m_LayerCModType.Enabled = true;
            else
                m_LayerCModType.Enabled = false;
        }

    }
}
