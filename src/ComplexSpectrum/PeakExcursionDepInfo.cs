/*
 * Dependency node for the PeakExcursion amplitude, with no superior types. The first change to the
 * excursion value turns PeakExcursionOn on, after the base has handled that change.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// This class takes care of the amplitude value when it changes.
    /// </summary>
    public class PeakExcursionDepInfo : DataObjDepInfo
    {
        IRelativeAmplitudeParameter _pkExcursion;
        IBooleanParameter _excState;
        IBooleanParameter _lineState;
        IBooleanParameter _threshState;
        /// <summary>
        /// An empty array, so no other DepInfo type is listed ahead of this node.
        /// </summary>
        private static Type[] _superiors = { };

        public PeakExcursionDepInfo(IDataDictionary info)
            : base(info.SafeGet<IRelativeAmplitudeParameter>("PeakExcursion"), info, _superiors)
        {
            _pkExcursion = _externalObj as IRelativeAmplitudeParameter;
            _excState = _data.SafeGet<IBooleanParameter>("PeakExcursionOn");
            _lineState = _data.SafeGet<IBooleanParameter>("PeakThreshLineState");
            _threshState = _data.SafeGet<IBooleanParameter>("PeakThresholdOn");
            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Setting an excursion value switches the excursion on.
            _excState.Value = true;
        }
    }
}
