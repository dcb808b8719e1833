/*
 * Handles step-key changes of one scan range's RBW. It builds on RbwStepProvider, which supplies
 * m_state, GetNextValueUp/Down and GetIndexOfRbwTable. The constructor loads the ten-percent, 6
 * dB, noise and impulse tables and the Gaussian limits from the platform database. With an EMC
 * standard active, GetNextValue repeats the base up/down steps for that standard. With the flattop
 * shape, it jumps through the flattop table. Otherwise it steps from this range's stored RBW
 * value, clamps to the Gaussian limits, and maps the position in the 3 dB table onto the table for
 * the selected filter bandwidth.
 */
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Dsp;
using Keysight.Ccl.Api.UI;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using BriroDor.GPSA;
using Keysight.SA.Data;
using Agilent.SAPhysics;
using BriroDor.Types;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// RBW step provider
    /// </summary>
    [DesignerCategory("")]
    public class RangeRbwStepProvider : RbwStepProvider
    {
        #region Properties

        /// <summary>
        /// Kept so that the CISPR, MIL and flattop tables can be read on each call.
        /// </summary>
        Hashtable GPSADB
        {
            get;
            set;
        }

        double[] RBW3dB
        {
            get;
            set;
        }

        double[] RBW6dB
        {
            get;
            set;
        }

        double[] RBWNoise
        {
            get;
            set;
        }

        double[] RBWImpulse
        {
            get;
            set;
        }

        double MaxGauss3dB { get; set; }
        double MinGauss3dB { get; set; }
        double MaxGauss6dB { get; set; }
        double MinGauss6dB { get; set; }

        int index;

        #endregion Properties


        #region Methods

        public RangeRbwStepProvider(int index, IDataDictionary state) : base (state)
        {
            this.index = index;
            GPSADB = m_state.SafeGet<Hashtable>("PlatformDatabase");
            RBW3dB = (double[])GPSADB["RbwSetTenPercent"];
            RBW6dB = (double[])GPSADB["RbwSixdBTable"];
            RBWNoise = (double[])GPSADB["RbwNoiseTable"];
            RBWImpulse = (double[])GPSADB["RbwImpulseTable"];
            // The 3 dB maximum is the third-from-last entry of the ten-percent table, while the 6
            // dB limits are that table's first and last entries.
            MaxGauss3dB = RBW3dB[RBW3dB.Length - 3];
            MinGauss3dB = RBW3dB[0];
            MaxGauss6dB = RBW6dB[RBW6dB.Length - 1];
            MinGauss6dB = RBW6dB[0];

        }

        /// <summary>
        /// Return next validated RBW value given the desired next value, via shaft or step.
        /// </summary>
        public override double GetNextValue(double currentValue, int stepCount)
        {
            IEnumParameter filterBW = m_state.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
            // Only the Value of this range's RBW parameter is read, and only in the Gaussian
            // branch, as the starting point of the steps.
            IParameter<double> rbw = m_state.SafeGet<IFrequencyParameterArray>(NameStrings.RangeRBWX)[this.index];
            IEnumParameter filterShape = m_state.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            EmcStandard emcStandard = (EmcStandard)m_state.SafeGet<IEnumParameter>(Names.EmcStandard).Value;
            double[] myRBWSet;
            double valueToUse;

            // When an EMC standard is active, each step calls GetNextValueDown/Up with the
            // result of the previous call. For a stepCount of zero this branch returns
            // currentValue.
            if (emcStandard != EmcStandard.NONE)
            {
                valueToUse = currentValue;

                if (emcStandard == EmcStandard.CISPR)
                {
                    myRBWSet = (double[])GPSADB["RbwCisprTable"];
                }
                else
                {

                    myRBWSet = (double[])GPSADB["RbwMilTable"];
                }
                // Steps are applied one at a time, each starting from the previous result. For
                // example, a stepCount of −3 makes three GetNextValueDown calls.
                if (stepCount < 0)
                {
                    for (int i = 0; i < (stepCount * -1); i++)
                    {
                        valueToUse = this.GetNextValueDown(valueToUse, emcStandard);
                    }
                }
                else if (stepCount > 0)
                {
                    for (int i = 0; i < stepCount; i++)
                    {
                        valueToUse = this.GetNextValueUp(valueToUse, emcStandard);
                    }
                }
                return valueToUse;
            }
            else if ((RbwShape)filterShape.Value == RbwShape.Flattop)
            {
                double[] flatTopRBWSet = (double[])GPSADB["RbwFlattopTable"];
                int currentIndex = 0;
                // This scans for the first flattop entry not below currentValue. It stops at the
                // last entry if currentValue exceeds every entry.
                while (currentIndex < flatTopRBWSet.Length - 1 && currentValue > flatTopRBWSet[currentIndex])
                {
                    currentIndex++;
                }
                // Each step moves seven flattop entries. For example, currentIndex 10 with
                // stepCount −2 gives −4, which the next lines clamp to 0.
                int nextIndex = currentIndex + (stepCount * 7);

                nextIndex = Math.Max(nextIndex, 0);
                nextIndex = Math.Min(nextIndex, (flatTopRBWSet.Length - 1));
                currentValue = flatTopRBWSet[nextIndex];
                return currentValue;
            }
            else //Gaussian Limited
            {
                // In this branch the stored RBW value, not the currentValue argument, is the
                // starting point of the steps.
                double originalCV = rbw.Value;
                currentValue = originalCV;
                if (stepCount < 0)
                {
                    for (int i = 0; i < (stepCount * -1); i++)
                    {
                        currentValue = this.GetNextValueDown(currentValue);
                    }
                }
                else if (stepCount > 0)
                {
                    for (int i = 0; i < stepCount; i++)
                    {
                        currentValue = this.GetNextValueUp(currentValue);
                    }
                }

                // Values outside the 3 dB limits return the 6 dB limits. Values inside are located
                // in the 3 dB table, and the entry at the same index of the 6 dB table is
                // returned, so the two tables are read as index-aligned.
                if ((RbwFilterBw)filterBW.Value == RbwFilterBw.Bw6dB)
                {
                    //return the Max6dB bandwidth
                    if (currentValue > MaxGauss3dB)
                        return MaxGauss6dB;
                    else if (currentValue < MinGauss3dB)
                        return MinGauss6dB;
                    int getIndex = GetIndexOfRbwTable(this.RBW3dB, currentValue);
                    return this.RBW6dB[getIndex];
                }
                else if ((RbwFilterBw)filterBW.Value == RbwFilterBw.Noise)
                {
                    //return the noise bandwidth
                    if (currentValue > MaxGauss3dB)
                        return MaxGauss6dB;
                    else if (currentValue < MinGauss3dB)
                        return MinGauss6dB;
                    int getIndex = GetIndexOfRbwTable(this.RBW3dB, currentValue);
                    return this.RBWNoise[getIndex];
                }
                else if ((RbwFilterBw)filterBW.Value == RbwFilterBw.Impulse)
                {
                    //return the Impulse bandwidth
                    if (currentValue > MaxGauss3dB)
                        return MaxGauss6dB;
                    else if (currentValue < MinGauss3dB)
                        return MinGauss6dB;
                    int getIndex = GetIndexOfRbwTable(this.RBW3dB, currentValue);
                    return this.RBWImpulse[getIndex];
                }
                else
                {
                    //return value as is; ensure min,max
                    if (currentValue > MaxGauss3dB)
                        return MaxGauss6dB;
                    else if (currentValue < MinGauss3dB)
                        return MinGauss6dB;
                    // Within the limits, the stepped 3 dB value is returned without mapping to
                    // another table.
                    return currentValue;
                }
            }
        }
        #endregion Methods
    }
}
