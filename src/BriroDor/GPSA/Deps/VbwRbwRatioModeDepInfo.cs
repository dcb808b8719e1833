/*
 * Swaps the ratio mode flag with a stored copy whenever a wide bandwidth change triggers Adjust,
 * so each bandwidth setting keeps its own mode.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class VbwRbwRatioModeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Stores the mode flag for the other wide bandwidth setting.
        /// </summary>
        private IBooleanParameter _rbwVbwModeSaved;
        private IBooleanParameter _vbwRbwMode;

        private static Type[] _sups = new Type[] { typeof(WideBandwidthDepInfo) };
        public VbwRbwRatioModeDepInfo(IDataDictionary info)
            : base(info["VbwRbwRatioMode"], info, _sups)
        {
            this._vbwRbwMode = (IBooleanParameter)this._externalObj;
            _rbwVbwModeSaved = _data.SafeGet<IBooleanParameter>("RbwVbwModeSavedWbw");
        }

        public override void Adjust()
        {
            // Changes from other instigators leave the flag alone; a second wide bandwidth toggle
            // swaps the flag back again.
            if (this.Instigator is WideBandwidthDepInfo)
            {
                bool newModeOff = _rbwVbwModeSaved.Value;
                _rbwVbwModeSaved.Value = _vbwRbwMode.Value;
                _vbwRbwMode.Value = newModeOff;
            }
        }
    }
}
