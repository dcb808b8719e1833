using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.Types;

namespace BriroDor.Measurements.Waveform
{
/// <summary>
/// This data object dependency object represents the dependency that the
/// WAV_LoMode data object has on other data objects.
/// </summary>
    public class LoModeDepInfo : DataObjDepInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LoModeDepInfo class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public LoModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("WAV_LoMode"), data)
        {
        }
        #endregion
    }

    /// <summary>
    /// LoMixingMode is only editable while the input port is MMIMNTR; on every other port it is
    /// disabled.
    /// </summary>
    public class LoMixingMode : DataObjDepInfo
    {
        #region Private Members
        private Keysight.SA.Data.IEnumParameter _mixingMode;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LoMixingMode class.
        /// </summary>
        /// <param name="data">The data dictionary for the waveform view.</param>
        public LoMixingMode(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("LoMixingMode"), data, _superiors)
        {
            // This is the same object that was passed to the base constructor.
            _mixingMode = _externalObj as Keysight.SA.Data.IEnumParameter;
        }
        #endregion

        #region Public Methods
        public override void Adjust()
        {
            base.Adjust();
            // The decision reads the global IoUtils port value instead of the
            // SystemInputPortDepInfo object.
            if (IoUtils.InputPortValue != SignalInput.MMIMNTR)
            {
                _mixingMode.Enabled = false;
            }
            else
            {
                _mixingMode.Enabled = true;
            }
        }
        #endregion

        #region Private Members
        private static Type[] _superiors = new Type[]{
            typeof(SystemInputPortDepInfo)
        };
        #endregion
    }
}
