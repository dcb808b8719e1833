using BriroDor.InstInterfaces;
using BriroDor.MAC;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements
{
    /// <summary>
    /// ACP Gate State Data Processor
    /// </summary>
    public class AcpGateStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This is created on first use unless a service is injected through the setter, for
        /// example in tests.
        /// </summary>
        private IMessageService _messageService;

        /// <summary>
        /// Initializes a new instance of the AcpGateStateDepInfo class.
        /// </summary>
        public AcpGateStateDepInfo(IDataDictionary dataDictionary)
            : base(dataDictionary.SafeGet("GateState") as IBooleanParameter, dataDictionary)
        {
            _name = typeof(GateStateDepInfo).Name;
        }

        /// <summary>
        /// Messaging Service
        /// </summary>
        public IMessageService MessageService
        {
            get => _messageService ?? (_messageService = InstrumentServiceProvider.GetService<IMessageService>());

            set => _messageService = value;
        }

        /// <summary>
        /// Checks Gate State Button every time it is clicked to make sure it is still enabled/correct.
        /// </summary>
        public override void FirstChange() 
        {
            // Gate is allowed for the current meas method, nothing to change
            if (IsGateAvailable())
            {
                // If gating is available, the value the user set is kept unchanged.
                return;
            }

            // External Object should be a Boolean Parameter
            var gateStateParameter = ExternalObject as IBooleanParameter;

            if (gateStateParameter is null)
            {
                throw new System.NullReferenceException("External Object was null in AcpGateStateDepInfo.");
            }

            // The error is posted only when gating was being turned on. Turning it off is just
            // enforced quietly.
            if (!(MessageService is null) && (gateStateParameter.Value == true))
            {
                MessageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Gate cannot be turned on while Meas Method is RBW, FAST or FastPower");
            }

            // Force gate state to false
            gateStateParameter.Value = false;
        }

        /// <summary>
        /// Checks whether gating is available for the current measurement method.
        /// </summary>
        /// <returns>True if gating is available</returns>
        private bool IsGateAvailable()
        {
            // This throws if the method parameter is missing, because Value is read without a null
            // check.
            var measParameter = _data.SafeGet<IEnumParameter>("AcpMeasurementMethod");
            AclrEnum.MeasurementMethod measMethod = (AclrEnum.MeasurementMethod)measParameter.Value;

            // Gating is allowed for every method except Fast, RBW and FastPower, including methods
            // added later.
            return (measMethod != AclrEnum.MeasurementMethod.Fast &&
                    measMethod != AclrEnum.MeasurementMethod.RBW &&
                    measMethod != AclrEnum.MeasurementMethod.FastPower);
        }
    }
}
