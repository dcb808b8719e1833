/*
 * Registers the Gaussian3dBRbw entry as a dependency object with no superiors and no FirstChange
 * or Adjust overrides.
 */
using Common.DR;
using System;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;

namespace BriroDor.GPSA.Deps
{
    public class RbwXDepInfo : DataObjDepInfo
    {
        private static System.Type[] _sups = new System.Type[]
    {
    };


        public RbwXDepInfo(BriroDor.InstInterfaces.IDataDictionary info) :
            base(info["Gaussian3dBRbw"], info, _sups)
        {
        }
    }   /* RbwXDepInfo */ 
} //namespace BriroDor.GPSA.Deps
