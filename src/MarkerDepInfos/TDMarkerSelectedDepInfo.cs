/*
 * Chooses which time-domain marker is selected after a marker's type or state changes, and raises
 * MarkerSelectedChanged when the selection differs from its previous value. It is a data-object
 * dependency on the selected-marker parameter, with TDMarkerTypeArrayDepInfo as superior. Adjust
 * tells where a change came from by the instigator's name. A type change selects the marker unless
 * it became MarkerOff. Other array changes select the marker when its state is on, except changes
 * from TDMarkerYArrayDepInfo.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class TDMarkerSelectedDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static because the base constructor call cannot read instance fields.
        /// </summary>
        private static Type[] m_superiors = { typeof(TDMarkerTypeArrayDepInfo) };
        private IIntParameter m_MarkerSelected;
        private IBooleanParameterArray m_MarkerState;
        private IEnumParameterArray m_MarkerMode;
        private TDMarkerTypeArrayDepInfo m_ModeDepInfo;
        /// <summary>
        /// Raised with a 1-based index clamped to the NoneSelected to Marker12 range.
        /// </summary>
        public event EventHandler MarkerSelectedChanged;

        public TDMarkerSelectedDepInfo(
            IIntParameter selectedMarker,
            IBooleanParameterArray markerState,
            IEnumParameterArray markerMode,
            IDataDictionary data,
            DependencyResolver theDR)
            : base(selectedMarker, data, m_superiors)
        {
            m_MarkerSelected = selectedMarker;
            m_MarkerState = markerState;
            m_MarkerMode = markerMode;
        }

        public void InitRelatedDepInfo()
        {
            m_ModeDepInfo =
                _dependencyResolver.GetDependencyInfo(
                    typeof(TDMarkerTypeArrayDepInfo)) as TDMarkerTypeArrayDepInfo;
        }
        //Override
        public override void FirstChange()
        {
            // Runs the base first-change work, then reports the selection if it already differs
            // from the previous value.
            base.FirstChange();

            SetFirstChange(m_MarkerSelected.Value);
        }
        //override
        public override void Adjust()
        {
            ParameterArrayDepInfo instigator
                = _dependencyResolver.Instigator
                    as ParameterArrayDepInfo;

            if (instigator == null)
            {
                return;
            }
            // The instigator is matched by Name against the type names of the type-array and
            // Y-array dependencies, so those names must stay equal to the class names.
            string dependencyName = _dependencyResolver.Instigator.Name;

            int index = instigator.ChangedIndex;

            if (dependencyName == typeof(TDMarkerTypeArrayDepInfo).Name)
            {
                if (m_MarkerMode[index].Value.Equals(MarkerType.MarkerOff))
                {
                    return;
                }

                // ChangedIndex is 0-based while the selected marker is 1-based, so element 0
                // selects marker 1.
                int changedMarker = index + 1;

                SetMarkerSelected(changedMarker);
            }
            else
            {
                if (!m_MarkerState[index].Value)
                {
                    return;
                }

                // Y-array changes on a marker that is on leave the selection alone.
                if (dependencyName != typeof(TDMarkerYArrayDepInfo).Name)
                {
                    SetMarkerSelected(index + 1);
                }
            }
        }
        private void SetFirstChange(int selectedIndex)
        {
            // Values below 1 map to NoneSelected and values above Marker12 map to Marker12. Only
            // the event gets the clamped value.
            if (selectedIndex < 1)
            {
                selectedIndex = (int)MarkerSelectType.NoneSelected;
            }
            else if (selectedIndex > (int)MarkerSelectType.Marker12)
            {
                selectedIndex = (int)MarkerSelectType.Marker12;
            }

            if ((m_MarkerSelected.Value !=
                m_MarkerSelected.PreviousValue) && (MarkerSelectedChanged != null))
            {
                MarkerSelectedChanged(this,
                    new MarkerSelectedEventArgs(selectedIndex));
            }
        }
        private void SetMarkerSelected(int selectedIndex)
        {
            // The parameter gets the unclamped value; the clamp below affects only the index put
            // in the event. The event fires only when the new value differs from the previous one.
            m_MarkerSelected.Value = selectedIndex;

            if (selectedIndex < 1)
            {
                selectedIndex = (int)MarkerSelectType.NoneSelected;
            }
            else if (selectedIndex > (int)MarkerSelectType.Marker12)
            {
                selectedIndex = (int)MarkerSelectType.Marker12;
            }

            if ((m_MarkerSelected.Value !=
                m_MarkerSelected.PreviousValue) && (MarkerSelectedChanged != null))
            {
                MarkerSelectedChanged(this,
                    new MarkerSelectedEventArgs(selectedIndex));
            }
        }
        private void MarkerSelectedTurnedOff(ParameterArrayDepInfo depInfo)
        {
            if (m_MarkerMode[depInfo.ChangedIndex].Value.Equals(MarkerType.MarkerOff))
            {
                int i = 0;
                while (m_MarkerMode[i].Value.Equals(MarkerType.MarkerOff))
                {
                    i++;
                    if (i > ((int)MarkerSelectType.Marker11))
                    {
                        i = (int)MarkerSelectType.Marker12;
                        break;
                    }
                }

                if (i == (int)MarkerSelectType.Marker12)
                {
                    m_MarkerSelected.Value = (int)MarkerSelectType.Marker1;
                }
                else
                {
                    m_MarkerSelected.Value = i+1;
                }
            }
        }
        private int GetIndex(ParameterArrayDepInfo depInfo)
        {
            DependencyInfo instigator = _dependencyResolver.Instigator;
            int index = 0;

            if (instigator != null)
            {
                if (depInfo != null)
                {
                    index = depInfo.ChangedIndex;
                }
                else
                {
                    index = -1;
                }
            }
            return index;

        }
    }

    /// <summary>
    /// Class MarkerSelectedEventArgs 
    /// </summary>
    public class MarkerSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// 1-based marker index, or the NoneSelected value.
        /// </summary>
        public int Index;
        public MarkerSelectedEventArgs(int index)
        {
            Index = index;
        }
    }
}
