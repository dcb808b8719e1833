/*
 * Derives the combined preamp mode from the SCPI on/off flag. When the flag is on, the mode is
 * taken from the current band; when it is off, the mode becomes Off. The empty superior array
 * means nothing else is declared as a source for this dependency, and only FirstChange is
 * overridden.
 */
using System;
using Common;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info  resetting the Internal Pre Amp ON/OFF based on the information stored in the Preamp Mode
    /// </summary>
    public class ScpiPreampOnDepInfo : DataObjDepInfo
    {
        #region Private members
        private PreampModeEnumParam _preampMode;
        private PreampBandEnumParam _scpiPreampBand;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ScpiPreampOnDepInfo(IDataDictionary info)
            : base(info["Internal Preamp"], info, new Type[] { })
        {
            _preampMode = (PreampModeEnumParam)_data["Internal Preamp Mode"];
            _scpiPreampBand = (PreampBandEnumParam)_data["Internal Preamp Band"];
        }

        /// <summary>
        /// FirstChange operation
        /// </summary>
        public override void FirstChange()
        {
            // Cast directly to bool, so the external object's value must be boolean. If the flag
            // is on but the band is neither Low nor High, the mode is left unchanged.
            if ((bool)_externalObj.Value)
            {
                if (_scpiPreampBand.Value == PreampBand.Low)
                {
                    _preampMode.Value = PreampMode.Low;
                }
                else if (_scpiPreampBand.Value == PreampBand.High)
                {
                    _preampMode.Value = PreampMode.High;
                }
            }
            else
            {
                _preampMode.Value = PreampMode.Off;
            }
        }

    }
}
