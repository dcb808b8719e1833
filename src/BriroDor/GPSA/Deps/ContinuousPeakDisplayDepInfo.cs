/*
    This file is dependency information for Continuous Peak Display.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Mirrors the selected marker's element of the ContinuousPeak array in one boolean display
    /// parameter: user edits go into the array, and adjustment copies the array back.
    /// </summary>
    public class ContinuousPeakDisplayDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors cover everything Adjust reads: the selected marker, marker modes and the
        /// continuous-peak array.
        /// </summary>
        static Type[] _superiors = { typeof(SelectedMarkerDepInfo), 
                                       typeof(MarkerModeDepInfo),
                                       typeof(ContinuousPeakDepInfo) };
        private IBooleanParameter _continuousPeakDisplay;
        private IIntParameter _markerSelected;
        private IBooleanParameterArray _continuousPeakArray;
        
        public ContinuousPeakDisplayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("ContinuousPeakDisplay"), data, _superiors)
        {
            _continuousPeakDisplay = _externalObj as IBooleanParameter;
            _markerSelected = data.SafeGet<IIntParameter>("SelectedMarker");
            _continuousPeakArray = data.SafeGet<IBooleanParameterArray>("ContinuousPeak");
        }

        /// <summary>
        /// A user change of the display is written to the selected marker's element; SelectedMarker
        /// is one-based, hence the minus one.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            int markerSelected = _markerSelected.Value - 1;
            _continuousPeakArray[markerSelected].Value = _continuousPeakDisplay.Value;            
        }

        public override void Adjust()
        {
            base.Adjust();
            int markerSelected = _markerSelected.Value - 1;
            // Both branches copy the same value and enabled state from the selected element and
            // differ only in order: an enabled display takes the value before its Enabled state, a
            // disabled one is given its Enabled state before the value.
            if (_continuousPeakDisplay.Enabled)
            {
                _continuousPeakDisplay.Value = _continuousPeakArray[markerSelected].Value;
                _continuousPeakDisplay.Enabled = _continuousPeakArray[markerSelected].Enabled;
            }
            else
            {
                _continuousPeakDisplay.Enabled = _continuousPeakArray[markerSelected].Enabled;
                _continuousPeakDisplay.Value = _continuousPeakArray[markerSelected].Value;                
            }
        }
    }
}
