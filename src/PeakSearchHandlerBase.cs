/*
 * Turns marker peak-search requests into calls of one abstract ExecutePeakSearch, each public
 * Search method passing its own MarkerPeakSearchType, while peak-to-peak search is left wholly to
 * subclasses. Static helpers read the "Radio Device" entry of a data dictionary, and another
 * helper switches a marker from Off to Normal.
 */
using System.Linq;

using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
  public abstract class PeakSearchHandlerBase
  {
    #region Protected Methods

    protected abstract void ExecutePeakSearch(int markerIndex, MarkerPeakSearchType type);

    #endregion

    #region Public Methods
    /// <summary>
    /// There is no matching MarkerPeakSearchType here, so each subclass supplies the whole search
    /// itself.
    /// </summary>
    public abstract void SearchPeakToPeak(int markerIndex);

    public virtual void SearchMax(int markerIndex)
    {
      this.ExecutePeakSearch(markerIndex, MarkerPeakSearchType.Max);      
    }

    public virtual void SearchNextLower(int markerIndex)
    {
      this.ExecutePeakSearch(markerIndex, MarkerPeakSearchType.NextLow);      
    }

    public virtual void SearchNextHigher(int markerIndex)
    {
      this.ExecutePeakSearch(markerIndex, MarkerPeakSearchType.NextHigh);
    }

    public virtual void SearchNextLeft(int markerIndex)
    {
      this.ExecutePeakSearch(markerIndex, MarkerPeakSearchType.NextLeft);            
    }

    public virtual void SearchNextRight(int markerIndex)
    {
      this.ExecutePeakSearch(markerIndex, MarkerPeakSearchType.NextRight);      
    }

    public virtual void SearchMin(int markerIndex)
    {
      this.ExecutePeakSearch(markerIndex, MarkerPeakSearchType.Min);      
    }

    #endregion

    #region Protected Methods
    protected static bool IsBase(IDataDictionary dictionary)
    {
      // The explicit cast throws InvalidCastException if the entry is not an
      // IEnumParameter<RadioDevice>. IsMobile reads the same entry and tests a different member
      // rather than negating this result.
      var radioDevice = (IEnumParameter<RadioDevice>)dictionary["Radio Device"];
      return radioDevice.Value == RadioDevice.Base;
    }

    protected static bool IsMobile(IDataDictionary dictionary)
    {
      var radioDevice = (IEnumParameter<RadioDevice>)dictionary["Radio Device"];
      return radioDevice.Value == RadioDevice.Mobile;
    }

    /// <summary>
    /// Set MarkerType to Normal from Off.
    /// </summary>
    public virtual void SetMarkerTypeNormalWhenOff(int index, IEnumParameterArray markerTypeArray)
    {
        // Only Off is changed, so calling this twice, or on a marker already set to any other
        // type, leaves the marker as it is.
        if ((MarkerType)markerTypeArray[index].Value == MarkerType.Off)
        {
            markerTypeArray[index].Value = MarkerType.Normal;
        }
    }
    #endregion
  }
}
