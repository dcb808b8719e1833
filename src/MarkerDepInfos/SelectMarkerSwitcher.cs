/*
 * Makes a marker the selected one when it is switched on or given a type other than MarkerOff. The
 * constructor hooks both ValueChanged and DataTouched of every element in the state and type
 * arrays. Each handler looks up the sender's position and stores it 1-based in the selected-marker
 * parameter.
 */
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.MarkerDepInfos
{
    /// <summary>
    /// deal with graph gesture when state is turned ON
    /// </summary>
    public class SelectMarkerSwitcher
    {
        protected IIntParameter m_selectedMarker;
        private IBooleanParameterArray m_markerStateArray;
        private IEnumParameterArray m_markerTypeArray;
        
        public SelectMarkerSwitcher(IIntParameter selectedMarker, 
            IBooleanParameterArray markerStateArray,
            IEnumParameterArray markerTypeArray)
        {
            m_selectedMarker = selectedMarker;
            m_markerStateArray = markerStateArray;
            m_markerTypeArray = markerTypeArray;

            EventHandler handleEvent = OnMarkerState_ChangedOrTouched;

            foreach (IBooleanParameter parm in m_markerStateArray)
            {
                parm.ValueChanged += handleEvent;
                parm.DataTouched += handleEvent;
            }

            handleEvent = OnMarkerType_ChangedOrTouched;
            foreach (IEnumParameter parm in m_markerTypeArray)
            {
                parm.ValueChanged += handleEvent;
                parm.DataTouched += handleEvent;
            }
        }

        private void OnMarkerState_ChangedOrTouched(Object sender, EventArgs e)
        {
            // FindIndex gives the 0-based position, so the third state element selects marker 3.
            // Turning a marker off leaves the selection as it is.
            int index = m_markerStateArray.FindIndex(sender);
            if (((IBooleanParameter)sender).Value)
            {
                m_selectedMarker.Value = index + 1;
            }
        }
        private void OnMarkerType_ChangedOrTouched(Object sender, EventArgs e)
        {
            int index = m_markerTypeArray.FindIndex(sender);
            // Changing a marker to MarkerOff leaves the selection unchanged; any other type
            // selects it.
            if (!((IEnumParameter)sender).Value.Equals(MarkerType.MarkerOff))
            {
                m_selectedMarker.Value = index + 1;
            }
        }
    }


}
