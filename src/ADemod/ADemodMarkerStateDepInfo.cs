// /***************************************************************************
// Name :     ADemodMarkerStateDepInfo.cs
// Description: Dependency between File Marker State File Panel and the Marker Mode File Panel
// ***********************************************

using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Keeps one marker's on/off flag and its mode consistent in both directions. Switching the
    /// flag on revives an Off marker as Norm. Adjust makes the flag follow whether the mode is Off.
    /// </summary>
    public class ADemodMarkerStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Builds the single superior name for this marker, which the base constructor receives;
        /// for example, index 2 gives "MarkerMode[2]", next to the object name "MarkerState[2]".
        /// </summary>
        private static string[] Superiors(int index)
        {
            var superiors = new string[1];
            superiors[0] = "MarkerMode" + "[" + index + "]";
            return superiors;
        }

        private IEnumParameter _mode;
        private IBooleanParameter _state;
        private IDoubleParameter _markerXAbs;
        private int _mkrIndex;

        public ADemodMarkerStateDepInfo(IDataDictionary dict, int index)
            : base(dict.SafeGet<IParameterArray>("MarkerState")[index], Superiors(index), "MarkerState" + "[" + index + "]")
        {
            //save parameters
            _data = dict;
            _mkrIndex = index;
            _mode = dict.SafeGet<IEnumParameterArray>("MarkerMode")[index];
            _state = dict.SafeGet<IBooleanParameterArray>("MarkerState")[index];
            _markerXAbs = dict.SafeGet<IDoubleParameterArray>("MarkerXAbs")[index];
        }

        /// <summary>
        /// Only the off-to-on direction is handled here. A state of false leaves the mode alone,
        /// and Adjust then clears the flag only if the mode is already Off.
        /// </summary>
        public override void FirstChange()
        {
            if (_state.Value)
            {
                // A mode other than Off is left as it is, so a Delta or RefTarg marker keeps its
                // mode when its state is switched on.
                if ((MarkerMode)_mode.Value == MarkerMode.Off)
                {
                    _mode.Value = MarkerMode.Norm;

                    // Marker initial position
                    MarkerModeDepInfo.InitializeMarkerPosition(_data, _mkrIndex);
                }
            }
        }

        /// <summary>
        /// The mode decides: any mode other than Off forces the state to true, and Off forces it to
        /// false. Each write happens only when the value actually differs.
        /// </summary>
        public override void Adjust()
        {
            MarkerMode markerMode = (MarkerMode)_mode.Value;
            if (markerMode != MarkerMode.Off)
            {
                if (_state.Value != true)
                {
                    _state.Value = true;
                }
            }
            else
            {
                if (_state.Value != false)
                {
                    _state.Value = false;
                }
            }
        }
    }
}
