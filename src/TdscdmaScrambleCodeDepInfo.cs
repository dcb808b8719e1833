/*
 * Wraps the Scramble Code parameter in a dependency object with an empty type list and no
 * overridden behaviour.
 */
using System;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaScrambleCodeDepInfo : DataObjDepInfo
    {
        public TdscdmaScrambleCodeDepInfo(IDataDictionary info)
            : base(info["Scramble Code"], info, new Type[0])
        {
        }
    }
}
