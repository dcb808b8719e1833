/*
 * Wraps the Input Coupling dictionary entry as a dependency object whose superior list, held in a
 * static field, is empty.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    public class InpCouplingDepInfo : DataObjDepInfo
    {
        public InpCouplingDepInfo(IDataDictionary info) :
            base(info["Input Coupling"], info, _superiors, null)
        {
        }
        private static Type[] _superiors = new Type[] {};
    }
}
