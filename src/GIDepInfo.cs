/*
 * Sets "GI" from "Radio Std" when the radio standard is what changed, with ISDBTRadioStdDepInfo as
 * the only superior.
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
    public class GIDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(ISDBTRadioStdDepInfo)};

        private IEnumParameter m_radioStd;
        private IEnumParameter m_guardInterval;

        public GIDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("GI"), data, m_superiors) 
        {
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_guardInterval = data.SafeGet<IEnumParameter>("GI");
        }
        public override void FirstChange()
        {
            base.FirstChange();
        }

        public override void Adjust()
        {
            // Runs the base adjustment first, so the value set below is applied after it.
            base.Adjust();

            // Matches the instigator by comparing its Name with the simple type name, so other
            // instigators leave GI untouched. ISDBTmm selects GI_4, and every other standard
            // selects GI_8.
            if (_dependencyResolver.Instigator != null && _dependencyResolver.Instigator.Name == typeof(ISDBTRadioStdDepInfo).Name)
            {
                if ((m_radioStd.Value).Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm))
                {
                    m_guardInterval.Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_4;
                }
                else
                {
                    m_guardInterval.Value = ISDBTModeParamStateFactory.enumGaurdInterval.GI_8;
                }
            }
            
        }
    }
}
