using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// When the relToCF bool changes this class transforms the X ListValue array around CF.
    /// </summary>
    public class RelToCFDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public RelToCFDepInfo(IDataDictionary state)
            : base(state.SafeGet<IBooleanParameterArray>("LimitRelToCF"), state, _sups)
        {
            _relToCF = (IBooleanParameterArray)_externalObj;
            _cf = state.SafeGet<IFrequencyParameter>("Center Frequency UI");
            _x = state.SafeGet<IListParameterArray>("LimitX");
        }
        /// <summary>
        /// If we have changed rel to cf for a specific index of the listvalue parameter array 
        /// shift the whole list over by cf and replace it with the new listvalue.
        /// </summary>
        /// <param name="indexThatChanged">The index that changed.</param>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            var xVal = _x[indexThatChanged];
            double[] x = (double[])xVal.Value.ToArray();
            bool relCF = _relToCF[indexThatChanged].Value;
            // Turning relative on subtracts CF and turning it off adds CF back, so the points stay
            // at the same absolute frequency. Example: CF 1 GHz, point 1.01 GHz becomes 10 MHz
            // when turned on.
            double cfVal = _cf.Value * (relCF ? -1 : 1);
            for (int i = 0; i < x.Length; i++)
            {
                x[i] += cfVal;
            }
            // A new list replaces the old one rather than being edited in place, so the change is
            // registered.
            _x[indexThatChanged].Value = new SAListValue<double>(x);
        }

        IBooleanParameterArray _relToCF;
        IListParameterArray _x;
        IFrequencyParameter _cf;

        private static Type[] _sups = { };
    }
}
