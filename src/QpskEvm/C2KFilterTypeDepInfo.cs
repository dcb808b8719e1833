using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm 
{
    /// <summary>
    /// This file contains the C2K logic for the QPSK EVM Measurement.
    /// </summary>

    public class C2KFilterTypeDepInfo : DependencyInfo
    {
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IStringParameter m_MeasFilterType;
        public C2KFilterTypeDepInfo(IDataContainer parent)
            : base(typeof(RadioDeviceDepInfo))
        {
            // Both parameters are looked up by key once at construction; a missing key throws here
            // rather than when Adjust runs.
            m_RadioDevice = (IEnumParameter<RadioDevice>)parent.DataDictionary["Radio Device"];
            m_MeasFilterType = (IStringParameter)parent.DataDictionary["MeasFilterType"];
        }

        /// <summary>
        /// If radio device changes, adjust the DC measurement filter.
        /// </summary>
        public override void Adjust()
        {
            // Only BS and MS change the filter; any other device leaves the current filter name as
            // it is.
            switch (m_RadioDevice.Value)
            {
                 case BriroDor.Types.RadioDevice.BS:
                     m_MeasFilterType.Value = "IS_95_BASE_EQ";
                     break;

                 case BriroDor.Types.RadioDevice.MS:
                     m_MeasFilterType.Value = "NONE";
                     break;

            }       
        }
    }
}
