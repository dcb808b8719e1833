/*
 * Watches the "Stop Frequency UI" parameter as a dependency; the constructor hands it to the base
 * class and keeps it typed as a frequency parameter. FirstChange reads the input port parameters
 * from the shared data dictionary. It posts a hardware configuration warning when the RF input on
 * port 2 is selected and the stop value equals that parameter's maximum.
 */
using System;

using Keysight.Ccl.Api;
using Keysight.SA.Data;

using Common.DR;

using BriroDor.Application;

using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System.Windows.Forms;

namespace BriroDor.GPSA.Deps
{
    public class StopUIMessageDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _stopUI;
        public StopUIMessageDepInfo(MeasurementBase meas, IDataDictionary info)
            : base(info["Stop Frequency UI"], info, null, null)
        {
            this.ConnectDataTouchedEvent();
            _stopUI = (IFrequencyParameter)_externalObj;
        }

        public override void FirstChange()
        {
            var sigInput = _data.SafeGet<IEnumParameter>("Input Port");
            var rfIn = _data.SafeGet<IEnumParameter>("RF Input Port");

            if (sigInput.Value.Equals(SignalInput.RFInput) && rfIn.Value.Equals(RfInputPort.Port2) && _stopUI.Value == _stopUI.MaxValue)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostWarningMsg(ScpiErrors.SEa_HardwareConfigurationError, ApplicationResourceHelper.GetMessage(CommonResources.msgMechAtteunatorBlindSpot));
            }
        }
    }
}
