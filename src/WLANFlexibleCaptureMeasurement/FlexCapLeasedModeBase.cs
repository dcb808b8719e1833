/*
 * Manages a named group of leased measurements for one WLAN mode and passes calls on to each
 * member. The constructor creates the list and stores the mode interface, then calls the abstract
 * AddLeasedMeasurements. A subclass fills the group there through AddMeas. UpdateApplication and
 * SetupToMac then walk the list in insertion order. UpdateApplication hands each measurement this
 * mode and the data dictionary.
 */
using System.Collections.Generic;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.MAC;


namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    internal abstract class FlexCapLeasedModeBase
    {
        // [Accessors]
        public string Name { get; private set; }

        // [Constructor]
        public FlexCapLeasedModeBase(string modeName, ModeInterfaceBase modeInterface) 
        {
            this.Name = modeName;
            // The list must exist before AddLeasedMeasurements runs, because that call reaches
            // AddMeas. The derived constructor body has not run yet at that point.
            m_MeasList = new List<FlexCapLeasedMeasurementBase>();
            m_MacInterface = modeInterface;
            this.AddLeasedMeasurements(modeInterface);
        }

        // [Public Member Functions]
        public void UpdateApplication(DataDictionary dic) 
        {
            this.UpdateMeasurements(dic);
        }

        // [Protected Member Functions]
        protected abstract void AddLeasedMeasurements(ModeInterfaceBase modeInterface);
        protected void AddMeas(FlexCapLeasedMeasurementBase meas)
        {
            m_MeasList.Add(meas);
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name. The first match wins, and null comes back
        /// when nothing matches.
        /// </summary>
        public FlexCapLeasedMeasurementBase GetMeas(string measName) 
        {
            FlexCapLeasedMeasurementBase meas = null;
            foreach(FlexCapLeasedMeasurementBase item in m_MeasList) 
            {
                if (item.Name == measName)
                {
                    meas = item;
                    break;
                }
            }

            return meas;
        }

        // [Private Member Functions]
        private void UpdateMeasurements(DataDictionary dic) 
        {
            foreach(FlexCapLeasedMeasurementBase measb in m_MeasList) 
                measb.UpdateMeasurement(this, dic);
        }

        public void SetupToMac()
        {
            foreach (FlexCapLeasedMeasurementBase item in m_MeasList)
                item.SetupToMac();
        }

        // [Protected Member Variables]
        protected ModeInterfaceBase m_MacInterface = null;
        protected List<FlexCapLeasedMeasurementBase> m_MeasList = null;
    }
}
