using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// When the relToRL bool changes this class transforms the Y ListValue array around
    /// RL.
    /// </summary>
    public class RelToRLDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public RelToRLDepInfo(IDataDictionary state)
            : base(state.SafeGet<IBooleanParameterArray>("LimitRelToRL"), state, _sups)
        {
            _relToRL = (IBooleanParameterArray)_externalObj;
            _limitType = state.SafeGet<IEnumParameterArray>("LimitType");
            _upper = state.SafeGet<IListParameterArray>("LimitUpper");
            _lower = state.SafeGet<IListParameterArray>("LimitLower");
            _rl = state.SafeGet<IAmplitudeParameter>("YRefValue");
        }
        /// <summary>
        /// If we have changed rel to RL for a specific index of the listvalue parameter array.
        /// shift the whole list over by RL and replace it with the new listvalue.
        /// </summary>
        /// <param name="indexThatChanged">The index that changed.</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            // Only the list matching the line's current type is shifted; the other list keeps its
            // values.
            bool upper = ((LimitUpperLower)_limitType[indexThatChanged].Value == LimitUpperLower.Upper);
            var yVal = upper ? _upper[indexThatChanged] : _lower[indexThatChanged];
            double[] y = (double[])yVal.Value.ToArray();

            bool relRL = _relToRL[indexThatChanged].Value;

            if(relRL)
            {
                var relativeAmpls = _data.SafeGet<IRelativeAmplitudeParameterArray>("LimitRelAmpls");
                // Element type is switched before the values are rewritten, so they are read in
                // relative or absolute amplitude units to match.
                yVal.ElementType = relativeAmpls[indexThatChanged];
            }
            else
            {
                var amplitudes = _data.SafeGet<IAmplitudeParameterArray>("LimitAbsAmpls");
                yVal.ElementType = amplitudes[indexThatChanged];
            }

            // Turning relative on subtracts the reference level and turning it off adds it back.
            // Example: RL 0 dBm, point -10 dBm stays -10 dB; with RL 10 dBm it becomes -20 dB.
            double RLVal = _rl.Value*(relRL ? -1 : 1);
            for (int i = 0; i < y.Length; i++)
            {
                y[i] += RLVal;
            }
            yVal.Value = new SAListValue<double>(y);
            
        }

        IBooleanParameterArray _relToRL;
        IEnumParameterArray _limitType;
        IListParameterArray _upper;
        IListParameterArray _lower;
        IAmplitudeParameter _rl;

        private static Type[] _sups = { };
    }
}
