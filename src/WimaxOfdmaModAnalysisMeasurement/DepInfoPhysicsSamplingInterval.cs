/*
 * DepInfoPhysicsSamplingInterval wraps the "PhysicsSamplingInterval" time parameter.
 * DepInfoSoftwareDecimation names it and DepInfoInfoBw as its base types, and when a triggered
 * Adjust runs it sets "SoftwareDecimation" to 1, whichever of them changed.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoPhysicsSamplingInterval : DataObjDepInfo
    {
        public DepInfoPhysicsSamplingInterval(IDataDictionary dic)
            : base(dic.SafeGet<ITimeParameter>("PhysicsSamplingInterval"), dic) { }
    }

    public class DepInfoSoftwareDecimation : DependencyInfo
    {
        private IDataDictionary m_data;

        public DepInfoSoftwareDecimation(IDataDictionary dic) 
            : base(typeof(DepInfoPhysicsSamplingInterval),
            typeof(DepInfoInfoBw))
        {
            m_data = dic;
        }

        /// <summary>
        /// An untriggered resolve leaves the stored decimation untouched.
        /// </summary>
        public override void Adjust()
        {
            if (null != _dependencyResolver.Instigator)
            {
                IIntParameter softDecim = m_data.SafeGet<IIntParameter>("SoftwareDecimation");
                int decimVal = 1;
                softDecim.Value = decimVal;
            }
        }
    }
}
