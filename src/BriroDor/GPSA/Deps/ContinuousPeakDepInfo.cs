/*
    This file is dependency information for Continuous Peak.

    ContinuousPeak determines for each marker whether it seeks the
    signal peak continuously. Only one marker may seek the peak at a time.

    Continuous peaking is mutually exclusive with signal tracking and is
    disabled for markers that are off.
 */

using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps the continuous-peak flag on the selected marker only, and sets each marker's flag
    /// enabled or disabled from its marker mode and the signal-tracking state.
    /// </summary>
    public class ContinuousPeakDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Selected marker and marker mode are passed to the base as superiors, because Adjust
        /// reads both.
        /// </summary>
        private static Type[] _sups = { typeof(SelectedMarkerDepInfo), typeof(MarkerModeDepInfo) };
        private IBooleanParameterArray _contPkOn;
        private IEnumParameterArray _mkrMode;       
        private IIntParameter _selectedMkr;
        private IBooleanParameter _sigTrackState;

        public ContinuousPeakDepInfo(IDataDictionary info)
            : base(info.SafeGet<IBooleanParameterArray>("ContinuousPeak"), info, _sups)
        {
            // _externalObj is the array handed to the base; the as-cast gives null if it is not a
            // boolean array.
            _contPkOn = _externalObj as IBooleanParameterArray;
            _mkrMode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
            _selectedMkr = _data.SafeGet<IIntParameter>("SelectedMarker");
            _sigTrackState = _data.SafeGet<IBooleanParameter>("SignalTrackState");
        }

        /// <summary>
        /// When a user turns one marker's flag on, every other marker's flag is cleared so only one
        /// marker peaks; turning a flag off leaves the others unchanged.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            if (_contPkOn[indexThatChanged].Value)
            {
                for (int i = 0; i < _contPkOn.Size; i++)
                {
                    if (i != indexThatChanged)
                    {
                        _contPkOn[i].Value = false;
                    }
                }
            }
        }        

        public override void Adjust()
        {
            // SelectedMarker is one-based and the arrays are zero-based, so marker 1 reads index
            // 0.
            int selectedMkr = _selectedMkr.Value - 1;
            bool sigTrackState = _sigTrackState.Value;
            MarkerMode selectedMkrMode = (MarkerMode)_mkrMode[selectedMkr].Value;
            for (int i = 0; i < _contPkOn.Size; i++)
            {
                MarkerMode currentMkrMode = (MarkerMode)_mkrMode[i].Value;
                IBooleanParameter currContPkOn = _contPkOn[i];
                if (currContPkOn.Value)
                {
                    // A flag found on a marker that is not selected moves to the selected marker,
                    // unless that marker is Off or Position or signal tracking is on; then the
                    // selected marker's flag is cleared too. Example: marker 3 on, marker 1
                    // selected in another mode, tracking off: marker 3 is cleared and marker 1
                    // set.
                    if (selectedMkr != i)
                    {
                        currContPkOn.Value = false;
                        if (((selectedMkrMode == MarkerMode.Off || selectedMkrMode == MarkerMode.Position) | sigTrackState))
                        {
                            _contPkOn[selectedMkr].Value = false;
                        }
                        else
                        {
                            _contPkOn[selectedMkr].Value = true;
                        }
                    }
                    else
                    {
                        // The selected marker keeps its flag only while its mode is neither Off
                        // nor Position.
                        if (currentMkrMode == MarkerMode.Off || currentMkrMode == MarkerMode.Position)
                        {
                            currContPkOn.Value = false;
                        }
                    }
                }
                // Off markers get the flag disabled; any other marker is re-enabled only while
                // signal tracking is off, so with tracking on its enabled state is left as it is.
                if (currentMkrMode == MarkerMode.Off)
                {
                    if (currContPkOn.Enabled)
                    {
                        currContPkOn.Enabled = false;
                    }
                }
                else
                {
                    if (!_sigTrackState.Value)
                    {
                        if (!currContPkOn.Enabled)
                        {
                            currContPkOn.Enabled = true;
                        }
                    }
                }               
            }
        }
    }
}
