using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Defines the dependencies of Channel BW  
    /// </summary>
    public class ChannelBwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// object for channel BW
        /// </summary>
        private IDataDictionary _dict;
        private IFrequencyParameter _channelBW;
        /// <summary>
        /// Tracks whether this rule raised the settings alert, so the status bit is set once and
        /// cleared only by this rule.
        /// </summary>
        bool _inSettingAlertCondition=false;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dict"></param>
        public ChannelBwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("ChannelBW"))
        {
            _dict = dict;
            _channelBW = _dict.SafeGet<IFrequencyParameter>("ChannelBW");
        }

        /// <summary>
        /// Method to set or clear the settings alert when Channel BW exceeds 8 MHz
        /// </summary>
        public override void FirstChange()
        {
            if(_channelBW.Value > 8000000)
            {
                if(_inSettingAlertCondition == false)
                {
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    msg.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert, "Analog Output Undefined.");
                    _inSettingAlertCondition = true;
                }
            }
            else
            {
                if(_inSettingAlertCondition == true)
                {
                    IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                    msg.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                    _inSettingAlertCondition = false;
                }
            }
        }
    }
}
