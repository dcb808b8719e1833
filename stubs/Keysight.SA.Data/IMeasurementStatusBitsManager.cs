// Stand-in for the host platform's data model: IMeasurementStatusBitsManager (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IMeasurementStatusBitsManager : IStatusBitsManager
    {
        void Publish();
        void PublishAdcOverloadStatus();
        void SetStatusBits(global::System.Collections.Hashtable statusBits);
        bool AdcOverloadState { get; set; }
        bool RfPreselOverloadedStatusBit { get; set; }
        bool UsbPreampOverloadState { get; set; }
    }
}
