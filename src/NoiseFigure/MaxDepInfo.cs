/*
 * Wraps seven frequency-limit and multiplier parameters from the data dictionary as dependency
 * entries, each looked up by its own NameStrings key. Every class passes an empty superiors array
 * and the flags true, false to NFDataObjDepInfo, so a change to any of them sets CheckMeasValid if
 * it was off, leaves ResolveFrequency untouched, then runs the base change handling.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    class LOFrequencyMaxDepInfo : NFDataObjDepInfo 
    {
        /// <summary>
        /// An empty array, so this entry names no superior dependency types.
        /// </summary>
        static System.Type[] sups = new System.Type[0];
        /// <summary>
        /// The last two arguments mark the entry as MeasValid-superior but not frequency-superior.
        /// </summary>
        public LOFrequencyMaxDepInfo(IDataDictionary info)
            : base(info[NameStrings.LOMaxFreq], info, sups, true, false)
        {
        }
    }

    class MultiplierNumeratorDepInfo : NFDataObjDepInfo
    {
        static System.Type[] sups = new System.Type[0];
        public MultiplierNumeratorDepInfo(IDataDictionary info)
            : base(info[NameStrings.MultiplierNumerator], info, sups, true, false)
        { }
    }

    class MultiplierDenominatorDepInfo : NFDataObjDepInfo
    {
        static System.Type[] sups = new System.Type[0];
        public MultiplierDenominatorDepInfo(IDataDictionary info)
            : base(info[NameStrings.MultiplierDenominator], info, sups, true, false)
        { }
    }

    /// <summary>
    /// The Sys-prefixed entries repeat the same pattern against their own keys, with the same
    /// flags.
    /// </summary>
    class SysLOFrequencyMinDepInfo : NFDataObjDepInfo
    {
        static System.Type[] sups = new System.Type[0];
        public SysLOFrequencyMinDepInfo(IDataDictionary info)
            : base(info[NameStrings.SysLOMinFreq], info, sups, true, false)
        { }
    }

    class SysLOFrequencyMaxDepInfo : NFDataObjDepInfo
    {
        static System.Type[] sups = new System.Type[0];
        public SysLOFrequencyMaxDepInfo(IDataDictionary info)
            : base(info[NameStrings.SysLOMaxFreq], info, sups, true, false)
        { }
    }

    class SysMultiplierNumeratorDepInfo : NFDataObjDepInfo
    {
        static System.Type[] sups = new System.Type[0];
        public SysMultiplierNumeratorDepInfo(IDataDictionary info)
            : base(info[NameStrings.SysMultiplierNumerator], info, sups, true, false)
        { }
    }

    class SysMultiplierDenominatorDepInfo : NFDataObjDepInfo
    {
        static System.Type[] sups = new System.Type[0];
        public SysMultiplierDenominatorDepInfo(IDataDictionary info)
            : base(info[NameStrings.SysMultiplierDenominator], info, sups, true, false)
        { }
    }

}
