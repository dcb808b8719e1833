using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Measurements.LtePvT;

using Common.DR;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// PreAdc filter BW's DepInfo
    /// </summary>
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_IFBW;
        IEnumParameter m_IFBWType;
        IFrequencyParameter m_PreAdcFilterBw;
        IBooleanParameter m_PreAdcFilterBwOnOff;
        Hashtable   m_Platform;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Dictionary</param>
        public PreAdcFilterBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_IFBWType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("PVT_PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("PVT_PreAdcFilterBwOnOff");
            m_Platform = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        /// <summary>
        ///  Overide base method:
        ///  1.If the filter is off, BW is 10 MHz.
        ///  2.Else, if the IF filter is Gaussian, BW is 2.5 times the info BW.
        ///  3.Else, BW is 1.25 times the info BW.
        /// </summary>
        public override void Adjust()
        {
            // When the filter is off, the bandwidth is fixed at 10 MHz and the info BW is ignored.
            if (!m_PreAdcFilterBwOnOff.Value)
            {
                m_PreAdcFilterBw.Value = 1e7;
                return;
            }
			// Gaussian gets twice the margin of other filters. For example, a 1 MHz info BW gives
			// 2.5 MHz here and 1.25 MHz for Flattop.
			if (m_IFBWType.Value == BriroDor.MAC.PhysicsEnums.RBWType.Gaussian)
            {
			    m_PreAdcFilterBw.Value = 2.5*m_IFBW.Value;
            }
            else
            {
                 m_PreAdcFilterBw.Value = 1.25*m_IFBW.Value;
            }
        }

        /// <summary>
        /// The superiors of this dependency; describes which dataObjects this DataObjDepInfo can depend on.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
                                                typeof(InfoBWDepInfo),
                                                typeof(InfoBWTypeDepInfo),
                                                typeof(PreAdcFilterOnOffDepInfo)
                                                  };
    }
}
