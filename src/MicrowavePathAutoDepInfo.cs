#region Using Directives
using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using BriroDor.Types;
#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependency class for Microwave Path Control Auto
    /// Path of the parameter is adjusted only if it is selected.
    /// The value depends on the mode option selected.
    /// The parameter Microwave Path Control is set to Preselector bypassed mode if SPURious is chosen.
    /// and for rest of the other cases preselected microwave path is selected.    
    /// </summary>
    public class MicrowavePathAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for MicrowavePathAutoDepInfo class
        /// </summary>
        /// <param name="info">information of the data</param>
        /// <param name="measurement">Gives the mode option which in turn affects the result of the parameter</param>
        public MicrowavePathAutoDepInfo(IDataDictionary info, MeasurementBase measurement)
            : base(
            (IParameter)info.SafeGet<IBooleanParameter>("Microwave Path Control Auto"),
            info,
            m_superiors)
        {
            // The auto flag is the parameter this rule owns, so the cast takes it from the base
            // object.
            m_mwPathAuto = (IBooleanParameter)_externalObj;
            m_microwavePathControl = info.SafeGet<IEnumParameter>("Microwave Path Control");
            m_measurement = measurement;
        }

        /// <summary>
        /// It will check whether the dependent parameter is selected or not and 
        ///It will check the Mode option selected and based on that enables Microwave path.
        /// </summary>
        public override void FirstChange()
        {
            // A direct change to auto reapplies the path choice at once, so turning auto on takes
            // effect straight away.
            base.FirstChange();
            AutoSelectMicrowavePath();
        }

        /// <summary>
        /// Automatically turns off the auto state when the Microwave Path Control changes.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // A change that came through the resolver, from the path control superior, turns auto
            // off before the path is chosen again.
            if (_dependencyResolver.Instigator != null) //Change came from  either Peripheral change
            {
                //or change in Band(Pre-select microwave path band changes) or hardware change
                m_mwPathAuto.Value = false;
            }
            // It runs after auto may have been cleared, so a change that just turned auto off does
            // not select a path here.
            AutoSelectMicrowavePath();
        }

        /// <summary>
        /// It will check whether the dependent parameter is selected or not and 
        /// It will check the Mode option selected and based on that enables Microwave path.
        /// </summary>
        private void AutoSelectMicrowavePath()
        {
            // The automatic choice applies only when auto is on and the parent application is
            // WLAN.
            if (m_mwPathAuto.Value && m_measurement.ParentApplication.ApplicationInfo.ScpiName.Equals("WLAN"))
            {
                
                string measName = m_measurement.ScpiName;
                // The SPURious measurement always bypasses the preselector.
                if (measName.Equals("SPURious"))
                {                    
                        m_microwavePathControl.Value = MicrowavePathEnum.PreselectorBypassed;
                }
                else
                {
                    // Other measurements take the preselected path when that member is enabled,
                    // and otherwise fall back to bypassed.
                    m_microwavePathControl.Value = (m_microwavePathControl.GetEnumMemberInfo(MicrowavePathEnum.PreselectorSelected).Enabled) ?
                        MicrowavePathEnum.PreselectorSelected
                        : MicrowavePathEnum.PreselectorBypassed;
                }
                
            }
        }

        /// <summary>
        /// Superiors of these dependencies
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(MicrowavePathControlDepInfo) };

        /// <summary>
        /// Paramter Microwave path auto.
        /// </summary>
        private IBooleanParameter m_mwPathAuto;

        /// <summary>
        /// Parameter Microwave Path Control
        /// </summary>
        private IEnumParameter m_microwavePathControl;

        /// <summary>
        /// Test measurement, gives the information on the Mode option selected
        /// </summary>
        private MeasurementBase m_measurement;
    }
}
