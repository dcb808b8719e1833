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
    /// Keeps track if there has been a change to the LimitUpper parameter
    /// and sets the LimitType to Upper and LimitDisplay to True if it has.
    /// </summary>
    public class UpperDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Creates a new UpperDepInfo
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public UpperDepInfo(IDataDictionary state, IMeasurement meas)
            : base(state.SafeGet<IListParameterArray>("LimitUpper"), state, _sups)
        {
            _meas = meas;
            _upper = (IListParameterArray)_externalObj;
            _limitType = state.SafeGet<IEnumParameterArray>("LimitType");
            _limitDisplay = state.SafeGet<IBooleanParameterArray>("LimitDisplay");
        }
        /// <summary>
        /// On elements change for upper set the limit type to Upper and LimitDisplay
        /// to True.
        /// </summary>
        /// <param name="indexThatChanged">The index that changed.</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Recalled state already holds its own type and display, so they are forced only
            // outside recall.
            if (!_meas.ParentApplication.IsStateRecalling)
            {
                // Editing an upper limit line makes that line Upper and shows it; only the changed
                // index is affected.
                _limitType[indexThatChanged].Value = LimitUpperLower.Upper;
                _limitDisplay[indexThatChanged].Value = true;
            }
        }

        private static Type[] _sups = { };

        IListParameterArray _upper;
        IEnumParameterArray _limitType;
        IBooleanParameterArray _limitDisplay;
        IMeasurement _meas;
    }
}
