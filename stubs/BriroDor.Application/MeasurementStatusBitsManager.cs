// Stand-in for the host platform's services: MeasurementStatusBitsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementStatusBitsManager
    {
        public void PublishBurstNotFoundStatus() { }
        public void SetStatusBits(global::System.Collections.Hashtable a0) { }
        public void SetStatusBitsWithCustomMessage(global::System.Collections.Hashtable a0) { }
        public bool AdcOverloadState { get; set; }
        public bool BurstNotFoundState { get; set; }
        public MeasurementStatusBitsManager(object a0, global::BriroDor.InstInterfaces.IMessageService a1, object a2) { }
        public MeasurementStatusBitsManager(object a0, global::BriroDor.InstInterfaces.IMessageService a1, object a2, global::BriroDor.Application.StatusBit[] a3) { }
        public MeasurementStatusBitsManager() { }
    }
}
