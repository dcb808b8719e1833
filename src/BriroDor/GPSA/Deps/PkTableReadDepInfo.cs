using System;

using Common;
using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info for peak table read out variable
    /// </summary>
    public class PkTableReadDepInfo : DataObjDepInfo
    {
        #region Private misc
        private IEnumParameter _readout;
        private IBooleanParameterArray _displayLineState;

        #endregion

        #region Superiors
        private static Type[] _superiors = 
            {
                typeof(DisplayLineStateDepInfo)
            };

        #endregion
	
        /// <summary>
        /// Public constructor
        /// </summary>
        public PkTableReadDepInfo(IDataDictionary info)
            : base(info["PeakReadout"],
            info, _superiors)
        {
            //Get the parameter
            _readout = (IEnumParameter) _externalObj;
            _displayLineState = _data.SafeGet<IBooleanParameterArray>("Defined Line State Array");
        }

        /// <summary>
        /// FirstChange operation.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // Only the two display-line-relative readouts need the line. Other readout values
            // leave it untouched.
            PkTblReadoutType readOut = ((PkTblReadoutType)_readout.Value);
            if (readOut == PkTblReadoutType.AboveDL ||
                readOut == PkTblReadoutType.BelowDL)
            {
                if (!_displayLineState[0].Value)
                {
                    _displayLineState[0].Value = true;
                }
            }
        }

        /// <summary>
        /// Adjust operation.
        /// </summary>
        public override void Adjust()
        {
            // This runs for any readout value, including ones that do not use the display line.
            if (!_displayLineState[0].Value)
            {
                _readout.Value = PkTblReadoutType.Off;
            }
        }
    }
}
