using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// For Line Limits if the limits are changing from upper to lower or vice versa
    /// we need to make the lower == upper (once).
    /// </summary>
    public class LimitTypeDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public LimitTypeDepInfo(IDataDictionary state)
            : base(state.SafeGet<IEnumParameterArray>("LimitType"), state, _sups)
        {
            _limitType = state.SafeGet<IEnumParameterArray>("LimitType");
            _upper = state.SafeGet<IListParameterArray>("LimitUpper");
            _lower = state.SafeGet<IListParameterArray>("LimitLower");
        }
        /// <summary>
        /// If the limits are changing from upper to lower then lower = upper, otherwise
        /// upper = lower.
        /// </summary>
        /// <param name="index">The index.</param>
        public override void ElementFirstChanged(int index)
        {
            base.ElementFirstChanged(index);
            // The new type takes a copy of the other list, so a line switched from Upper to Lower
            // keeps its points.
            if ((LimitUpperLower)_limitType[index].Value == LimitUpperLower.Lower)
            {
                // ToArray copies the values, so the two lists do not share storage afterwards.
                _lower[index].Value = new Keysight.Ccl.Api.UI.ListValue(_upper[index].Value.ToArray());
            }
            else
            {
                _upper[index].Value = new Keysight.Ccl.Api.UI.ListValue(_lower[index].Value.ToArray());
            }
        }

        private IEnumParameterArray _limitType;
        private IListParameterArray _upper;
        private IListParameterArray _lower;

        private static System.Type[] _sups = { };
    }
}
