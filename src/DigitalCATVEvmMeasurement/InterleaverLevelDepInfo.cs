/*
 * Forces the interleaver level to Level2 for J83B with 256QAM when the radio standard or
 * demodulation type node instigates the change; every other combination, and any other instigator,
 * leaves the level as set.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class InterleaverLevelDepInfo : DataObjDepInfo
    {
        IEnumParameter m_interleaverLevel;
        IEnumParameter m_radioStd;
        IEnumParameter m_demodType;

        /// <summary>
        /// Radio standard and demod type are the superiors passed to the base, matching the
        /// instigator test in Adjust.
        /// </summary>
        private static Type[] m_superiors = new Type[] {
            typeof(DigitalCATVRadioStdDepInfo),
            typeof(DigitalCATVDemodTypeDepInfo) 
        };

        public InterleaverLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("InterleaverLevel"), data, m_superiors)
        {
            m_interleaverLevel = data.SafeGet<IEnumParameter>("InterleaverLevel");
            m_demodType = data.SafeGet<IEnumParameter>("Demod Type");
            m_radioStd = data.SafeGet<IEnumParameter>("Radio Std");
        }

		#region DataDependency Member

		public override void Adjust()
		{
            // A null instigator skips the rule entirely.
            if (_dependencyResolver.Instigator != null)
            {
                if ((_dependencyResolver.Instigator is DigitalCATVRadioStdDepInfo) || (_dependencyResolver.Instigator is DigitalCATVDemodTypeDepInfo))
                {
                    // Only J83B has a case, so other standards leave the level unchanged.
                    switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value)
                    {
                        case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                            // Within J83B only QAM256 is handled; 64QAM, 1024QAM and other types
                            // keep their level.
                            switch ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value)
                            {
                                case DigitalCATVModeParamStateFactory.enumDemodType.QAM256:
                                    // Compares first so no write happens when the level is already
                                    // Level2.
                                    if ((enumInterleaveLevel)m_interleaverLevel.Value != enumInterleaveLevel.Level2)
                                    {
                                        m_interleaverLevel.Value = enumInterleaveLevel.Level2;
                                    }
                                    break;
                            }
                            break;
                    }
                }
			}
		}

		#endregion // end DataDependency Member		
    }
}
