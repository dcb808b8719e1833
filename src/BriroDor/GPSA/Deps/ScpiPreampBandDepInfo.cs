/*
 * Checks the SCPI preamp band and carries it into the combined preamp mode. If High is requested
 * but the platform database shows the preamp's top frequency does not exceed the low band's top,
 * FirstChange demotes the band to Low and posts a hardware-missing error. The mode then follows
 * the band unless it is Off. Adjust runs the base step and then the same logic, so the check also
 * runs after a recall, which is this class's superior.
 */
using System;
using System.Collections;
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
    /// Dependency info  resetting the Internal Pre Amp band based on the information stored in the Preamp Mode
    /// </summary>
    public class ScpiPreampBandDepInfo : DataObjDepInfo
    {
        #region Private members
        private PreampModeEnumParam _preampMode;
        private PreampBandEnumParam _scpiPreampBand;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public ScpiPreampBandDepInfo(IDataDictionary info)
            : base(info["Internal Preamp Band"], info, _superiors)
        {
            _preampMode = (PreampModeEnumParam)_data["Internal Preamp Mode"];
            _scpiPreampBand = (PreampBandEnumParam)_externalObj;
        }

         /// <summary>
        /// FirstChange operation
        /// </summary>
        public override void FirstChange()
        {
          
            if (_scpiPreampBand.Value == PreampBand.High)
            {
                Hashtable database = _data.SafeGet<Hashtable>("PlatformDatabase");
                double  preampMaxFreq    = (Double)database["PreampMaxFreq"];
                double  preampLowMaxFreq = (Double)database["PreampLowBandMaxFreq"];
    
                // A maximum of zero skips the check. For example, a maximum of 3 GHz with a
                // low-band maximum of 3 GHz counts as missing high-band hardware, so the band is
                // demoted to Low.
                if ((preampMaxFreq != 0) && (preampMaxFreq <= preampLowMaxFreq))
                {
                    _scpiPreampBand.Value = BriroDor.Types.PreampBand.Low;
                    
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>(); 
                    // The band is demoted even when no message service is available; only the
                    // error message is skipped.
                    if (null != msgService)
                    {
                        msgService.PostErrorMsg(ScpiStatusNumber.HardwareMissing, " Option not installed");
                    }
                }
            }
            
            // A band change never turns the preamp on: an Off mode stays Off, and only an active
            // mode switches between Low and High.
            if (_preampMode.Value != PreampMode.Off)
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

        /// <summary>
        /// Adjust operation
        /// </summary>
        public override void Adjust()
        {
            // The base step runs first, and then the validation and mode update from FirstChange
            // are repeated.
            base.Adjust();
            FirstChange();
        }

        #region Superiors
        private static Type[] _superiors = 
            {
                typeof(RecallEventDepInfo),
            };
        #endregion Superiors.

       
    }
}
