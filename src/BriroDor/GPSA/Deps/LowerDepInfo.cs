using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Keeps track if there has been a change to the LimitLower parameter
    /// and sets the LimitType to Lower and LimitDisplay to True if it has.
    /// </summary>
    public class LowerDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Creates a new LowerDepInfo
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public LowerDepInfo(IDataDictionary state, IMeasurement meas)
            : base(state.SafeGet<IListParameterArray>("LimitLower"), state, _sups)
        {
            _meas = meas;
            _lower = (IListParameterArray)_externalObj;
            _limitType = state.SafeGet<IEnumParameterArray>("LimitType");
            _limitDisplay = state.SafeGet<IBooleanParameterArray>("LimitDisplay");
        }
        /// <summary>
        /// On elements changed for lower for any index set LimitType to Lower
        /// and LimitDisplay to True
        /// </summary>
        /// <param name="indexThatChanged">The index that changed.</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Recalled state already carries its own LimitType and LimitDisplay, so they are only
            // forced during live edits.
            if (!_meas.ParentApplication.IsStateRecalling)
            {
                // Editing a lower limit line makes that line Lower and shows it; other indices are
                // untouched.
                _limitType[indexThatChanged].Value = LimitUpperLower.Lower;
                _limitDisplay[indexThatChanged].Value = true;
            }
        }

        private static Type[] _sups = { };

        IListParameterArray _lower;
        IEnumParameterArray _limitType;
        IBooleanParameterArray _limitDisplay;
        IMeasurement _meas;
    }
}
