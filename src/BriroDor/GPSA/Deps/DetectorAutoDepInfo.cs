/*
 * This file is dependency information for DetectorAuto
 */
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class DetectorAutoDepInfo : ParameterArrayDepInfo
    {
        static Type[] _sups = new Type[]
        { 
        };

        /// <summary>
        /// Wraps the "Detector Auto" array with an empty superior type list; the hard cast throws
        /// if the entry is not an IParameterArray.
        /// </summary>
        public DetectorAutoDepInfo(IDataDictionary info)
            : base((IParameterArray)info["Detector Auto"], info, _sups)
        {
        }
    }
}
