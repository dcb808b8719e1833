/*
 * Keeps the resolution bandwidth shape consistent with the wide bandwidth setting and the EMC
 * standard. Adjust first handles a wide bandwidth change, or a run with no instigator: switching
 * wide bandwidth on stores the shape and locks it to FFT, and switching it off restores the stored
 * shape. Only when there is an instigator does it then apply the EMC rules, which force Sweep
 * while a standard is active. FirstChange undoes a user choice other than Sweep while a standard
 * is on.
 */
using Common.DR;
using System;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.Data;
using EmcStandard = BriroDor.Types.EmcStandard;

namespace BriroDor.GPSA.Deps
{
    public class RbwShapeDepInfo : DataObjDepInfo
    {
        private IEnumParameter _rbwShape;
        private IBooleanParameter _wideBandwidth;
        private IEnumParameter _rbwShapeSaved;
        private IEnumParameter _emcStd;

        private static System.Type[] _sups = new Type[]
        {
            typeof(PresetEventDepInfo),
            typeof(EmcStandardDepInfo),
            typeof(WideBandwidthDepInfo)
        };
        public RbwShapeDepInfo(IDataDictionary info) :
            base(info["Resolution Bandwidth Shape"], info, _sups)
        {
            _rbwShape = (IEnumParameter)this._externalObj;
            _emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            _wideBandwidth = _data.SafeGetIfExists<IBooleanParameter>("WideBandwidth");
            _rbwShapeSaved = _data.SafeGetIfExists<IEnumParameter>("RbwShapeSavedWbw");
        }

        /// <summary>
        /// Runs on a direct change; with any EMC standard active the shape snaps back to Sweep.
        /// </summary>
        public override void FirstChange()
        {
            if (_emcStd.Value.Equals(EmcStandard.None))  //EMC standard off
                return;

            if (!_rbwShape.Value.Equals(RbwShape.Sweep))
                _rbwShape.Value = RbwShape.Sweep;
        }

        public override void Adjust()
        {
            DependencyInfo ins = _dependencyResolver.Instigator;

            // If widebandwidth is changed to ON, we should store the current value, so we can restore it when
            // widebandwidth is toggled back to OFF, then set rbw shape to FFT
            // If it changes to OFF, we should restore the last setting.
            bool wbwChanged = WideBandwidthDepInfo.HasWideBandwidthChanged(ins, this._data);
            // A null instigator also enters this block, so the wide bandwidth state is applied
            // even when no superior triggered the run.
            if ((wbwChanged || (ins == null)) && _wideBandwidth != null)
            {
                if (_wideBandwidth.Value)
                {
                    // An FFT shape is never stored, so turning wide bandwidth on twice keeps the
                    // earlier non-FFT choice.
                    if (!_rbwShape.Value.Equals(RbwShape.FFT))
                        _rbwShapeSaved.Value = _rbwShape.Value;
                    _rbwShape.Members[RbwShape.FFT].Enabled = true;
                    _rbwShape.Value = RbwShape.FFT;
                    _rbwShape.Enabled = false;
                    // Returning here skips the EMC rules below, so while wide bandwidth is on the
                    // shape stays FFT and disabled.
                    return;
                }
                else
                {
                    if (ins != null)
                    {
                        _rbwShape.Enabled = true;
                        // The stored and current shapes are swapped rather than copied; with
                        // stored Sweep and current FFT, the shape becomes Sweep and FFT is stored.
                        object original = _rbwShapeSaved.Value;
                        _rbwShapeSaved.Value = _rbwShape.Value;
                        _rbwShape.Value = original;
                        _rbwShape.Members[RbwShape.FFT].Enabled = false;
                    }
                }
            }

            // With no instigator only the wide bandwidth handling above applies.
            if (ins == null)
                return;

            IEnumParameter emcStd = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            IBooleanParameter emcStdMonitor = _data.SafeGet<IBooleanParameter>(BriroDor.Names.EmcStandardMonitor);

            if (!emcStd.Value.Equals(EmcStandard.None)) //EMC standard is on
            {
                _rbwShape.Value = RbwShape.Sweep; //RBW shape is always Sweep
            }
            else
            {
                _rbwShape.Enabled = true;
                // The monitor flag makes the return to the normal mode reset the shape to Sweep.
                if (emcStdMonitor.Value) //emc standard went from EMC to Normal
                    _rbwShape.Value = RbwShape.Sweep;
            }
        }
    }
}
