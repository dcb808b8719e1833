using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Utils;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This data object dependency object represents the dependency that the
    /// WAV_TriggerSource data object has on other data objects.
    /// </summary>
    public class WavTriggerSourceDepInfo : DataObjDepInfo
    {
        #region Private member variables
        private Keysight.SA.Data.TriggerSourceSetParameter m_TrigSource;
        private Keysight.SA.Data.IIntParameter m_HwAvg;
        private Keysight.SA.Data.IBooleanParameter m_HwAvgAuto;
        private readonly TriggerSource _defaultTrigSrc;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the WavTriggerSourceDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the traces view.</param>
        public WavTriggerSourceDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.TriggerSourceSetParameter>("TriggerSource"), data, m_superiors)
        {
            m_TrigSource = _externalObj as Keysight.SA.Data.TriggerSourceSetParameter;
            // The preset default is captured at construction so it can be restored if other code
            // changes DefaultValue.
            _defaultTrigSrc = m_TrigSource.DefaultValue;
            m_HwAvg = data.SafeGet<Keysight.SA.Data.IIntParameter>("HwAveraging");
            m_HwAvgAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("HwAveragingAuto");

            // Subscribe to the Presetting event
            ((ISaveRecallable)data).Presetting += new EventHandler(OnData_Presetting);
        }
        #endregion

        #region Private methods
        private void OnData_Presetting(object sender, EventArgs e)
        {
            // The default is restored, and the source set re-enabled, only when it has drifted
            // from the value captured at construction.
            if (m_TrigSource.DefaultValue != _defaultTrigSrc)
            {
                // Enable / Disable the trigger sources based on the default value.  Policy->Enabled is handled by the trigger object.
                TriggerUtils.EnableTrigSource(m_TrigSource, _defaultTrigSrc);
                m_TrigSource.DefaultValue = _defaultTrigSrc;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The FirstChange method for the WAV_TriggerSource data object.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // Enable / Disable the trigger sources based on the preset default.
            WavStateHelpers.EnableTrigSource(_data, _defaultTrigSrc);
        }

        /// <summary>
        /// The Adjust method for the WAV_TriggerSource data object.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator != null)
            {
                string dependencyInstigatorName = _dependencyResolver.Instigator.Name;

                // Periodic trigger is forced only by a hardware-averaging change, with auto on and
                // the PERIODIC member enabled.
                if (dependencyInstigatorName == typeof(HwAveragingDepInfo).Name || dependencyInstigatorName == typeof(HwAveragingAutoDepInfo).Name)
                {
                    if (WavStateHelpers.IsHwAvgOn(_data))
                    {
                        // Has to be in auto
                        if (m_HwAvgAuto.Value && 
                            m_TrigSource.Value != TriggerSource.PERIODIC &&
                            // Also need to handle an early request for it as well
                            m_TrigSource.Members[TriggerSource.PERIODIC].Enabled)
                        {
                            m_TrigSource.Value = TriggerSource.PERIODIC;
                        }
                    }
                    else
                    {
                        // Restore the old trigger source if applicable
                        if (dependencyInstigatorName == typeof(HwAveragingDepInfo).Name && m_HwAvgAuto.Value &&
                            m_TrigSource.Value == TriggerSource.PERIODIC)
                        {
                            // When averaging is turned off in auto, PreviousValue is taken to be
                            // the source from before PERIODIC was forced.
                            m_TrigSource.Value = m_TrigSource.PreviousValue;
                        }
                    }
                }
            }
            // The enabled members of the trigger source are refreshed after every Adjust,
            // including those with no instigator.
            WavStateHelpers.EnableTrigSource(_data, _defaultTrigSrc);
        }

        #endregion

        #region Static member variables
        /// <summary>
        /// An array of the superiors that are components of <em>this</em> object.
        /// </summary>
        private static Type[] m_superiors = new Type[]{
            typeof(HwAveragingDepInfo), 
            typeof(HwAveragingAutoDepInfo), 
            typeof(IFPathSelectionDepInfo)
        };
        #endregion
    }
}
