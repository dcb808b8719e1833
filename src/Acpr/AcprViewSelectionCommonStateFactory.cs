/*
 * Creates the shared ACP view selection setting, an enum parameter that defaults to the result
 * trace view and is saved with device state, and binds it to the ACPower view select SCPI command.
 */
using BriroDor.Application;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    public class AcprViewSelectionCommonStateFactory : StateFactoryBase
    {
        protected IEnumParameter _viewSelection;

        public AcprViewSelectionCommonStateFactory()
            : base("AcprViewSelectionCommonStateFactory")
        {
            _viewSelection = new EnumParameter<CommonAcprViewSelection>(true)
            {
                Key = "CommonAcprViewSelection",
                DefaultValue = CommonAcprViewSelection.ResultTrace,
                SaveRecallType = (int)SaveRecallType.DeviceState
            };

            SetScpiCommand(_viewSelection, ":DISPlay:ACPower:VIEW1[:SELect]");
        }
    }
}
