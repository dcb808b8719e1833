// Stand-in for the host platform's services: EventConnectionManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class EventConnectionManager
    {
        public void Remove(global::Keysight.SA.Data.IEnumParameter a0, global::System.EventHandler a1, string a2) { }
        public void Remove(global::Keysight.SA.Data.IFrequencyParameter a0, global::System.EventHandler a1, string a2) { }
        public void Add(global::Keysight.SA.Data.IEnumParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IDoubleParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IEnumParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IIntParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IBooleanParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IFrequencyParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IIntParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IBooleanParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IListParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IAmplitudeUnitParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.ITimeParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IImpedanceParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IDoubleParameter a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.SAListParameter<string> a0, global::System.EventHandler a1) { }
        public void Add(global::Keysight.SA.Data.IAmplitudeParameterArray a0, global::System.EventHandler a1) { }
        public void Add(global::BriroDor.InstInterfaces.IDataDictionary a0, global::System.EventHandler a1, string a2) { }
        public void Add(global::BriroDor.Application.MeasurementBase a0, global::System.EventHandler a1, string a2) { }
        public void Add(global::BriroDor.Application.IApplication a0, global::System.EventHandler a1, string a2) { }
        public void Add(global::Keysight.SA.Data.IBooleanParameter a0, global::System.EventHandler a1, string a2) { }
        public void AddToDataTouched(global::Keysight.SA.Data.IDoubleParameterArray a0, global::System.EventHandler a1) { }
        public void AddToDataTouched(global::Keysight.SA.Data.IEnumParameterArray a0, global::System.EventHandler a1) { }
        public void AddToDataTouched(global::Keysight.SA.Data.IBooleanParameterArray a0, global::System.EventHandler a1) { }
        public void AddToDataTouched(global::Keysight.SA.Data.IAmplitudeParameterArray a0, global::System.EventHandler a1) { }
        public void AddToDataTouched(global::Keysight.SA.Data.ITimeParameterArray a0, global::System.EventHandler a1) { }
        public void ConnectEvents() { }
        public void DisconnectEvents() { }
        public EventConnectionManager(bool a0, bool a1) { }
        public EventConnectionManager() { }
    }
}
