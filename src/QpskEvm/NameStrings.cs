/*
 * Holds three public static readonly string constants for other code to use; the constructor does
 * nothing and instances keep no state.
 */
using System;
using BriroDor.Application;

namespace BriroDor.Measurements.QpskEvm
{
    public class NameStrings
    {
        public NameStrings()
        {
        }

        public static readonly String TriggerStep = "TriggerStepFordBm";
        public static readonly String TriggerStepLevel = "TriggerStepForVolt";
        public static readonly String AdcDitherState = "QPSKAdcDitherState";

    }
}
