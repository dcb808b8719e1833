/*
 * Limits and resets "Layer A Segment Count" according to the "PartialReception" flag, with
 * PartialReceptionDepInfo as its superior. Adjust first sets the maximum, then chooses the value
 * according to whether the resolver reports an instigator.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements
{
    /// <summary>
    /// SegCount Dependence Information
    /// </summary>
    public class LASegCountDepInfo : DataObjDepInfo
    {

        private static System.Type[] m_superiors =
             new System.Type[] { 
                typeof(PartialReceptionDepInfo),
      };

        private IIntParameter m_LayerASegCount;


        private IBooleanParameter m_PartialReception;
        /// <summary>
        /// SegCount Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LASegCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Layer A Segment Count"), data, m_superiors)
        {
            m_LayerASegCount = data.SafeGet<IIntParameter>("Layer A Segment Count");
            m_PartialReception = data.SafeGet<IBooleanParameter>("PartialReception");


        }

        /// <summary>
        /// Make Automatic adjustments due to dependency checking
        /// </summary>
        public override void Adjust()
        {

            // Partial reception caps layer A at one segment; otherwise the cap is 13.
            if (m_PartialReception.Value)
            {
                m_LayerASegCount.MaxValue = 1;
            }else
            {
                m_LayerASegCount.MaxValue = 13;

            }
            // With an instigator, the value is forced to 1 only under partial reception and is
            // otherwise kept as it is. With no instigator, the value goes back to its default
            // whatever the flag says.
            if (_dependencyResolver.Instigator != null)
            {
                if (m_PartialReception.Value)
                {
                    m_LayerASegCount.Value = 1;

                }
            }
            else
            {
                m_LayerASegCount.Value = m_LayerASegCount.DefaultValue;

            }
        }

    }
}
