/*
 * Keeps the setup information bandwidth derived from the radio bandwidth selection, with
 * RadioBWDepInfo declared as the single superior passed to the base.
 */
using System;
using Common.DR;
using BriroDor.Data;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public class InfoBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_radioBW;
        private IFrequencyParameter m_infoBW;

        public InfoBWDepInfo(IDataDictionary data) :
            base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data, m_superiors)
        {
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_infoBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
        }

        public override void Adjust()
        {
            // The enum is cast to int and then to double, so the frequency takes the enum's
            // underlying number unscaled.
            m_infoBW.Value = (double)(int)m_radioBW.Value;
        }

        private static Type[] m_superiors =
        {
            typeof (RadioBWDepInfo),
        };
    }
}
