/*
 * Gives the abstract noise-bandwidth copier its NR5G sources. The carrier count comes from
 * NumComponentCarriers, and each carrier's bandwidth comes from its own power measurement
 * parameter set in the dictionary.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;


namespace BriroDor.Measurements.Acpr
{
    public class NR5GAcprCarrierMeasNoiseBwDepInfo : McAcprCarrierMeasNoiseBwDepInfo
    {
        public NR5GAcprCarrierMeasNoiseBwDepInfo(IDataDictionary data)
           : base(data, _superiours)
        {}


        protected override IIntParameter NumComponentCarriers
        {
            get { return _data.SafeGet<IIntParameter>("NumComponentCarriers"); }
        }

        protected override double GetAcpMeasurementNoiseBW(int parameterSetIndex, int radioDevice)
        {
            // The carrier index picks a parameter-set name. The radio device value then indexes
            // that set's noise bandwidth array.
            DataDictionary paramSet = _data[NR5GNameStrings.NR5GPowerMeasParamSet[parameterSetIndex]] as DataDictionary;

            IFrequencyParameterArray measNoiseBwArray = paramSet.SafeGet<IFrequencyParameterArray>("ACP Measurement Noise BW");

            return measNoiseBwArray[radioDevice].Value;
        }

        /// <summary>
        /// Five indexed noise-bandwidth names plus the simple type name of the carrier-count
        /// dependency.
        /// </summary>
        static string[] _superiours =
            {
                "AcpMeasurementNoiseBwDepInfo0", 
                "AcpMeasurementNoiseBwDepInfo1",
                "AcpMeasurementNoiseBwDepInfo2", 
                "AcpMeasurementNoiseBwDepInfo3", 
                "AcpMeasurementNoiseBwDepInfo4",
                typeof(NR5GCommon.NumberOfComponentCarriersDepInfo).Name
            };
    }
}
