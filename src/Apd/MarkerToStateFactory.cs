using BriroDor.Application;
using BriroDor.Data;
using BriroDor.FPGA;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Create marker-to state factory for the APD measurement
    /// </summary>
    public class MarkerToStateFactory : StateFactoryBase
    {
        public delegate void ImmediateActionDelegate();
        IDataDictionary m_data;

        string m_measNode;
        ApdMeasurement m_apdMeas;

        #region Settings

        public ImmediateAction m_markerToList;
        #endregion

        public MarkerToStateFactory(IMeasurement theMeas)
            : base("MarkerToStateFactory")
        {

            m_data = theMeas.DataDictionary;
            m_measNode = theMeas.ScpiName;

            m_apdMeas = (ApdMeasurement)theMeas;


            m_markerToList = new ImmediateAction();
            m_data.Add(NameStrings.MarkerToList, m_markerToList);
            m_markerToList.CallbackDelegate = new ImmediateActionDelegate(() => MarkerToList(m_apdMeas.MarkerDataHandler.GetSelectedMarker()));
            // The action registered in the data dictionary is a separate object from the array
            // action that gets the SCPI command; only the array action receives the marker number
            // from the suffix, and the registered one acts on the selected marker.
            m_markerToList = HppCclUtil.ImmediateActionArray(new HppCclUtil.Delegate_int(MarkerToList));
            SetScpiCommand(
                m_markerToList,
                ":CALCulate:" + m_measNode + ":MARKer<" + ApdMeasurement.MARKER_NUM.ToString() + ">[:SET]:SLISt");
           
            // Registers this factory in the data dictionary so it can be found under the marker-to
            // key.
            m_data.Add(NameStrings.MarkerToParamFactory, this);
        }

        /// <summary>
        /// Adds the selected marker's position to the signal list through the measurement's signal
        /// list handler.
        /// </summary>
        public void MarkerToList(int selectedMarker)
        {
            m_apdMeas.SignalListDataHandler.DoMarkerToList(selectedMarker);
        }
    }
}
