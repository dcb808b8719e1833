using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;


namespace BriroDor.Measurements
{
    /// <summary>
    /// LBModType Tsb Dependence Information
    /// </summary>
    public class LBModTypeTsbDepInfo : DataObjDepInfo
    {



        /// <summary>
        /// Runs after the Tsb Layer B count so enablement follows the new segment count.
        /// </summary>
        private static System.Type[] m_superiors =
            new System.Type[] { 
                typeof(LBSegCountTsbDepInfo),
      };

        private IIntParameter m_LayerBSegCount;

        private IEnumParameter m_LayerBModType;


        /// <summary>
        /// LBModType Tsb Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LBModTypeTsbDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb"), data, m_superiors)
        {

            m_LayerBSegCount = data.SafeGet<IIntParameter>("Layer B Segment Count Tsb");
            m_LayerBModType = data.SafeGet<IEnumParameter>("Layer B Mod Type Tsb");

        }

        public override void Adjust()
        {
            // Disabled when the Tsb Layer B count is 0, since that layer then has no segments.
            if (m_LayerBSegCount.Value != 0)
                m_LayerBModType.Enabled = true;
            else
                m_LayerBModType.Enabled = false;
        }

    }
}
