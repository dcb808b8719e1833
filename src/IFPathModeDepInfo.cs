#region Namespace Imports

using Common.DR;
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines a dependency relationship for <see cref="IFPathModeDepInfo"/> on the <see cref="IDataDictionary"/>.
    /// </summary>
    public class IFPathModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The enum parameter holding IF path mode
        /// </summary>
        private IEnumParameter _ifPathMode;

        private IBooleanParameter m_IFPathModeAuto;

        private IEnumParameter m_IFPathBwcc;
        private IBooleanParameter _externalDifSelected;
        private IBooleanParameter _externalDifAvailable;

        #region Constructor
        /// <summary>
        /// Constructs a new <see cref="IFPathModeDepInfo"/> object from specified
        /// <paramref name="data"/> dictionary.
        /// </summary>
        /// <param name="data">The data dictionary containing data objects.</param>
        /// <param name="ifBw">
        /// Measurement spectific, IF bandwidth parameter
        /// </param>
        /// <param name="superiors">
        /// Measurement spectific, IF bandwidth depinfo's superior
        /// list
        /// </param>
        public IFPathModeDepInfo(IDataDictionary data, IFrequencyParameter ifBw, Type[] superiors, IApplication app, string measName)
            : base(data.SafeGet<IEnumParameter>("IFPathMode"), data, superiors)
        {
            // As we are using alias, we need to acquire parameter
            // instance through _externalObj.
            _ifPathMode = _externalObj as IEnumParameter;
            // Taken before any Ext handling rewrites DefaultValue, so the original default can be
            // put back when the external converter is no longer routed.
            _orgDefaultValue = (IFPathMode)_ifPathMode.DefaultValue;
            m_IFPathModeAuto = data.SafeGet<IBooleanParameter>("IFPathModeAuto");
            m_IFPathBwcc = data.SafeGet<IEnumParameter>("IFPathBwcc");

            // Keep a reference to IF BW.
            m_IFBw = ifBw;

            ActiveIFDatabase activeIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            // If there are several WBDIF entries, the last one wins. If there are none, the
            // maximum stays at 0.
            foreach (Hashtable ht in activeIFDB.DifCapabilities)
            {
                string Name = ht["Name"] as string;

                if (Name == "WBDIF")
                {
                    m_WBDIF_MaxIFBw = (Double)ht["MaxIFBw"];
                }
            }

            // Instigator names that are allowed to force the path to Ext; Adjust compares them
            // with the instigator's Name.
            _extDifInstigators = ExternalDifStateHelpers.GetExtDifInstigators();

            m_App = app;

            m_MeasName = measName;
            m_AdjustInstigator = false;

            // --- EXTERNAL/DIFFERENTIAL SUPPORT --- copied from ifpathmode alias.cs

            _externalDifSelected = data.SafeGet<IBooleanParameter>("ExternalDifSelected");

			// The handler only writes to the console; the checkbox itself is driven from
			// OnIfPathMode_ValueChanged.
			_externalDifSelected.ValueChanged += new EventHandler(_externalDifSelected_ValueChanged);

			_externalDifAvailable = data.SafeGet<IBooleanParameter>("ExternalDifAvailable");

			_ifPathMode.ValueChanged += new EventHandler(OnIfPathMode_ValueChanged);

			// Watches the Ext member alone, so that enabling or disabling that one choice is
			// logged.
			_ifPathMode.GetEnumMemberInfo(IFPathMode.Ext).EnabledChanged += new EventHandler(IFPathModeDepInfo_EnabledChanged);
 
            this.ConnectDataTouchedEvent();
        }

		/// <summary>
		/// Changes UI Checkbox when ifpathmode parameter is changed
		/// </summary>
		/// <param name="sender">the object parameter of the callback</param>
		/// <param name="e">the caller</param>
		private void OnIfPathMode_ValueChanged(object sender, EventArgs e)
		{
			IFPathMode ifPathMode = _data.SafeGetValue<IFPathMode>("IFPathMode");

			// Keeps the checkbox in line with the mode: it is true only while the mode is Ext.
			this._externalDifSelected.Value = ifPathMode == IFPathMode.Ext;
		}

		private void _externalDifSelected_ValueChanged(object sender, EventArgs e)
		{
			Console.WriteLine(_externalDifSelected.Value);		
		}

		private void IFPathModeDepInfo_EnabledChanged(object sender, EventArgs e)
		{
			Console.WriteLine(_ifPathMode.GetEnumMemberInfo(IFPathMode.Ext).Enabled);
		}
        #endregion

        #region Public Methods
        /// <summary>
        /// First change the value of the external object
        /// </summary>
        public override void FirstChange()
        {
            try
            {
                m_FirstChangeInstigator = true;
                bool oldValue;
                oldValue = m_AdjustInstigator;

                // The value is read and written back unchanged, so the flag ends up as it was
                // before.
                m_AdjustInstigator = oldValue; // Work around AdjustInstigator bug

                // Call the base. Yes, this is important. Get to know the superior first...
                base.FirstChange();

                // Availability here comes from the platform database, not the active IF database
                // that Adjust uses.
                Hashtable activePDB = _data.SafeGet<Hashtable>("PlatformDatabase");
                IFPathMode pathMode = (IFPathMode)_ifPathMode.Value;
                bool isWbDifAvailable = (bool)activePDB["WBDIFAvailable"];
                bool isAuxwbDifAvailable = (bool)activePDB["AuxWBDIFAvailable"];

                // A chosen mode is refused when its hardware is missing, or when a wideband mode
                // needs a width the installed wideband variant lacks. Ext is refused unless the
                // external converter is available and ready.
                if ((pathMode == IFPathMode.MBDIF40MHz
                     && !IFPathStateHelpers.IsMBDIF40MHzBwAvailable(activePDB))
                    || (pathMode == IFPathMode.WBDIF140or160MHz
                        && (!isWbDifAvailable
                            || !IFPathStateHelpers.IsWBDIF140or160MHz(_data)))
                    || (pathMode == IFPathMode.WBDIF160MHzExtended
                        && (!isWbDifAvailable || !IFPathStateHelpers.IsWBDIF160MHz(_data)))
                    || (pathMode == IFPathMode.WBDIF255MHz
                        && (!isWbDifAvailable || !IFPathStateHelpers.IsWBDIF255MHz(_data)))
                    || (pathMode == IFPathMode.WBDIF510MHz
                        && (!isWbDifAvailable || !IFPathStateHelpers.IsWBDIF510MHz(_data)))
                    || (pathMode == IFPathMode.WBDIF2100MHz
                        && (!isWbDifAvailable || !IFPathStateHelpers.IsWBDIF2100MHz(_data)))
                    || (pathMode == IFPathMode.AuxWBDIF1GHz
                        && (!isAuxwbDifAvailable || !IFPathStateHelpers.IsAuxWbDIF1GHz(_data)))
                    || (pathMode == IFPathMode.MBDIF25MHz
                        && !IFPathStateHelpers.IsMBDIF25MHzBwAvailable(activePDB) || pathMode == IFPathMode.Ext && !IFPathStateHelpers.IsExtDifAvailableAndReady(_data)))
                {

                    // Set back to previous value
                    _ifPathMode.Value = _ifPathMode.PreviousValue;

                    // Issue error message saying the selected IFPathMode is currently unavailable
                    // because the hardware option is not installed
                    IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();
                    // The rejected change must not go on to turn auto off.
                    return;
                }

                // A change made by Adjust's own automatic pick leaves auto on. Any other
                // instigated change means the mode was set by hand, so auto is switched off.
                if (_dependencyResolver.Instigator != null)
                {
                    if (!m_AdjustInstigator)
                    {
                        // RM00143832: When the instigator is not IFPathModeAuto, set IFPathModeAuto to OFF.
                        m_IFPathModeAuto.Value = false;
                    }
                }
            }
            finally
            {
                // Static: cleared in finally, so Adjust in any instance stops seeing a FirstChange
                // in progress.
                m_FirstChangeInstigator = false;
            }
        }

        /// <summary>
        /// Performs all adjustments necessary to ensure dependencies conditions are met.
        /// </summary>		
        public override void Adjust()
        {
            // Call the base.
            base.Adjust();

            // On the external DIF input, the mode is disabled and nothing else is adjusted.
            if (IoUtils.InputPortValue == SignalInput.ExternalDif)
            {
                if (_ifPathMode.Enabled)
                {
                    _ifPathMode.Enabled = false;
                }
                return;
            }
            else
            {
                if (!_ifPathMode.Enabled)
                {
                    _ifPathMode.Enabled = true;
                }
            }

            // With no instigator, only the availability of Ext is refreshed; the mode value itself
            // is left as it is.
            if (_dependencyResolver.Instigator == null)
            {
               
                // If we are not called from an instigator, data has change via a remote command or GUI
                // other than IFBW's auto feature.
                // during recall, the occurence is first caused from ifpathmodeauto object,
                // otherwise if the very first phase may be caused from symbollength for better speed

                // external difpath control mode		        
                AuxIFOutMode auxIFOut = _data.SafeGetValue<AuxIFOutMode>("Combined IF Out");

                // EXTERNAL DIF CONTROL [SINCE A.09.00]
                // The following conditions must be met to expose IFPathMode:Ext.
                // 1. Has an 'External DIF IF Output' connectable via 80001X PCB [CRAZY HORSE]
                // 2. At least one connection exists between SA and Ext Dif via 80001X PCB [CRAZY HORSE]

                if (_externalDifAvailable.Value && auxIFOut != AuxIFOutMode.Off)
                {
                    _ifPathMode.GetEnumMemberInfo(IFPathMode.Ext).Enabled = true;
                }
                else
                {
                    _ifPathMode.GetEnumMemberInfo(IFPathMode.Ext).Enabled = false;
                }
                return;
            }

            // At this point _dependencyResolver.Instigator should not be null. 
            string instigatorID = _dependencyResolver.Instigator.Name;

            // Adjust is skipped while auto is toggled during a FirstChange, so a path picked by
            // hand isn't immediately overwritten.
            if (instigatorID == typeof(IFPathModeAutoDepInfo).Name && m_FirstChangeInstigator)
            {
                return;
            }

            try
            {
                m_AdjustInstigator = true;

                // External DIF IF Output is available and it is configured for
                // external DIF usage.
                if (_externalDifAvailable.Value
                    && _extDifInstigators.Contains(instigatorID))
                {
                    AuxIFOutMode auxIFOut = _data.SafeGetValue<AuxIFOutMode>("Combined IF Out");

                    if (auxIFOut != AuxIFOutMode.Off)
                    {
                        _ifPathMode.GetEnumMemberInfo(IFPathMode.Ext).Enabled = true;
                        // DefaultValue is set to Ext as well as Value, so later auto passes see
                        // the Ext default and keep it (see below).
                        _ifPathMode.Value = _ifPathMode.DefaultValue = IFPathMode.Ext;
                        return;
                    }
                    else
                    {
                        // Once the IF output is off, the original default comes back and the
                        // normal bandwidth-based pick goes ahead.
                        _ifPathMode.Value = _ifPathMode.DefaultValue = _orgDefaultValue;
                    }
                }

                // If we are in IFBW Auto
                if (m_IFPathModeAuto.Value)
                {
                    // os sometimes triggers an adjust after we are done with the new measurement.
                    // since we don't want to change the parameters of the new measurement,
                    // we simply bail. Current symbol rate code will pick up adjuster accordingly
                    if (m_App.CurrentMeasurement.Name != m_MeasName)
                    {
                        return;
                    }

                    // Non-PXA/MXA, which supports External DIF, wouldn't have DefaultValue=Ext and thus never adjust to Ext
                    // If DefaultValue Ext is retained then it means this instance is [PXA/MXA] supporting External DIF
                    if ((IFPathMode)_ifPathMode.Value == IFPathMode.Ext)
                    {
                        // Ext under auto falls back to the current default, which is Ext only
                        // while the external converter is routed.
                        _ifPathMode.Value = _ifPathMode.DefaultValue;
                    }
                    else
                    {
                        ActiveIFDatabase activeIFDB = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

                        if (!_ifPathMode.Enabled)
                        {
                            _ifPathMode.Enabled = true;
                        }

                        // Picks the narrowest path whose MaxIFBw covers the IF bandwidth. Paths
                        // whose table is missing are skipped. A bandwidth beyond every path leaves
                        // the mode unchanged and only raises a debug assert.
                        if (activeIFDB.DIF10MHz != null && m_IFBw.Value <= (Double)activeIFDB.DIF10MHz["MaxIFBw"])
                        {
                            _ifPathMode.Value = IFPathMode.MBDIF10MHz;
                        }
                        else if (activeIFDB.DIF25MHz != null && m_IFBw.Value <= (Double)activeIFDB.DIF25MHz["MaxIFBw"])
                        {
                            _ifPathMode.Value = IFPathMode.MBDIF25MHz;
                        }
                        else if (activeIFDB.DIF40MHz != null && m_IFBw.Value <= (Double)activeIFDB.DIF40MHz["MaxIFBw"])
                        {
                            _ifPathMode.Value = IFPathMode.MBDIF40MHz;
                        }
                        else if (activeIFDB.WBPath != null && m_IFBw.Value <= (Double)activeIFDB.WBPath["MaxIFBw"])
                        {
                            _ifPathMode.Value = IFPathStateHelpers.GetWBDIF_IFPathMode(_data, m_IFBw);
                        }
                        else if (activeIFDB.WB_Extended != null && m_IFBw.Value <= (Double)activeIFDB.WB_Extended["MaxIFBw"])
                        {
                            _ifPathMode.Value = IFPathStateHelpers.GetWBDIF_IFPathMode(_data, m_IFBw);
                        }
                        else if (activeIFDB.AuxWB != null && m_IFBw.Value <= (Double)activeIFDB.AuxWB["MaxIFBw"])
                        {
                            _ifPathMode.Value = IFPathMode.AuxWBDIF1GHz;
                        }
                        else
                        {
                            AssertUtil.DebugAssert("No corresponding IFPathMode", false, "m_IFBw.Value: " + m_IFBw.Value);
                        }
                    }

                    // The first adjust started by auto marks this node as not visited, so the
                    // resolver calls it again. The second call marks it visited and resets the
                    // toggle.
                    if (instigatorID == typeof(IFPathModeAutoDepInfo).Name)
                    {
                        if (!m_VisitedChanged)
                        {
                            m_VisitedChanged = true;
                            base.Visited = false;
                            return;
                        }
                        else
                        {
                            m_VisitedChanged = false;
                        }
                        base.Visited = true;
                    }
                }
                else
                {
                    if (!m_FirstChangeInstigator)
                    {
                        // Reset the path mode, if it is not yet there
                        IFPathMode localIFPathMode = (IFPathMode)_ifPathMode.Value;
                        // Writing back the current value pushes a change through, so dependents
                        // line up with the manual mode.
                        _ifPathMode.Value = localIFPathMode;
                    }
                }
            }
            finally
            {
                // set back the instigator flag
                m_AdjustInstigator = false;
            }
        }
        #endregion

        #region Private Fields
        private static bool m_FirstChangeInstigator;
        private static bool m_AdjustInstigator;
        private static bool m_VisitedChanged;
        private IFrequencyParameter m_IFBw;
        private IApplication m_App;
        private string m_MeasName;
        private double m_WBDIF_MaxIFBw;

        /// <summary>
        /// Names of the instigators that may set ifpathmode to Ext
        /// </summary>
        private List<string> _extDifInstigators;
        private IFPathMode _orgDefaultValue;
        #endregion
    }
}
