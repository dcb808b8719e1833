using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC.Sequencer;
using BriroDor.Utils;
using Keysight.SA.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal abstract class FlexCapLeasedMeasurementBase
    {
        protected DataDictionary m_Dict;
        protected FlexCapLeasedModeBase m_ParentMode;
        protected MeasInterfaceBase m_MacInterface;

        /// <summary>
        /// The Name is needed by the FlexCapMeasurementManager to find the leased measurement
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Abstract away the dictionary.  For app data, use the app dictionary.  For measurement
        /// specific data, use this DataDictionary.
        /// </summary>
        public DataDictionary DataDictionary
        {
            get { return m_Dict; }
        }

        /// <summary>
        /// This constructor does not take a dictionary name compared to the other constructor.
        /// It assumes that the name of the measurement should also be the dictionary to content.
        /// </summary>
        public FlexCapLeasedMeasurementBase(string measName, MeasInterfaceBase macInterface)
            : this(measName, measName, macInterface)
        {

        }

        /// <summary>
        /// As the measurement name should never change, set this attribut in the constructor.
        /// </summary>
        /// <param name="measName">The name of the measurement to be contained.</param>
        public FlexCapLeasedMeasurementBase(string measName, string dictName, MeasInterfaceBase macInterface)
        {
            Name = measName;
            m_InternalDictName = dictName;
            m_MacInterface = macInterface;
        }

        /// <summary>
        /// A leased measurement is a readonly copy of the measurement that is located in the parent application.
        /// About every time we switch out and back into the parent application, we obtain a copy of all the parameters
        /// from the parent application.  This function does that.
        /// </summary>
        /// <param name="parentMode"></param>
        public virtual void UpdateMeasurement(FlexCapLeasedModeBase parentMode)
        {
            //Perform some standard operations when updating a Leased Measurement object.
            AssertUtil.DebugAssert("Parent application is null.", parentMode.App != null);
            m_ParentMode = parentMode;
            // The dictionary is looked up by the internal dictionary name, which can differ from
            // Name; for example, LBER reads the PFER dictionary.
            m_Dict = parentMode.App.DataDictionary.SafeGet<DataDictionary>(m_InternalDictName);
            AssertUtil.DebugAssert("Measurement is not contained in parent application.", m_Dict != null);
            // Initialize runs only after m_Dict is set, because derived classes bind their fields
            // from it.
            Initialize();
            // Register for the Non-Clipping List update after state recalled for those measurements 
            // which have non-clipping parameters.  HandleNonClippingListAfterRecallState must be overridden 
            // for measurements using Non-Clipping list.
            if (m_Dict.NonClippingList.Count > 0)
            {
                // Each call adds another handler; since UpdateApplication binds only once, this
                // normally happens once per measurement.
                parentMode.HostMeas.ParentApplication.StateRecalled += HandleNonClippingListAfterRecallState;
            }

        }

        /// <summary>
        /// This is called from the Leased Measurment's UpdateMeasurment method.  Cache the variables your interested in
        /// for this specific measurement.
        /// </summary>
        protected abstract void Initialize();

        /// <summary>
        /// Derived classes must override SetupToMac properly to install parameters needed by the MAC designer.
        /// Cached parameters should be along the lines of what Initalize() cached and 
        /// UpdateMeasurement() parameters.
        /// </summary>
        public abstract void SetupToMac();

        protected virtual void HandleNonClippingListAfterRecallState(object sender, EventArgs e)
        {
            // Measurements with a non-clipping list must override this handler, or the debug
            // assert fires after a state recall.
            AssertUtil.DebugAssert($"Non Clipping List is not handled in {Name}", false);
        }

        private string m_InternalDictName;
    }
}
