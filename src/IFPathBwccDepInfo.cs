namespace BriroDor.Measurements
{
    using System;
    using global::Common.DR;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using BriroDor.Application;

    /// <summary>
    /// Defines a dependency relationship for <see cref="IFPathBwccDepInfo"/>
    /// on the <see cref="IDataDictionary"/>.
    /// </summary>
    public class IFPathBwccDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Constructs a new <see cref="IFPathBwccDepInfo"/> object from specified
        /// <paramref name="data"/> dictionary.
        /// </summary>
        /// <param name="data">The data dictionary containing data objects.</param>
        public IFPathBwccDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("IFPathBwcc"), data, m_superiors)
        {
            // Cached once here; FirstChange and Adjust assume IFPathBwcc and IFPathMode both exist
            // in the dictionary.
            this.m_IFPathBwcc = data.SafeGet<IEnumParameter>("IFPathBwcc");
            this.m_IFPathMode = data.SafeGet<IEnumParameter>("IFPathMode");
            this.m_IFPathModeAuto = data.SafeGet<IBooleanParameter>("IFPathModeAuto");
            this.m_activeIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            // Hooked up only after the fields are set, so a touch event can't reach a half-built
            // object.
            this.ConnectDataTouchedEvent();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// First change the value of the externalobject
        /// </summary>
        public override void FirstChange()
        {
            // Call the base.
            base.FirstChange();
            // Set while this object's own Adjust writes IFPathBwcc. Skipping here stops that write
            // from echoing back as a new path mode choice.
            if (IFPathBwccDepInfo.m_AdjustInstigator)
            {
                return;
            }

            // Now, A.07.07 RelatedState is broken now because
            // the master does not know that this particular step has already
            // been preset. So OpticalDIF gets preset again, which results
            // to this RelatedState recognizing IFPathMode in its RelatedState.ChangeMeMenu()
            // even if it really did not change (because there is no other DepInfo dependent on IFPathBwcc).
            // The following if statement is needed for it to qualified for RelatedState.ChangeMeMenu().
            if (_dependencyResolver.Instigator != null)
            {
                // If it is a max path
                if ((IFPathBwcc)m_IFPathBwcc.Value == IFPathBwcc.Max)
                {
                    // The candidates are checked from narrowest to widest, and each one that is
                    // available replaces the last. With both 25 and 40 MHz paths fitted, the
                    // result is 40 MHz, unless a wideband path also exists.
                    ActiveIFDatabase activeIFDB = _data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
                    IFPathMode ifPathMode = IFPathMode.MBDIF10MHz;

                    if (IFPathStateHelpers.IsMBDIF25MHzBwAvailable(activeIFDB.PDB))
                    {
                        ifPathMode = IFPathMode.MBDIF25MHz;
                    }

                    if (IFPathStateHelpers.IsMBDIF40MHzBwAvailable(activeIFDB.PDB))
                    {
                        ifPathMode = IFPathMode.MBDIF40MHz;
                    }

                    // The wideband width comes from the helper, not from this table, so the exact
                    // wideband mode follows the installed variant.
                    if ((bool)activeIFDB.PDB["WBDIFAvailable"])
                    {
                        ifPathMode = IFPathStateHelpers.GetWBDIF_IFPathMode(_data);

                        if (ifPathMode == IFPathMode.WBDIF140or160MHz
                            && IFPathStateHelpers.IsWBPathExtended(_data))
                        {
                            // Extended can no longer be chosen through "IFPathMode" RC
                            // but this is in place just in case someone calls this directly.
                            ifPathMode = IFPathMode.WBDIF160MHzExtended;
                        }
                    }

                    // When present, the auxiliary wideband path wins over all the others.
                    if ((bool)activeIFDB.PDB["AuxWBDIFAvailable"])
                    {
                        ifPathMode = IFPathMode.AuxWBDIF1GHz;
                    }

                    // If 10 MHz is all that's available, Max means nothing, so the setting drops
                    // back to Custom and the path mode is left alone.
                    if (ifPathMode == IFPathMode.MBDIF10MHz)
                    {
                        m_IFPathBwcc.Value = IFPathBwcc.Custom;
                        return;
                    }
                    else
                    {
                        m_IFPathMode.Value = ifPathMode;
                    }
                }
                else
                {
                    // Any value other than Max puts the path back to the narrowest mode.
                    m_IFPathMode.Value = IFPathMode.MBDIF10MHz;
                }
            }
        }

        /// <summary>
        /// Performs all adjustments necessary to ensure dependencies conditions are met.
        /// </summary>		
        public override void Adjust()
        {
            // Call the base.
            base.Adjust();

            // With the external DIF input, the bandwidth setting can't be chosen, so it stays
            // visible but greyed out.
            if (IoUtils.InputPortValue == SignalInput.ExternalDif)
            {
                m_IFPathBwcc.Enabled = false;
            }
            else
            {
                m_IFPathBwcc.Enabled = true;
            }

            // The static flag is shared by every instance. The finally block clears it even if a
            // write throws, so later FirstChange calls aren't silently skipped.
            try
            {
                // Flag value is set to true.
                IFPathBwccDepInfo.m_AdjustInstigator = true;

                // If there is an object instigated the Adjust, that object must be "IFPathMode"
                if (_dependencyResolver.Instigator != null)
                {
                    IFPathMode mode = (IFPathMode)m_IFPathMode.Value;

                    // Max is reported only when the current mode is the widest one available. A 10
                    // MHz path is still shown as Custom, to match FirstChange.
                    if (IFPathStateHelpers.IsMaxPath(_data, mode))
                    {
                        if (mode == IFPathMode.MBDIF10MHz)
                        {
                            m_IFPathBwcc.Value = IFPathBwcc.Custom;
                        }
                        else
                        {
                            m_IFPathBwcc.Value = IFPathBwcc.Max;
                        }
                    }
                    else
                    {
                        m_IFPathBwcc.Value = IFPathBwcc.Custom;
                    }
                }
            }
            finally
            {
                // Flag value is set to false.
                IFPathBwccDepInfo.m_AdjustInstigator = false;
            }
        }
        #endregion

        #region Private Fields
        private static Type[] m_superiors = new Type[] { typeof(IFPathModeDepInfo), typeof(SignalInputPortDepInfo) };
        private IEnumParameter m_IFPathBwcc;
        private IEnumParameter m_IFPathMode;
        private IBooleanParameter m_IFPathModeAuto;
        private ActiveIFDatabase m_activeIFDB;
        /// <summary>
        /// Static, so it also suppresses FirstChange on any other instance while an Adjust is
        /// running.
        /// </summary>
        private static bool m_AdjustInstigator = false;
        #endregion
    }
}
