/*
 * Wraps the ForceSimulation and SimulationData dictionary entries as dependency objects with no
 * behavior of their own. Each constructor passes an empty type array and null to the base.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.GPSA.Deps
{
    public class ForceSimulateDepInfo : DataObjDepInfo
    {
        public ForceSimulateDepInfo(IDataDictionary info)
            : base(info["ForceSimulation"], info, new System.Type[] { }, null)
        {
        }
    }
    public class SimulationDataDepInfo : DataObjDepInfo
    {
        public SimulationDataDepInfo(IDataDictionary info)
            : base(info["SimulationData"], info, new System.Type[] { }, null)
        {
        }
    }
}
