/*
 * Mirrors the IF gain state into a hardware boolean. The flag is true only when the gain state is
 * Autorange and false for every other state, and it is recomputed whenever the IF gain dependency
 * changes.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class IFGainHWDepInfo : DataObjDepInfo
    {
        #region Fields
        private IBooleanParameter _IFGainHW;
        private IEnumParameter _IFGain;
        #endregion

        public IFGainHWDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IBooleanParameter>("SPEC_IFGainHW"),
            data,
            _superiors)
        {
            _IFGainHW = data.SafeGet<IBooleanParameter>("SPEC_IFGainHW");
            _IFGain = data.SafeGet<IEnumParameter>("SPEC_IFGainState");
        }

        #region DependencyInfo Overrides
        public override void Adjust()
        {
            if ((AutoIfGainState)_IFGain.Value==AutoIfGainState.Autorange)
                _IFGainHW.Value = true;
            else
                _IFGainHW.Value = false;
        }
        #endregion

        /// <summary>
        /// The IF gain dependency is the only superior, so Adjust runs after the IF gain state has
        /// been resolved.
        /// </summary>
        private static Type[] _superiors = new Type[] { 
            typeof(IFGainDepInfo) };

    }
}
