using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.Vsa;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// This class represents the app in the Flexible Capture.  This class will hold and initialize
    /// the Leased Measurements so we don't have to initialize them everytime we go into each measurement.
    /// </summary>
    internal abstract class FlexCapLeasedModeBase
    {
        protected ModeInterfaceBase m_MacInterface;
        private IApplication m_App;
        private IMeasurement m_HostMeas;
        protected List<FlexCapLeasedMeasurementBase> m_MeasList;

        //Cache this variable as the app is killed (NULL) when we switch back to the UI
        private IEnumParameter<RadioDevice> m_RadioDevice;
        public RadioDevice RadioDevice
        {
            get { return m_RadioDevice.Value; }
        }
        protected Hashtable m_platformDB;
        public string Name
        {
            get;
            private set;
        }
        public IApplication App
        {
            get { return m_App; }
        }
        public bool Available
        {
            // This becomes true only when UpdateApplication finds an application with this mode
            // name.
            get { return m_App != null; }
        }
        public IMeasurement HostMeas { get { return m_HostMeas; } }
        public ModeInterfaceBase MacInterface { get { return m_MacInterface; } }

        /// <summary>
        /// Abstracts the app dictionary.  To read and write app parameters, use this dictionary.
        /// For measurement specific parameters, see the FlexCapLeasedMeasurementBase DataDictionary.
        /// </summary>
        public IDataDictionary DataDictionary { get { return m_HostMeas.DataDictionary; } }

        /// <summary>
        /// Construct the public interface to the Mode.  Internally, add all the leased measurements
        /// that pertain to this Mode.
        /// </summary>
        public FlexCapLeasedModeBase(string modeName, ModeInterfaceBase modeInterface)
            : this(modeName, modeInterface, null)
        {
        }


        public FlexCapLeasedModeBase(string modeName, ModeInterfaceBase modeInterface, Hashtable platformDB)
        {
            Name = modeName;
            m_MeasList = new List<FlexCapLeasedMeasurementBase>();

            m_MacInterface = modeInterface;
            m_platformDB = platformDB;
            // Measurements are added during construction but are not bound until UpdateApplication
            // finds the application.
            AddLeasedMeasurements(modeInterface);

        }
        protected abstract void AddLeasedMeasurements(ModeInterfaceBase modeInterface);

        public void UpdateApplication(IMeasurement hostMeas)
        {
            // Binding happens only once; after an application is found, later calls keep the first
            // host measurement and the first bindings.
            if (m_App == null)
            {
                m_HostMeas = hostMeas;
                IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
                m_App = appContainer.GetApplication(Name) as IApplication;
                // If the mode is not installed m_App stays null, so the next call tries again and
                // SetupToMac does nothing.
                if (m_App != null)
                {
                    m_RadioDevice = DDUtil.NullCheck(m_App.DataDictionary, "Radio Device") as IEnumParameter<RadioDevice>;
                    UpdateMeasurements();
                }
            }
        }
        /// <summary>
        /// Track the addition of a measurement for late binding purposes.
        /// </summary>
        protected void AddMeas(FlexCapLeasedMeasurementBase meas)
        {
            m_MeasList.Add(meas);
        }
        /// <summary>
        /// This function gets the measurement.
        /// </summary>
        /// <param name="measName">Measurement of interest.</param>
        public FlexCapLeasedMeasurementBase GetMeas(string measName)
        {
            FlexCapLeasedMeasurementBase meas = null;
            foreach (FlexCapLeasedMeasurementBase leasedMeas in m_MeasList)
            {
                // Returns the first match by name, or null if none; for example, EV-DO adds no
                // EVMQ measurement.
                if (leasedMeas.Name == measName)
                {
                    meas = leasedMeas;
                    break;
                }
            }
            return meas;
        }

        /// <summary>
        /// This function iterates through the list of measurements managed by this class and binds
        /// to them.  Use this function only for early away updates, that is to say the UI is
        /// away when this function is called.
        /// </summary>
        private void UpdateMeasurements()
        {
            foreach (FlexCapLeasedMeasurementBase leasedMeas in m_MeasList)
            {
                leasedMeas.UpdateMeasurement(this);
            }
        }
        /// <summary>
        /// This function iterates through the list of measurements managed by this class, and 
        /// then copies over the default parameters into the config.
        /// </summary>
        public void SetupToMac()
        {
            // if app is not present, not running this sequence at all

            if (m_App != null)
            {
                // The radio device goes to the engine before the sequence hook and the
                // per-measurement setup, so both can depend on it.
                m_MacInterface.RadioDevice = this.RadioDevice;
                //provides a hook so derived classes can set sequence specific parameters
                SetupSequenceSpecificParameters();
                foreach (FlexCapLeasedMeasurementBase leasedMeas in m_MeasList)
                {
                    leasedMeas.SetupToMac();
                }
            }
        }

        protected virtual void SetupSequenceSpecificParameters()
        {
        }
    }
}
