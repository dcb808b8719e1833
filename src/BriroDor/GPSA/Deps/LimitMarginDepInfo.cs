using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// If LimitType changes and we are in a limitMargin UI then LimitMargin must respond
    /// accordingly.
    /// </summary>
    public class LimitMarginDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public LimitMarginDepInfo(IDataDictionary state)
            : base(state.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal"), state, _sups)
        {
            _limitType = state.SafeGet<IEnumParameterArray>("LimitType");
            _margin = state.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
        }

        /// <summary>
        /// Adjust adds nothing to the base; the LimitType superior makes margin re-run after type
        /// changes.
        /// </summary>
        public override void Adjust()
        {
           base.Adjust();
        }

        private IEnumParameterArray _limitType;
        private IRelativeAmplitudeParameterArray _margin;

        /// <summary>
        /// Superior LimitTypeDepInfo, so margin adjusts after a limit type change.
        /// </summary>
        private static System.Type[] _sups = { typeof(LimitTypeDepInfo) };
    }
}
