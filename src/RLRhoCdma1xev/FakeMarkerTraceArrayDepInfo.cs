/*
 * Keeps an integer copy of the marker trace enum array and tunes each marker X parameter's step,
 * knob step and display suffix to the trace that marker is on. When an element of the enum array
 * first changes, its value plus one is written into the integer array, and then the step-and-unit
 * pass runs. A plain Adjust runs only that pass. The base is given the I/Q combine display node as
 * its superior, so toggling I/Q combined also reaches Adjust.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.UI;
using BriroDor.InstInterfaces;
using BriroDor.Interfaces;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {
        IEnumParameterArray m_markerTraceArray;
        IIntParameterArray m_fakeMarkerTraceArray;
        IDoubleParameterArray m_markerXArray;
        IOnOffParameter m_iqCombined;
		

        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray, IIntParameterArray fakeMarkerTraceArray,
                            IDoubleParameterArray markerXArray,
                            IOnOffParameter iqCombined)
            : base((IParameterArray)markerTraceArray, null, 
                    new Type[] { typeof(Measurements.RLRhoCdma1xev.RLRhoCdma1xev_Disp_IQCombineDepInfo)})
        {
            m_markerTraceArray = markerTraceArray;
            m_fakeMarkerTraceArray = fakeMarkerTraceArray;
            m_markerXArray = markerXArray;
            m_iqCombined = iqCombined;
        }


        public override void ElementFirstChanged(int indexThatChanged)
        {
            // The integer copy holds the enum value plus one, so trace 0 is stored as 1; the
            // marker classes here subtract one from their integer trace values before comparing
            // with MarkerTrace.
            m_fakeMarkerTraceArray[indexThatChanged].Value = (int)((MarkerTrace)m_markerTraceArray[indexThatChanged].Value+1);

            AdjustStepAndUnit();
        }

        public override void Adjust()
        {
            AdjustStepAndUnit();
        }

        private void AdjustStepAndUnit()
        {
            {
                // All twelve markers are recomputed on each call, not only the changed index,
                // since the I/Q combined state affects every marker.
                int arraySize = 12;
                for (int i = 0; i < arraySize; i++)
                {
                    double stepSize;
                    // A half step is used only on CDPower with I/Q combined on; any other
                    // combination gets a step of one.
                    if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.CDPower&&m_iqCombined.Value==OnOffValue.On)
                    {
                        stepSize = 0.5;
                    }
                    else
                    {
                        stepSize = 1;
                        // Outside the half-step case, X is cut to a whole number toward zero, e.g.
                        // 3.7 becomes 3. NaN is skipped because an int cast cannot carry it.
                        if (!Double.IsNaN(m_markerXArray[i].Value))
                            m_markerXArray[i].Value = (int)m_markerXArray[i].Value;
                    }

                    ((INumericParameter)m_markerXArray[i]).StepProvider = new ConstantStepProvider(stepSize);
                    ((INumericParameter)m_markerXArray[i]).RpgProvider = new ConstantStepProvider(stepSize);

                    string suffix;
                    // Unlike the step test, the suffix test ignores I/Q combined: CDPower shows no
                    // unit and every other trace shows "chips".
                    if ((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.CDPower)
                    {
                        suffix = "";
                    }
                    else
                    {
                        suffix = "chips";
                    }
                    ((INumericParameter)m_markerXArray[i]).FormattedValueSuffix = suffix;
                }
            }
        }

    }
}
