/*
 * Defines the Y reference position setting for the harmonics view as an enumerated parameter that
 * starts at Top. It is bound to its display SCPI command in the constructor.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Harmonics
{
    [System.ComponentModel.DesignerCategory("")]
    public class AmplitudeStateAuto : BriroDor.Application.StateFactoryBase
    {
        protected IEnumParameter _YRefPosition;

        public AmplitudeStateAuto(IDataDictionary state)
            : base("AmplitudeStateAuto")
        {
            _YRefPosition = new EnumParameter<YRefPosition>(true, (EnumDisplayNameDelegate)null);
            _YRefPosition.Key = "YReferencePosition";
            _YRefPosition.DefaultValue = BriroDor.Types.YRefPosition.Top;
            // The current value is seeded from the default, so a new state starts at Top.
            _YRefPosition.Value = _YRefPosition.DefaultValue;

            //Scpi command setup
            SetScpiCommand(_YRefPosition, "DISPlay:HARMonics:VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
        }
    }
}
