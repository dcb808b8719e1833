// Stand-in for the host platform's data model: AcpParameterNames (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AcpParameterNames
    {
        public const string AcpNumberOfCarriers = "AcpNumberOfCarriers";
        public const string AcpSelectedCarrier = "AcpSelectedCarrier";
        public const string CarrierCouplingArrayBS = "CarrierCouplingArrayBS";
        public const string CarrierCouplingArrayMS = "CarrierCouplingArrayMS";
        public const string CarrierCouplingListArray = "CarrierCouplingListArray";
        public const string CarrierFilterAlphaArrayBS = "CarrierFilterAlphaArrayBS";
        public const string CarrierFilterAlphaArrayMS = "CarrierFilterAlphaArrayMS";
        public const string CarrierMeasurementNoiseBandwidthArrayBS = "CarrierMeasurementNoiseBandwidthArrayBS";
        public const string CarrierMeasurementNoiseBandwidthArrayMS = "CarrierMeasurementNoiseBandwidthArrayMS";
        public const string CarrierMethodArrayBS = "CarrierMethodArrayBS";
        public const string CarrierMethodArrayMS = "CarrierMethodArrayMS";
        public const string CarrierPowerPresentArrayBS = "CarrierPowerPresentArrayBS";
        public const string CarrierPowerPresentArrayMS = "CarrierPowerPresentArrayMS";
        public const string CarrierSpacingArrayBS = "CarrierSpacingArrayBS";
        public const string CarrierSpacingArrayMS = "CarrierSpacingArrayMS";
        public const string NumberOfCarriersChangedFlag = "NumberOfCarriersChangedFlag";
    }
}
