using Keysight.SA.Data; 
using BriroDor.InstInterfaces; 

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// This class manages the pool of external local oscillator devices which have been initialized and verified
    /// </summary>
    public class NoiseFigureExtLOPool : DevicePoolBase
    {
        private static NoiseFigureExtLOPool m_Instance = new NoiseFigureExtLOPool();

        /// <summary>
        /// Get external LO pool instance
        /// </summary>
        public static NoiseFigureExtLOPool Instance
        {
            get { return m_Instance; }
        }


        /// <summary>
        /// Initialized device list
        /// </summary>
        public NoiseFigureExtLOPool()
            : base()
        {
            // Array length is fixed at DeviceListCount; InitDeviceList fills only the first _count
            // entries.
            m_deviceList = new ExtLO[DeviceListCount];
        }


        /// <summary>
        /// Configure parameters
        /// </summary>
        /// <param name="dic">Parameters</param>
        protected override void ConfigureParam(IDataDictionary dic)
        {
            // The pool's lists, count and selected index are all read from the dictionary, so pool
            // contents persist with the measurement data.
            _manufacturerList = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOManufactorList);
            _modelList = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOModelList);
            _serialNumberList = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOSerialNumberList);
            _visaAddressList = dic.SafeGet<StringParameterArray>(NameStrings.NoiseFigureExtLOAddressList);
            _count = dic.SafeGet<IntParameter>(NameStrings.NoiseFigureExtLOCount);
            _selectedDeviceIndex = dic.SafeGet<IntParameter>(NameStrings.SelectedExtLOIndex);
        }


        /// <summary>
        /// Initialize device list
        /// </summary>
        protected override void InitDeviceList()
        {
            // Cleared first so entries beyond the current count do not survive from a previous
            // initialization.
            ClearDeviceList();

            // Assumes _count never exceeds DeviceListCount; each device i loads its stored data at
            // index i.
            for (int i = 0; i < _count.Value; i++)
            {
                m_deviceList[i] = new ExtLO();
                m_deviceList[i].Initialize(_data, i);
            }
        }
    }
}
