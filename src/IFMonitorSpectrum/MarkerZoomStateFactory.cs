/*
 * Creates a single integer parameter for the marker zoom number. It ranges from 0 to 5, starts at
 * 0 and is excluded from save/recall.
 */
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using IDataElement = Keysight.Ccl.Api.UI.DataElement;
using BriroDor.Application;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Platform;


namespace BriroDor.Measurements.IFMonitorSpectrum
{
    [System.ComponentModel.DesignerCategory("")]
    public class  MarkerZoomStateFactory : StateFactoryBase
    {
        private IIntParameter m_markerZoomNum;

        public MarkerZoomStateFactory(MonitorSpectrumMeasurement meas,
                                IDataDictionary data,
                                string measNode, ScpiExtender scpiExtender)
            : base("MarkerZoomStateFactory")
        {
            // The constructor only names the base factory and builds the parameter.
            InitializeDataObjects();
        }

        private void InitializeDataObjects()
        {
            m_markerZoomNum = new IntParameter();
            m_markerZoomNum.Key = NameStrings.MarkerZoomNum;
            // The chained assignment sets the default and the current value to 0 together.
            m_markerZoomNum.DefaultValue = m_markerZoomNum.Value = 0;
            m_markerZoomNum.MaxValue = 5;
            m_markerZoomNum.SaveRecallType = SaveRecallItemType.NotSaveRecallable;
        }
    }
}
