using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info responsible for setting the DirtyMarker bit when the user
    /// changes various measurement settings that can cause the measurement data
    /// to become invalid.
    /// </summary>
    public class DirtyMarkerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data">The measurement data dictionary.</param>
        /// <param name="theMeasurement">A reference to the measurement itself.</param>
        public DirtyMarkerDepInfo(IDataDictionary data, MeasurementBase theMeasurement)
            : this(data, theMeasurement, TxpDirtyMarkerSuperiors)
        { }

        /// <summary>
        /// Default Ctor that takes additional parameter for Superiors for the internal base call.
        /// </summary>
        /// <param name="data">The measurement data dictionary.</param>
        /// <param name="theMeasurement">A reference to the measurement itself.</param>
        /// <param name="superiors">The superior dependencies that cause the data object to change</param>
        public DirtyMarkerDepInfo(IDataDictionary data, MeasurementBase theMeasurement, Type[] superiors)
            : base(data.SafeGet<IBooleanParameter>("DirtyMarker"), data, superiors)
        {
            m_IsDirty = data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_AvgState = data.SafeGet<IBooleanParameter>("Average State");
            m_theMeasurement = theMeasurement;

            // The message service lets the invalid-data status bit be set and cleared in step with
            // the DirtyMarker value.
            m_MessageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();

            // Connected events needed to set the dirty marker for all cases
            // which could potentially be missed by the dependency system.
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            // Preset and measurement swap both run app_Presetting, so either one marks the data
            // dirty even if no superior changed.
            m_theMeasurement.ParentApplication.MeasurementSwappedEvent += app_Presetting;
        }

        /// <summary>
        /// Called to cause the BooleanParameter externalObj to be changed when the user
        /// changes various measurement settings that can cause the measurement data
        /// to become invalid.
        /// </summary>
        public override void FirstChange()
        {
            // The base change is handled before the check below, so the check sees the marker's
            // current value.
            base.FirstChange();
            if (m_IsDirty.Value)
            {
                // Clear the StatusQuestionableIntegrity status bit while the DirtyMarker is set.
                m_MessageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
            }
        }

        /// <summary>
        /// Called to cause the BooleanParameter externalObj to be changed when the user
        /// changes various measurement settings that can cause the measurement data
        /// to become invalid.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // With no instigator the filter below is skipped, so the marker is always set.
            if (null != _dependencyResolver.Instigator)
            {
                String theName = _dependencyResolver.Instigator.Name;
                // Instigators are matched by type name string, so renaming these classes changes
                // the filter. Average number and type changes are ignored only while averaging is
                // off. With averaging on they dirty the data like any other superior.
                if (theName == typeof(AvgNumberDepInfo).Name ||
                    theName == typeof(AvgTypeDepInfo).Name)
                {
                    // Changing averages does not dirty the marker
                    if (!m_AvgState.Value)
                    {
                        // Averaging is off so changing average number and type does not dirty the marker
                        return;
                    }
                }
            }
            // Every path that does not return above sets both the status bit and the marker.
            m_MessageService.SetStatusBit(StatusQuestionableIntegrity.InvalidData);
            m_IsDirty.Value = true;
        }

        /// <summary>
        /// Used to keep dependency info alive and listening to events 
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            // Only the marker is set here. The invalid-data status bit is not touched.
            m_IsDirty.Value = true;
        }
        private IBooleanParameter m_IsDirty = null;
        private IBooleanParameter m_AvgState = null;
        private readonly MeasurementBase m_theMeasurement;
        private BriroDor.InstInterfaces.IMessageService m_MessageService;

        #region Setting up Superiors

        /// <summary>
        /// Any of these changing runs Adjust. The two averaging entries are then filtered by the
        /// averaging state.
        /// </summary>
        internal static Type[] TxpDirtyMarkerSuperiors = new Type[]{
            typeof(AvgTypeDepInfo), 
            typeof(AvgNumberDepInfo), 
            typeof(CenterFrequencyDepInfo),
            typeof(SweepTimeDepInfo),
            typeof(InfoBWDepInfo),
            typeof(TriggerRestartDepInfo),
            typeof(InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(SystemRFInputPortDepInfo),
            typeof(RFInputPortDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(RefOscDepInfo)
        };

        #endregion

    }
}
