/*
 * Keeps the twelve ContinuousPeak flags, the single ContinuousPeakDisplay switch and the selected
 * marker in agreement. The constructor subscribes one shared handler to the ValueChanged of every
 * flag and of the selected-marker parameter, and a second handler to the display's
 * AfterValueChanged. When a flag is turned on, the marker it belongs to is selected and the
 * display is turned on. The other flags are then cleared, MarkerImmediate.DoMarkerMax is called
 * for that marker, and SPEC_MarkerConfigResolved is toggled. _ContPkChangeInProgress lets the
 * shared handler ignore the events its own writes raise, and both handlers do nothing while
 * Presetting or Recall is true.
 */
using System;
using System.Globalization;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class has 2 bools ContinuousPeakArray and ContinuousPeakDisplay
    /// the DepInfo class observes all 12 versions of ContinuousPeakArray.
    /// </summary>
    public class ContinuousPeakSearchManager
    {
        // Instrument data

        private IDataDictionary _data;
        /// <summary>
        /// Master switch for continuous peak. The display handler copies its value onto the
        /// selected marker's flag.
        /// </summary>
        private IBooleanParameter _ContinuousPeakDisplay;
        /// <summary>
        /// This field is fetched with the same key, SPEC_SelectedMarker, as _SelectedMarker. It is
        /// read and written as the 1-based marker number.
        /// </summary>
        private IIntParameter _MarkerSelected;
        /// <summary>
        /// Twelve flags, one per marker, indexed 0 to 11, so marker n is index n-1. Each time the
        /// shared handler acts, it rewrites all twelve so that at most one of them stays true.
        /// </summary>
        private IBooleanParameterArray _ContinuousPeakArray;
        /// <summary>
        /// While Presetting or Recall is true, both handlers return without changing anything.
        /// </summary>
        private IBooleanParameter _PresettingState;
        private IBooleanParameter _RecallingState;
        /// <summary>
        /// This is the same SPEC_SelectedMarker parameter as _MarkerSelected. The constructor
        /// subscribes its ValueChanged to the shared handler, which recognises it by its
        /// IIntParameter type.
        /// </summary>
        private IIntParameter _SelectedMarker;
        private IBooleanParameter _ResultsUpdated;

        /// <summary>
        /// Re-entrancy guard, held true for the whole run of the shared handler. Any ValueChanged
        /// that its own writes to the flags or to the selected marker raise returns at once instead
        /// of recursing.
        /// </summary>
        private bool _ContPkChangeInProgress = false;

        public ContinuousPeakSearchManager(IDataDictionary data)
        {
            _data = data;

            _ContinuousPeakDisplay = data.SafeGet<IBooleanParameter>("ContinuousPeakDisplay");
            _MarkerSelected = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            _ContinuousPeakArray = data.SafeGet<IBooleanParameterArray>("ContinuousPeak");
            _ResultsUpdated = data.SafeGet<IBooleanParameter>("SPEC_ResultsUpdated");
            _SelectedMarker = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            _PresettingState = data.SafeGet<IBooleanParameter>("Presetting");
            _RecallingState = data.SafeGet<IBooleanParameter>("Recall");

            // A single delegate instance serves all twelve elements. The handler finds out which
            // element fired from the sender's Key.
            EventHandler handleContinuousPeakArrayValueChanged = new EventHandler(OnContinuousPeakArray_ValueChanged);
            foreach (IBooleanParameter continuousPeak in _ContinuousPeakArray)
            {
                continuousPeak.ValueChanged += handleContinuousPeakArrayValueChanged;
            }
            _ContinuousPeakDisplay.AfterValueChanged += new EventHandler(OnContinuousPeakDisplay_AfterValueChanged);
            // The marker selection goes to the same handler as the flags. The two sender casts in
            // the handler decide which branch runs.
            _SelectedMarker.ValueChanged += new EventHandler(OnContinuousPeakArray_ValueChanged);
        }

        private void DoContinuousPeakSearch(int indexZero)
        {
            for (int i = 0; i < 12; i++)
            {
                if (i != indexZero)
                {
                    _ContinuousPeakArray[i].Value = false;
                }
            }

            if (_ContinuousPeakDisplay.Value)
            {
                MarkerImmediate.DoMarkerMax(_data, (indexZero + 1));
            }
        }

        private void OnContinuousPeakArray_ValueChanged(object sender, EventArgs e)
        {
            if (_ContPkChangeInProgress)
            {
                return;
            }

            // The flag is set before the try, so the finally clears it on every exit, including
            // the early return for preset or recall.
            _ContPkChangeInProgress = true;

            try
            {
                if (_PresettingState.Value || _RecallingState.Value)
                {
                    return; // Don't want to respond
                }

                // Only one of these casts can succeed for the parameters subscribed in the
                // constructor. A sender of any other type falls through both branches and nothing
                // happens.
                IBooleanParameter contPeak = sender as IBooleanParameter;
                IIntParameter markerSelection = sender as IIntParameter;

                if (contPeak != null)
                {
                    string[] separator = new string[] { "ContinuousPeak" };
                    // The Key is split on the text ContinuousPeak and the remainder is parsed as
                    // the zero-based index. For example, Key ContinuousPeak3 splits into an empty
                    // string and "3", giving indexZero 3 and indexOne 4. Convert.ToInt32 throws if
                    // the remainder is not an integer.
                    string[] indexes = contPeak.Key.Split(separator, StringSplitOptions.None);
                    int indexZero = Convert.ToInt32(indexes[1], CultureInfo.InvariantCulture);
                    int indexOne = indexZero + 1;

                    if (contPeak.Value) // Turning ON
                    {
                        // Turning a flag on selects its marker and switches the display on.
                        // Because the guard is set, the selection event this write raises is
                        // ignored.
                        _MarkerSelected.Value = indexOne;
                        _ContinuousPeakDisplay.Value = contPeak.Value;

                    }
                    else if (indexOne == _MarkerSelected.Value) // Turning OFF if selected marker is ON
                    {
                        // Turning a flag off clears the display only when the flag belongs to the
                        // selected marker. Turning off another marker's flag leaves the display as
                        // it is.
                        _ContinuousPeakDisplay.Value = contPeak.Value;
                    }

                    // For example, turning on marker 4 leaves only index 3 true, while turning it
                    // off leaves all twelve false.
                    for (int i = 0; i < 12; i++)
                    {
                        if ((i == indexZero) && (contPeak.Value))
                        {
                            _ContinuousPeakArray[i].Value = true;
                        }
                        else
                        {
                            _ContinuousPeakArray[i].Value = false;
                        }
                    }


                    // After the rewrite this element is true only when the change turned it on, so
                    // the peak search runs only for a turn-on.
                    if (_ContinuousPeakArray[indexZero].Value)
                    {
                        MarkerImmediate.DoMarkerMax(_data, indexOne);
                    }

                    UpdateMarkerConfigResolved(); // It must be done otherwise results of this process will not be updated in real-time.
                }
                else if (markerSelection != null)
                {
                    // The selection is 1-based, so marker 1 maps to flag 0. It must lie between 1
                    // and 12 for the array index below.
                    int selectedMarkerOneAdjusted = markerSelection.Value;
                    int selectedMarkerZeroAdjusted = selectedMarkerOneAdjusted - 1;

                    // Continuous peak moves to the newly selected marker only when the display is
                    // on and that marker's flag is still off. In every other case the selection
                    // change has no effect here.
                    if (_ContinuousPeakDisplay.Value && !_ContinuousPeakArray[selectedMarkerZeroAdjusted].Value)
                    {
                        for (int i = 0; i < 12; i++)
                        {
                            if (i == selectedMarkerZeroAdjusted)
                            {
                                _ContinuousPeakArray[i].Value = true;
                            }
                            else
                            {
                                _ContinuousPeakArray[i].Value = false;
                            }
                        }

                        MarkerImmediate.DoMarkerMax(_data, selectedMarkerOneAdjusted);
                        UpdateMarkerConfigResolved(); // It must be done otherwise results of this process will not be updated in real-time.
                    }
                }
            }
            finally
            {
                _ContPkChangeInProgress = false;
            }
        }

        /// <summary>
        /// The write below goes through the flag's ValueChanged to the shared handler, which clears
        /// the other flags and runs the peak search. When the display was changed from inside that
        /// handler, the guard is still set and this write is ignored there.
        /// </summary>
        private void OnContinuousPeakDisplay_AfterValueChanged(object sender, EventArgs e)
        {
            // Must change the respective ContinuousPeak to the same state so the correct behavior occurs
            if (_PresettingState.Value || _RecallingState.Value)
            {
                return; // Don't want to respond
            }
            // The selection is 1-based, so marker 2 maps to flag index 1.
            int indexZero = _MarkerSelected.Value - 1;
            _ContinuousPeakArray[indexZero].Value = _ContinuousPeakDisplay.Value;
        }

        // For ContinuoiusPeakSearch. This is to trigger the machriery to upload and show new values immediately.
        private void UpdateMarkerConfigResolved()
        {
            // The flag is fetched on every call and flipped whichever way it stands, so each call
            // changes its value.
            IBooleanParameter markerConfigResolved = _data.SafeGet<IBooleanParameter>("SPEC_MarkerConfigResolved");
            if (markerConfigResolved.Value)
            {
                markerConfigResolved.Value = false;
            }
            else
            {
                markerConfigResolved.Value = true;
            }

        }
    }
}
