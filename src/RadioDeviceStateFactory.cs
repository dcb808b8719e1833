using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	[DesignerCategory("")]
    public class RadioDeviceStateFactory : StateFactoryBase
    {
        private IEnumParameter<RadioDevice> m_RadioDevice;
        
        public RadioDeviceStateFactory() : this(null)
        { 

        }

        /// <summary>
        /// A null dictionary always creates a fresh parameter. A Radio Device entry that is not
        /// IEnumParameter&lt;RadioDevice&gt; is also replaced with a new one.
        /// </summary>
        public RadioDeviceStateFactory(IDataDictionary dic)
            : base("RadioDeviceStateFactory")
        {
            m_RadioDevice = null;

            // If the dictionary already contains this parameter, pass that in...
            // e.g. The SaAppDictionary created an instance of this before constructing measurements
            if (dic != null && dic.Contains("Radio Device"))
            {
                // An existing parameter is reused as is, and no SCPI command is registered for it
                // here, so it is registered at most once.
                m_RadioDevice = dic["Radio Device"] as IEnumParameter<RadioDevice>;
            }

            // otherwise, create a new one
            if (m_RadioDevice == null)
            {
                // A new parameter defaults to Base and is saved with state.
                m_RadioDevice = new EnumParameter<RadioDevice>(true, null);
                m_RadioDevice.Key = "Radio Device";
                m_RadioDevice.DefaultValue = RadioDevice.Base;
                m_RadioDevice.Value = RadioDevice.Base;
                m_RadioDevice.SaveRecallType = SaveRecallType.Saved;

                // Everthing relating to "Radio Device" is implemented. Now support the SCPI
                SetScpiCommand(m_RadioDevice, "[:SENSe]:RADio:STANdard:DEVice[:SELect]");
            }
        }
    }
}
