#region Using Declarations

using System;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the PowerMeterModelNumber and the power meter channel.
    /// </summary>
    public class PowerMeterModelNumberDepInfo : DataObjDepInfo
    {
       
        #region Private members

        /// <summary>
        /// Maintains a pointer to EnumParameter, which stores the power meter channel
        /// </summary>
       private EnumParameter _channel;
       /// <summary>
       /// Maintains a pointer to StringParameter, which stores the power meter model number
       /// </summary>
        private StringParameter _modelNumber;
        #endregion


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic"> The data dictionary to use.</param>
        public PowerMeterModelNumberDepInfo(IDataDictionary dic)
            : base((IParameter)dic.SafeGet<StringParameter>("PowerMeterModelNumber"), dic)
        {
            // Touched events are connected below, so channel rules are applied again even when the
            // same model is set.
            _channel = dic.SafeGet<EnumParameter>("PowerMeterChannel");
            _modelNumber = dic.SafeGet<StringParameter>("PowerMeterModelNumber");

            base.ConnectDataTouchedEvent();
        }      

        /// <summary>
        /// Channel B is enabled only for the models listed below.
        /// </summary>
        public override void OnChanged(object sender, EventArgs e)
        {
            base.OnChanged(sender, e);
            // Only these two-channel power meter models allow channel B
            if (_modelNumber.Value == "N1912A" ||
                _modelNumber.Value == "E4417A" ||
                _modelNumber.Value == "E4419A" ||
                _modelNumber.Value == "E4419B" || 
                _modelNumber.Value == "N1914A"
                )
            {
                _channel.GetEnumMemberInfo(PowerMeterChannel.B).Enabled = true;  
            }
            else
            {
                // Channel B is moved to A before it is disabled, so the parameter never keeps a
                // value that cannot be selected.
                if (((PowerMeterChannel)_channel.Value) == PowerMeterChannel.B)
                {
                    _channel.Value = PowerMeterChannel.A;
                }
                // The message is set before disabling, so the rejection carries the channel B
                // message.
                _channel.GetEnumMemberInfo(PowerMeterChannel.B).DisabledErrorMessage =
                    ApplicationResourceHelper.GetMessage(CommonResources.CHANNEL_B_RESTRICTED);
                _channel.GetEnumMemberInfo(PowerMeterChannel.B).Enabled = false; 
            }     
            
        }
        
    }
}
