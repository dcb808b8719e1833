/*
 * Forces "Radio BW" to BW_6 whenever "Radio Std" is ISDBTmm or ISDBTsb, with ISDBTRadioStdDepInfo
 * as the only superior.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstConfInterfaces;
using BriroDor.InternalSource;
using Keysight.Dca.Hooks;
using Common.DR;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements
{
    public class ISDBRadioBWDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(ISDBTRadioStdDepInfo) };
        private IEnumParameter m_radioStd;
        private IEnumParameter m_radioBW;

        public ISDBRadioBWDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("Radio BW"), data, m_superiors) 
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
        }

        public override void Adjust()
        {
            // The instigator is not checked, so any adjustment pass applies the rule. Under any
            // other standard the bandwidth keeps whatever value it has.
            if ((m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm) || (m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb))
            {
                m_radioBW.Value = ISDBTModeParamStateFactory.enumRadioBW.BW_6;
            }
        }
    }
}
