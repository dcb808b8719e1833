using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// If the LimitXUnits change we need to see if we need to disable the ControlInterpolate.
    /// </summary>
    public class LimitXUnitsDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">The data dictionary of the measurement.</param>
        public LimitXUnitsDepInfo(IDataDictionary state)
            : base(state.SafeGet<IEnumParameter>("LimitXUnits"), state, _sups)
        {
            _controlInterpolate = state.SafeGet<IEnumParameterArray>("LimitControlInterpolate");
        }
        /// <summary>
        /// If the LimitXUnits are anything other than frequency we need to disable the 
        /// ControlInterpolate parameter, otherwise enable it.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Only Time disables interpolation; every other unit enables it.
            if ((EnumFreqTime)((IDataObject)ExternalObject).Value == EnumFreqTime.Time)
            {
                // Six limit lines are assumed, so the loop bound must match the size of
                // LimitControlInterpolate.
                for (int i = 0; i < 6; i++)
                {
                    _controlInterpolate[i].Enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < 6; i++)
                {
                    _controlInterpolate[i].Enabled = true;
                }
            }
        }

        private IEnumParameterArray _controlInterpolate;

        private static System.Type[] _sups = { };
    }
}
