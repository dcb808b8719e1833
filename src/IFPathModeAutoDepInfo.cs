namespace BriroDor.Measurements
{
    using global::Common.DR;
    using System;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;

    /// <summary>
    /// Defines a dependency relationship for <see cref="IFPathModeAutoDepInfo"/>.
    /// </summary>
    public class IFPathModeAutoDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructs a new <see cref="IFPathModeAutoDepInfo"/> object from specified
        /// <paramref name="data"/> dictionary.
        /// </summary>
        /// <param name="data">The data dictionary containing data objects.</param>
        public IFPathModeAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("IFPathModeAuto"), data, m_superiors)
        {
            // set up the member defore ConnectDataTouchedEvent()
            _ifPathModeAuto = data.SafeGet<IBooleanParameter>("IFPathModeAuto");
            // Read only for its value, to lock auto off while the path is Ext.
            _ifPathMode = _data.SafeGet<IEnumParameter>("IFPathMode");

            this.ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Performs all adjustments necessary to ensure dependencies conditions are met.
        /// </summary>		
        public override void Adjust()
        {
            // Call the base.
            base.Adjust();

            // With the external DIF input the path mode is fixed, so automatic selection is
            // disabled but keeps its current value.
            if (IoUtils.InputPortValue == SignalInput.ExternalDif)
            {
                _ifPathModeAuto.Enabled = false;
            }
            else
            {
                // If the IFPathMode is EXT, we can't let IFPathModeAuto is set to automatic.
                if (((IFPathMode)_ifPathMode.Value) == IFPathMode.Ext)
                {
                    _ifPathModeAuto.Value = false;
                    // Auto is cleared before it is disabled. If it stayed on, IFPathModeDepInfo
                    // would move the path away from Ext.
                    _ifPathModeAuto.Enabled = false;
                }
                else
                {
                    _ifPathModeAuto.Enabled = true;
                }
            }
        }

        private IBooleanParameter _ifPathModeAuto;
        private IEnumParameter _ifPathMode;

        /// <summary>An array of superior Terminals</summary>
        private static Type[] m_superiors = new Type[] { typeof(IFPathModeDepInfo), typeof(SignalInputPortDepInfo) };
    }
}
