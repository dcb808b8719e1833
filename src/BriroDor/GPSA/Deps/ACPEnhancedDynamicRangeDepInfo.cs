/*
 * Derives the ACP filter state from the enhanced-dynamic-range flag and the resolution bandwidth.
 * ACPFilterStateDepInfo reads all three parameters from the data dictionary. It recomputes the
 * filter flag in both FirstChange and Adjust, so a direct edit to the flag is overwritten by the
 * same rule.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class ACPEnhancedDynamicRangeDepInfo : DataObjDepInfo
    {
        public ACPEnhancedDynamicRangeDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("ACPEnhancedDynamicRange"), data, _superiors)
        {
        }

        private static Type[] _superiors = new Type[] { };
    }
    public class ACPFilterStateDepInfo : DataObjDepInfo
    {
        public ACPFilterStateDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("ACPFilterState"), data, _superiors)
        {
            _acpFilterState = _externalObj as IBooleanParameter;
            _acpEnhancedDynamicRange = data.SafeGet<IBooleanParameter>("ACPEnhancedDynamicRange");
            _rbw = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
        }
        /// <summary>
        /// The filter is on only when enhanced dynamic range is on and RBW is at most the limit.
        /// For example, RBW 300000 gives true, while 300001 gives false.
        /// </summary>
        protected virtual void SetACPFilter()
        {
            if ( _acpEnhancedDynamicRange.Value )
            {
                if ( _rbw.Value > _acpFilterLimit )
                {
                    _acpFilterState.Value = false;
                }
                else
                {
                    _acpFilterState.Value = true;
                }
            }
            else
            {
                _acpFilterState.Value = false;
            }
        }
        public override void FirstChange()
        {
            SetACPFilter();
        }
        public override void Adjust()
        {
            SetACPFilter();
        }

        protected IBooleanParameter _acpFilterState;
        protected IBooleanParameter _acpEnhancedDynamicRange;
        protected IFrequencyParameter _rbw;
        /// <summary>
        /// This is compared directly against the RBW value. It is protected, so a subclass can
        /// change it.
        /// </summary>
        protected double _acpFilterLimit = 300000.0;

        /// <summary>
        /// These are passed to the base as superiors and name the classes for the two inputs that
        /// SetACPFilter reads.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(ACPEnhancedDynamicRangeDepInfo), typeof(RbwDepInfo) };
    }
}
