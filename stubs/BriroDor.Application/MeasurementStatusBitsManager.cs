// Stand-in for the host platform's services: MeasurementStatusBitsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementStatusBitsManager
    {
        public MeasurementStatusBitsManager(object a0, global::BriroDor.InstInterfaces.IMessageService a1, object a2) { }
        public MeasurementStatusBitsManager(object a0, global::BriroDor.InstInterfaces.IMessageService a1, object a2, global::BriroDor.Application.StatusBit[] a3) { }
        public MeasurementStatusBitsManager() { }
    }
}
