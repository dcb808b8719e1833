using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements
{
    public class GateLengthDepInfo : DataObjDepInfo
    {
        private static string[] m_sups = new string[] {"GateControlDepInfo"};
        private IEnumParameter m_gateControl;
        private ITimeParameter m_gateLength;
        private string m_levelDisableMessage;
        private MeasConfig m_measConfig;

        public GateLengthDepInfo(IDataDictionary dict)
            : this(dict, m_sups)
        {
         
        }

        public GateLengthDepInfo(IDataDictionary dict, string[] superiors)
            : base(dict.SafeGet<IParameter>("GateLength"), superiors)
        {
            // Save off the dictionary for our use
            _data = dict;

            // Get the parameters we're interested in
            m_gateControl = dict.SafeGet<IEnumParameter>("GateControl");

            // Cast as a time parameter, since we are always a time value
            m_gateLength = (ITimeParameter)_externalObj;

            m_levelDisableMessage = ApplicationResourceHelper.GetEnglishMessage(
               ResourceCatalog.files.Common.CommonResources.GateLengthDisabledByGateLevelCtrl);
            m_measConfig = dict.SafeGet<MeasConfig>("MeasConfig");
        }     

        /// <summary>
        /// Gate length is disabled under level triggering or stepped buckets, since the gate then
        /// ends with the level and the length has no effect. Both checks assume GateControl and
        /// MeasConfig exist.
        /// </summary>
        public override void Adjust()
        {
            bool enabled = true;
            string disabledErrorMessage = "";
            // disable gate length when Gate Control is Level triggered
            // or stepped buckets is enabled
            if ((GateControl)m_gateControl.Value == GateControl.LevelTrigger || m_measConfig.SupportSteppedBuckets)
            {
                disabledErrorMessage = m_levelDisableMessage;
                enabled = false;
            }

            // Properties are written only on a state change, avoiding needless notifications. A
            // re-enable sets the message to empty.
            if (m_gateLength.Enabled != enabled)
            {
                m_gateLength.DisabledErrorMessage = disabledErrorMessage;
                m_gateLength.Enabled = enabled;
            }

        } // Adjust()
    }
}
