/*
 * Watches the mechanical attenuation. On its first change it enforces a minimum of 10.0 when the
 * AutoRangeAttenProtection flag is set. It also resets the measurement's AttenCounter unless
 * IsMacOverload is set.
 */
using Keysight.SA.Hooks;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// Dependency for the mechanical atten parameter
    /// </summary>
    public class MecAttenDepInfo : global::Common.DR.DataObjDepInfo
    {
        IBooleanParameter m_autorangeMinAten;
        IRelativeAmplitudeParameter m_atten;
        StripChartMeasurement m_meas;

        public MecAttenDepInfo(BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Application.IMeasurement meas)
            : 
            base(data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"), data)
        {
            m_autorangeMinAten = data.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection);
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            // This is a direct cast, so a measurement that is not a StripChartMeasurement throws
            // InvalidCastException here.
            m_meas = (StripChartMeasurement)meas;
        }

        /// <summary>
        /// Called after we have made a change and before anything else.
        /// </summary>
        public override void FirstChange()
        {
            // Example: 6.0 with protection on becomes 10.0; with protection off it is kept.
            if((m_atten.Value < 10.0) && m_autorangeMinAten.Value)
                m_atten.Value = 10.0;

            if (!m_meas.IsMacOverload)
            {
                m_meas.AttenCounter = 0;
            }
        }
    }
}
