/*
 * Keeps NumOfSweep equal to the number of enabled entries in SweepStateArray, with a floor of one.
 * SweepStateArrayDepInfo is its only declared superior.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependency Class for Num of Sweep
    /// </summary>
    public class NumOfSweepDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[]{
		    typeof(SweepStateArrayDepInfo)
		};

        public NumOfSweepDepInfo(IDataDictionary data) :
           base(data.SafeGet<IIntParameter>("NumOfSweep"), data, m_superiors)
        {
        }

        public override void Adjust()
        {
            // Returns early, leaving NumOfSweep unchanged, when the resolver reports no instigator
            // for this pass.
            if (_dependencyResolver.Instigator == null) return;

            IBooleanParameterArray sweepState = (IBooleanParameterArray)_data.SafeGet("SweepStateArray");
            IIntParameter numOfSweep = (IIntParameter)_externalObj;

            int maxNumOfSweepInUse = 0;
            foreach (IBooleanParameter sweepTurnedOn in sweepState)
            {
                if (sweepTurnedOn.Value)
                    maxNumOfSweepInUse++;
            }

            // must be at least 1
            if (maxNumOfSweepInUse == 0)
                maxNumOfSweepInUse = 1;

            // For example, sweep states true, false, true give 2, and all false give 1.
            numOfSweep.Value = maxNumOfSweepInUse;
        }
    }

}
