/*
 * Creates the TOI Y reference position enum state, using the enum's default member as both its
 * default and its current value. It then binds the state to two SCPI paths, TOI and TOINtercept.
 */
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using System.ComponentModel;

namespace BriroDor.Measurements.Toi
{
    [DesignerCategory("")]
    public class AmplitudeStateAuto : BriroDor.Application.StateFactoryBase
    {

        protected IEnumParameter _YRefPosition;

        public AmplitudeStateAuto(IDataDictionary state)
            : base("AmplitudeStateAuto")
        {
            
            _YRefPosition = new Keysight.SA.Data.EnumParameter<YRefPosition>(true, null);
            _YRefPosition.Key = "YReferencePosition";
            _YRefPosition.DefaultValue = default(YRefPosition);
            _YRefPosition.Value = _YRefPosition.DefaultValue;

            // Both commands share one parameter instance, so a change made through either path is
            // seen through both.
            base.SetScpiCommand(_YRefPosition, "DISPlay:TOI:VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
            base.SetScpiCommand(_YRefPosition, "DISPlay:TOINtercept:VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition");
        }
    }
}
