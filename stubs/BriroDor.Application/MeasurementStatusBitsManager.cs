// Stand-in for the host platform's services: MeasurementStatusBitsManager (BriroDor.Application).
// Keeps a measurement's status bits: the engine's status table is taken in as named flags, and the
// overload and burst states are read back from it.
using System.Collections;

namespace BriroDor.Application
{
    public class MeasurementStatusBitsManager : global::Keysight.SA.Data.IMeasurementStatusBitsManager, global::Keysight.SA.Data.IStatusBitsManager
    {
        readonly Hashtable _bits = new Hashtable();
        readonly Hashtable _messages = new Hashtable();
        public MeasurementStatusBitsManager() { }
        public MeasurementStatusBitsManager(object name, global::BriroDor.InstInterfaces.IMessageService messageService, object noResultsBits)
            : this(name, messageService, noResultsBits, null) { }
        public MeasurementStatusBitsManager(object name, global::BriroDor.InstInterfaces.IMessageService messageService, object noResultsBits, StatusBit[] bits)
        {
            Name = name as string; MessageService = messageService; NoResultsBits = noResultsBits; Bits = bits;
        }
        public string Name { get; }
        public global::BriroDor.InstInterfaces.IMessageService MessageService { get; }
        public object NoResultsBits { get; }
        public StatusBit[] Bits { get; }

        bool Get(string key) => _bits[key] is bool b && b;
        public bool AdcOverloadState { get => Get("AdcOverload"); set => _bits["AdcOverload"] = value; }
        public bool BurstNotFoundState { get => Get("BurstNotFound"); set => _bits["BurstNotFound"] = value; }
        public bool RfPreselOverloadedStatusBit { get => Get("RfPreselOverloaded"); set => _bits["RfPreselOverloaded"] = value; }
        public bool UsbPreampOverloadState { get => Get("UsbPreampOverload"); set => _bits["UsbPreampOverload"] = value; }
        public bool IsSet(string bit) => Get(bit);

        public void SetStatusBits(Hashtable statusBits) => SetStatusBits((IDictionary)statusBits);
        public void SetStatusBitsWithCustomMessage(Hashtable statusBitsAndMessages) => SetStatusBitsWithCustomMessage((IDictionary)statusBitsAndMessages);
        public void SetStatusBits(IDictionary statusBits)
        {
            if (statusBits == null) return;
            foreach (DictionaryEntry e in statusBits) _bits[e.Key.ToString()] = e.Value;
        }
        public void SetStatusBitsWithCustomMessage(IDictionary statusBitsAndMessages)
        {
            if (statusBitsAndMessages == null) return;
            foreach (DictionaryEntry e in statusBitsAndMessages) { _bits[e.Key.ToString()] = e.Value != null; _messages[e.Key.ToString()] = e.Value; }
        }
        public void Publish() { }
        public void PublishAdcOverloadStatus() { }
        public void PublishBurstNotFoundStatus() { }
        public bool SlotErrorState { get => Get("SlotError"); set => _bits["SlotError"] = value; }
        public void PublishSlotErrorStatus() { }
    }
}
