using BriroDor.InstInterfaces;
using Common;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// handle the dependency between marker X array parameters and marker state array parameters
    /// when any marker state array becomes false, its corresponding x array should be set to NaN
    /// </summary> 
    public class CdpMarkerXArrayDepInfo :
        ParameterArrayDepInfo
    {
        protected Keysight.SA.Data.IBooleanParameterArray _markerStateArray;
        protected Keysight.SA.Data.IDoubleParameterArray _markerXArray;
        public CdpMarkerXArrayDepInfo(Keysight.SA.Data.IBooleanParameterArray markerStateArray,
                                      Keysight.SA.Data.IDoubleParameterArray markerXArray)
            : base(markerXArray,null, typeof(CdpMarkerStateArrayDepInfo))
        {
            _markerStateArray = markerStateArray;
            _markerXArray = markerXArray;
        }

        /// <summary>
        /// When the marker at this index is turned off, its X value is cleared to NaN so no stale
        /// position stays.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            if (!(_markerStateArray[indexThatChanged] as Keysight.SA.Data.IParameter<bool>).Value)
            {
                ((_markerXArray[indexThatChanged] as Keysight.SA.Data.IParameter<double>)).Value = double.NaN;
            }
        }
        /// <summary>
        /// Handles a change arriving through the resolver: only the element the instigating array
        /// reports as changed is checked.
        /// </summary>
        public override void Adjust()
        {
            // Any other instigator type carries no index, so nothing is adjusted.
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (instigator != null)
            {
                if (!((_markerStateArray[instigator.ChangedIndex] as Keysight.SA.Data.IParameter<bool>)).Value)
                {
                    ((_markerXArray[instigator.ChangedIndex] as Keysight.SA.Data.IParameter<double>)).Value = double.NaN;
                }
            }
        }
    }

    /// <summary>
    /// act as the instigator 
    /// use the base class' implementation 
    /// </summary>
    public class CdpMarkerStateArrayDepInfo :
        ParameterArrayDepInfo
    {
        protected Keysight.SA.Data.IBooleanParameterArray _markerStateArray;
        public CdpMarkerStateArrayDepInfo(Keysight.SA.Data.IBooleanParameterArray markerStateArray)
            : base(markerStateArray, null)
        {
            _markerStateArray = markerStateArray;
        }
    }

}
