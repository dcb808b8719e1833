/*
 * Wires the marker zoom, previous zoom and zoom clear actions of a strip chart measurement into
 * the shared data dictionary and the SCPI tree. It also holds the zoom depth counter and the
 * per-level X scale and X reference history arrays. Each action's callback receives an int marker
 * number and passes it to the measurement's MarkerDataHandler, which performs the zoom. Actions
 * already in the dictionary are reused as found, while SCPI commands are attached on every
 * construction.
 */
namespace BriroDor.Measurements.StripChart
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using Keysight.Ccl.Api.UI;
    using Keysight.SA.AppCommon;
    using Keysight.SA.Data;

    /// <summary>
    /// A factory for the marker zoom actions.
    /// </summary>
    [DesignerCategory("")]
    public class MarkerZoomStateFactory : StateFactoryBase
    {
        #region members

        /// <summary>
        /// Resource manager for the "EMIReceiver" resources, used here to look up the message shown
        /// when the zoom-out or zoom-clear action is disabled.
        /// </summary>
        private ISAResourceManager m_resources = null;
        private ISAResourceManagerFactory factory;

        private StripChartMeasurement m_meas = null;
        private ScpiExtender m_scpiExtender = null;
        private IDataDictionary m_data;

        /// <summary>
        /// Zoom depth counter, 0 to 5, exposed through MarkerZoomNum rather than added to the
        /// dictionary here.
        /// </summary>
        private IIntParameter m_markerZoomNum = null;
        /// <summary>
        /// History arrays of MAX_ZOOM_NUM slots, one per zoom level, for X scale per division and X
        /// reference; neither is saved or recalled.
        /// </summary>
        private IDoubleParameterArray m_prevXScalePerDiv = null;
        private IDoubleParameterArray m_prevXRef = null;

        private ImmediateAction m_markerZoom = null;
        private ImmediateAction m_prevMarkerZoom = null;
        private ImmediateAction m_markerZoomOff = null;

        #endregion members

        #region delegates

        public delegate void MarkerZoomDelegate(int selectedMarker);

        public delegate void PrevMarkerZoomDelegate(int selectedMarker);

        public delegate void MarkerZoomOffDelegate(int selectedMarker);

        #endregion delegates

        #region constructors

        public MarkerZoomStateFactory(StripChartMeasurement meas, IDataDictionary data, string measNode, ScpiExtender scpiExtender)
            : base("MarkerZoomStateFactory")
        {
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");

            // One int element, starting at 0, is shared as the single method parameter of all
            // three actions, matching the int marker argument of the delegates.
            IntDataElement theDataElement = new IntDataElement(0);

            this.m_meas = meas;
            m_data = data;
            m_scpiExtender = scpiExtender;

            // ----- Marker Zoom -----
            m_markerZoom = (m_data[NameStrings.MarkerZoom]) as ImmediateAction;
            // Only a newly created action gets the array flag, parameter and callback; an action
            // found under the key keeps whatever it was given before, so a second factory on the
            // same dictionary does not rebind the callback to itself.
            if (m_markerZoom == null)
            {
                m_markerZoom = new ImmediateAction();
                m_markerZoom.IsArray = true;
                m_markerZoom.MethodParameters = new DataElement[1] { theDataElement };
                m_data.Add(NameStrings.MarkerZoom, m_markerZoom);
                m_markerZoom.CallbackDelegate = new MarkerZoomDelegate(this.DoMarkerZoom);
            }
            // The command is attached even when the action was reused; with a measNode of "X" it
            // reads "CALCulate:X:MARKer<" plus MARKER_NUM's text plus ">:FUNCtion:ZOOM".
            m_scpiExtender.SetImmediateActionCommand(m_markerZoom, "CALCulate:" + measNode + ":MARKer<" + StripChartMeasurement.MARKER_NUM.ToString() + ">" + ":FUNCtion:ZOOM");

            // ----- Marker Previous Zoom -----
            m_prevMarkerZoom = (m_data[NameStrings.PrevMarkerZoom]) as ImmediateAction;
            if (m_prevMarkerZoom == null)
            {
                m_prevMarkerZoom = new ImmediateAction();
                m_prevMarkerZoom.IsArray = true;
                m_prevMarkerZoom.MethodParameters = new DataElement[1] { theDataElement };
                m_data.Add(NameStrings.PrevMarkerZoom, m_prevMarkerZoom);
                // Message shown when the action is disabled, read from the EMIReceiver resources.
                m_prevMarkerZoom.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.ZoomOff");
                m_prevMarkerZoom.CallbackDelegate = new PrevMarkerZoomDelegate(this.DoPrevMarkerZoom);
            }
            // Two SCPI commands, PREVious:ZOOM and ZOOM:OUT, are attached to the same action, so
            // both reach DoPrevMarkerZoom.
            m_scpiExtender.SetImmediateActionCommand(m_prevMarkerZoom, "CALCulate:" + measNode + ":MARKer<" + StripChartMeasurement.MARKER_NUM.ToString() + ">" + ":FUNCtion:PREVious:ZOOM");
            m_scpiExtender.SetImmediateActionCommand(m_prevMarkerZoom, "CALCulate:" + measNode + ":MARKer<" + StripChartMeasurement.MARKER_NUM.ToString() + ">" + ":FUNCtion:ZOOM:OUT");

            // ----- Marker Zoom Off (alias zoom clear) -----
            m_markerZoomOff = (m_data[NameStrings.MarkerZoomOff]) as ImmediateAction;
            if (m_markerZoomOff == null)
            {
                m_markerZoomOff = new ImmediateAction();
                m_markerZoomOff.IsArray = true;
                m_markerZoomOff.MethodParameters = new DataElement[1] { theDataElement };
                m_data.Add(NameStrings.MarkerZoomOff, m_markerZoomOff);
                m_markerZoomOff.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.ZoomOff");
                m_markerZoomOff.CallbackDelegate = new MarkerZoomOffDelegate(this.DoMarkerZoomOff);
            }
            // ZOOM:CLEar is bound to the zoom-off action.
            m_scpiExtender.SetImmediateActionCommand(m_markerZoomOff, "CALCulate:" + measNode + ":MARKer<" + StripChartMeasurement.MARKER_NUM.ToString() + ">" + ":FUNCtion:ZOOM:CLEar");

            // Starts and defaults at 0, capped at 5, and is kept out of save and recall.
            m_markerZoomNum = new IntParameter();
            m_markerZoomNum.Key = NameStrings.MarkerZoomNum;
            m_markerZoomNum.Value = 0;
            m_markerZoomNum.DefaultValue = 0;
            m_markerZoomNum.MaxValue = 5;
            m_markerZoomNum.SaveRecallType = SaveRecallType.None;

            m_prevXScalePerDiv = new DoubleParameterArray();
            m_prevXScalePerDiv.Key = NameStrings.PrevXScalePerDiv;
            m_prevXScalePerDiv.SaveRecallType = SaveRecallType.None;
            m_prevXScalePerDiv.Size = StripChartMeasurement.MAX_ZOOM_NUM;

            m_prevXRef = new DoubleParameterArray();
            m_prevXRef.Key = NameStrings.PrevXRef;
            m_prevXRef.SaveRecallType = SaveRecallType.None;
            m_prevXRef.Size = StripChartMeasurement.MAX_ZOOM_NUM;

            // Each slot gets value and default 0 and an empty key, so every zoom level starts with
            // no stored scale or reference.
            for (int i = 0; i < StripChartMeasurement.MAX_ZOOM_NUM; i++)
            {
                m_prevXScalePerDiv[i].CustomerVisible = true;
                m_prevXScalePerDiv[i].DisabledErrorMessage = "";
                m_prevXScalePerDiv[i].DisplayName = "";
                m_prevXScalePerDiv[i].FormatProvider = null;
                m_prevXScalePerDiv[i].Key = "";
                m_prevXScalePerDiv[i].Value = m_prevXScalePerDiv[i].DefaultValue = 0;

                m_prevXRef[i].CustomerVisible = true;
                m_prevXRef[i].DisabledErrorMessage = "";
                m_prevXRef[i].DisplayName = "";
                m_prevXRef[i].FormatProvider = null;
                m_prevXRef[i].Key = "";
                m_prevXRef[i].Value = m_prevXRef[i].DefaultValue = 0;
            }
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// The marker number comes from the action's single int parameter; the zoom itself is done
        /// by MarkerDataHandler.
        /// </summary>
        public void DoMarkerZoom(int selectedMarker)
        {
            this.m_meas.MarkerDataHandler.MarkerZoom(selectedMarker);
        }
        public void DoPrevMarkerZoom(int selectedMarker)
        {
            this.m_meas.MarkerDataHandler.MarkerPreviousZoom(selectedMarker);
        }
        public void DoMarkerZoomOff(int selectedMarker)
        {
            this.m_meas.MarkerDataHandler.MarkerZoomOff(selectedMarker);
        }
        #endregion methods

        #region properties

        public IIntParameter MarkerZoomNum { get { return m_markerZoomNum; } }
        #endregion properties
    }
}
