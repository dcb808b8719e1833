/*
 * Keeps the microwave path enum parameter consistent with the preselector bypass setting, the
 * installed hardware and the table of implemented paths. Adjust acts on whichever superior
 * triggered the change. A bypass change picks a path, a low noise path lock change reassigns the
 * current value, and a state recall only validates. CheckForError puts a disallowed choice back to
 * the previous value. A preset of this dictionary or of its parent reapplies the persistent
 * enabled states.
 */
using System;

using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.InstConfInterfaces;
using BriroDor.Types;


namespace BriroDor.Measurements
{
    /// <summary>
    /// DepInfo for microwavePathControl.
    /// References set preselBypassBwc to decide microwavePathControl value. 
    /// </summary>
    public class MicrowavePathControlDepInfo : DataObjDepInfo
    {

        private IEnumParameter m_microwavePathControl;
        private IBooleanParameter m_microwavePreselectorBypassBWC;
        /// <summary>
        /// Maps each path enum value to a boxed bool that tells whether the path is implemented.
        /// CheckForError unboxes the entry for the selected path, so the table must hold a bool for
        /// every path it checks.
        /// </summary>
        private System.Collections.Hashtable m_implementedList; 
        /// <summary>
        /// These fixed superiors are merged with the ones the caller passes, so a change of the low
        /// noise path lock always makes the resolver call Adjust here.
        /// </summary>
        private static Type[] m_superiors = { typeof(LowNoisePathLockDepInfo) };
        private MeasurementBase m_measurement;
        // constructor
        public MicrowavePathControlDepInfo(IDataDictionary info, MeasurementBase measurement, Type[] superiors)
            : base(info.SafeGet<IEnumParameter>("Microwave Path Control"), info, DependencyInfo.GenerateMergedSuperiors(m_superiors, superiors))
        {
            m_microwavePathControl = (IEnumParameter)_externalObj;
            m_microwavePreselectorBypassBWC = info.SafeGet<IBooleanParameter>("Microwave Preselector Bypass BWC");
            m_implementedList = info.SafeGet<System.Collections.Hashtable>("Microwave Path Implemented");
            m_measurement = measurement;

            // Both this dictionary and its parent raise Presetted. Listening to both means a
            // preset at either level restores the persistent enabled states.
            info.Presetted += new EventHandler(OnDataPresetted);
            info.Parent.Presetted += new EventHandler(OnDataPresetted);

            ConnectDataTouchedEvent();

        }
        public override void FirstChange()
        {
            // The current value is only validated here, without the path selection that Adjust
            // makes for a bypass change.
            CheckForError();

        }
        public override void Adjust()
        { 
            //on change of superior BWC parameter
            if (_dependencyResolver.Instigator is MicrowavePreselectorBypassBWCDepInfo && m_microwavePathControl.Enabled)
            {
                // With bypass on, the standard path is forced. With bypass off, Path2 is used if
                // its enum member is enabled, otherwise the standard path; for example, bypass
                // false with Path2 disabled gives StdPath.
                if (m_microwavePreselectorBypassBWC.Value) 
                    m_microwavePathControl.Value = MicrowavePathEnum.StdPath;
                else
                    m_microwavePathControl.Value = m_microwavePathControl.GetEnumMemberInfo(MicrowavePathEnum.Path2).Enabled ?
                         MicrowavePathEnum.Path2 : MicrowavePathEnum.StdPath;

                // The value chosen above is not final: validation can still put it back to the
                // previous value if the configuration or the implemented table disallows it.
                CheckForError(); //validate new value

            }
            //on change of enabled state of path 0 or path2.          
            else if (_dependencyResolver.Instigator is LowNoisePathLockDepInfo && m_microwavePathControl.Enabled)
            {
                m_microwavePathControl.Value = m_microwavePathControl.Value; //assign to self, try to force adjust, since controller expects to be triggered off its own value inst. when enableds change

            }
            //on recall
            else if (m_measurement.ParentApplication.IsStateRecalling)
            {
                CheckForError();
            }

            // Runs after any branch above, including when none matched, but only for the active
            // measurement.
            if (m_measurement.IsActive)
            {
                UpdateValidSettings();
            }
        }

        private void OnDataPresetted(object sender, EventArgs e)
        {
            MicrowavePathStateUtility.SetPersistentEnabledStates(_data, m_microwavePathControl);
        }

        /// <summary>
        /// Keep parameter value within fixed list of valid implemented settings.  This is to keep LOW-N settings valid and mapping
        /// correctly to File | Save State parameter modes (i.e. microwavePathControl choices).
        /// </summary>
        private void UpdateValidSettings()
        {
            MicrowavePathStateUtility.UpdateValidSettings(_data, m_implementedList);

        }
 
        /// <summary>
        /// Validate parameter value against options installed and licensing and PUA/Bypass BWC.
        /// </summary>
        private void CheckForError()
        {
            // During a state recall the check runs even for a disabled parameter. The inverted
            // flag is what gets passed to the error post.
            bool popUpMsg = m_measurement.ParentApplication.IsStateRecalling;
            //only check in normal operation, don't check in DDS.
            if ( m_microwavePathControl.Enabled || popUpMsg ) 
            {
                // True only when a disabled parameter is being recalled. The parameter is then
                // enabled just long enough to assign PreviousValue, and disabled again after.
                bool modifyEnabledForCheck = popUpMsg && !m_microwavePathControl.Enabled;

                if ((m_microwavePathControl.Value).Equals(MicrowavePathEnum.StdPath))
                {
                    // Two separate checks lead to the same revert. If the instrument configuration
                    // lacks the path, a missing-option error is also posted; if the implemented
                    // table marks it unavailable, the value goes back silently.
                    if (!MicrowavePathStateUtility.GetStdPathEnabled(_data))
                    {   //disabled by instrument config
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = true;
                        m_microwavePathControl.Value = m_microwavePathControl.PreviousValue;
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = false;

                        MicrowavePathStateUtility.PostErrorMsg_HwMissingOptionNotInstalled(!popUpMsg);
                        return;
                    }
                    else if (!(bool)m_implementedList[MicrowavePathEnum.StdPath])//disabled by BWC
                    {

                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = true;
                        m_microwavePathControl.Value = m_microwavePathControl.PreviousValue;
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = false;
                        return;
                    }
                }
                else if (m_microwavePathControl.Value.Equals(MicrowavePathEnum.LowNoisePath))
                {
                    if (!MicrowavePathStateUtility.GetLnpPathEnabled(_data))
                    {
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = true;
                        m_microwavePathControl.Value = m_microwavePathControl.PreviousValue;
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = false;

                        MicrowavePathStateUtility.PostErrorMsg_HwMissingOptionNotInstalled(!popUpMsg);
                        return;
                    }
                    else if (!(bool)m_implementedList[MicrowavePathEnum.LowNoisePath])
                    {
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = true;
                        m_microwavePathControl.Value = m_microwavePathControl.PreviousValue;
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = false;
                        return;
                    }
                }
                else if (m_microwavePathControl.Value.Equals(MicrowavePathEnum.Path2))
                {
                    // The same two checks as above, for Path2. The implemented-table branch is the
                    // last step of the method, so it needs no return.
                    if (!MicrowavePathStateUtility.GetMpbPathEnabled(_data))
                    {
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = true;
                        m_microwavePathControl.Value = m_microwavePathControl.PreviousValue;
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = false;

                        MicrowavePathStateUtility.PostErrorMsg_HwMissingOptionNotInstalled(!popUpMsg);
                        return;
                    }
                    else if (!(bool)m_implementedList[MicrowavePathEnum.Path2])
                    {
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = true;
                        m_microwavePathControl.Value = m_microwavePathControl.PreviousValue;
                        if (modifyEnabledForCheck)
                            m_microwavePathControl.Enabled = false;

                    }

                }
            }
        }


       


    }

}
