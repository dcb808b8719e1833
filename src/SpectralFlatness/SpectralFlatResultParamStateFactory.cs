/*
 * Declares the result parameters of a spectral flatness measurement as fields of a
 * StateFactoryBase subclass, and gives each one a key, a default and a starting value. The
 * constructor names the factory and runs two setup methods. Neither method reads a field that the
 * other sets. The results come as two parallel sets, A and B, plus overall pass/fail, deviation,
 * OFDM settings, a scaler array, a dirty flag, a four-slot trace array and a flatness list.
 * Nothing in this class changes a value after construction.
 */
using System.Collections.Generic;
using System.Runtime;
using System.ComponentModel;

//Custom
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements.SpectralFlatness
{
    [DesignerCategory("")]

    public class SpectralFlatResultParamStateFactory : StateFactoryBase
    {
        // trace array
        private SAListParameterArray<float> m_traceArray;

        // List Parameter
        private SAListParameter<float> m_SpectralFlatnessResult;

        /// <summary>
        /// Overall pass/fail flag; it starts false, so it reads as fail until something sets it.
        /// </summary>
        private IBooleanParameter m_PassFail;
        // Result
        private IDoubleParameter m_MaxValueInUpperA;
        /// <summary>
        /// Set A doubles: each starts at -999 with four-decimal accuracy and format (see the setup
        /// below).
        /// </summary>
        private IDoubleParameter m_MinValueInLowerA;
        private IDoubleParameter m_MaxDeltaToUpperA;
        private IDoubleParameter m_MinDeltaToLowerA;
        /// <summary>
        /// The A and B index fields start at 0 rather than at the -999 that their value fields use.
        /// </summary>
        private IIntParameter m_MaxIndexInUpperA;
        private IIntParameter m_MinIndexInLowerA;
        
        /// <summary>
        /// Set B repeats set A field for field, with its own NameStrings keys.
        /// </summary>
        private IDoubleParameter m_MaxValueInUpperB;
        private IDoubleParameter m_MinValueInLowerB;
        private IDoubleParameter m_MaxDeltaToUpperB;
        private IDoubleParameter m_MinDeltaToLowerB;
        private IIntParameter m_MaxIndexInUpperB;
        private IIntParameter m_MinIndexInLowerB;


        /// <summary>
        /// Starts at 0 and, unlike the A/B doubles, gets no accuracy, format string or
        /// CustomerVisible setting.
        /// </summary>
        private IDoubleParameter m_maxDeviation;

        /// <summary>
        /// One pass flag for each of the A/B max/min checks; all four start false.
        /// </summary>
        private IBooleanParameter m_MaxAPass;
        private IBooleanParameter m_MinAPass;
        private IBooleanParameter m_MaxBPass;
        private IBooleanParameter m_MinBPass;

        /// <summary>
        /// Defaults set below: OFDMStdOut 2, OFDMRadioInfo 0, SubCarrierCount 53, MCSIndex 1.
        /// </summary>
        private IIntParameter m_OFDMStdOut;
        private IIntParameter m_OFDMRadioInfo;
        private IIntParameter m_SubCarrierCount;
        private IIntParameter m_MCSIndex;
        
        /// <summary>
        /// Holds 288 doubles, each defaulting to -999, and is left out of save/recall.
        /// </summary>
        private IDoubleParameterArray m_ModScalerReslutsArray;
        /// <summary>
        /// Starts false; nothing in this class sets it.
        /// </summary>
        private IBooleanParameter m_IsDirty;

#pragma warning disable 1591
        /// <summary>
        /// The base receives the factory name string; the two setup calls then create every field.
        /// </summary>
        public SpectralFlatResultParamStateFactory()
            : base("SpectralFlatResultParamStateFactory")
        {
            // The two setup methods work on separate fields, so swapping their order would build
            // the same parameters.
            DefineDataObjects();
            DefineDataObjectsMA();
        }

        /// <summary>
        /// Builds the result trace array and the flatness result list.
        /// </summary>
        private void DefineDataObjectsMA()
        {
            // result trace

            m_traceArray = new SAListParameterArray<float>();
            // This key is a literal string, while the other parameters take theirs from
            // NameStrings.
            m_traceArray.Key = "ResultTraceArray";
            // The array has four slots.
            m_traceArray.Size = 4;
            // Ignore keeps this array out of saved and recalled state.
            m_traceArray.SaveRecallType = eSaveRecallType.Ignore;

            // The flatness list gets only a key, with no default, visibility or save/recall type
            // set here.
            m_SpectralFlatnessResult = new SAListParameter<float>();
            m_SpectralFlatnessResult.Key = NameStrings.SpectralFlatnessResult;
            
        }
        /// <summary>
        /// Creates the scalar and array parameters, usually setting DefaultValue first and then
        /// copying it into Value so both match at start.
        /// </summary>
        private void DefineDataObjects()
        {
            m_ModScalerReslutsArray = new DoubleParameterArray();
            // 48 * 6 evaluates to 288 entries.
            m_ModScalerReslutsArray.Size = 48 * 6; //288
            m_ModScalerReslutsArray.Key = NameStrings.ModScalerReslutsArray;
            m_ModScalerReslutsArray.SaveRecallType = eSaveRecallType.Ignore;
            // Every entry defaults to -999.
            m_ModScalerReslutsArray.DefaultValue = -999;

            m_IsDirty = new BooleanParameter();
            m_IsDirty.Key = NameStrings.IsDirty;
            m_IsDirty.DefaultValue = false;
            // DefaultValue must be assigned before this line, or Value would copy the old default
            // instead.
            m_IsDirty.Value = m_IsDirty.DefaultValue;

            m_PassFail = new BooleanParameter();
            m_PassFail.DefaultValue = false;
            // Value is set to the literal false here, and Key is assigned last; neither order
            // changes the result.
            m_PassFail.Value = false;
            m_PassFail.Key = NameStrings.PassFail;


            m_OFDMStdOut = new IntParameter();
            m_OFDMStdOut.Key = NameStrings.OFDMStdOut;
            // OFDMStdOut starts at 2.
            m_OFDMStdOut.DefaultValue = 2;
            m_OFDMStdOut.Value = m_OFDMStdOut.DefaultValue;
            m_MCSIndex = new IntParameter();
            m_MCSIndex.Key = NameStrings.MCSIndex;
            m_MCSIndex.DefaultValue = 1;
            m_MCSIndex.Value= m_MCSIndex.DefaultValue;

            m_OFDMRadioInfo = new IntParameter();
            m_OFDMRadioInfo.Key = NameStrings.OFDMRaidoInfo;
            m_OFDMRadioInfo.DefaultValue = 0;
            m_OFDMRadioInfo.Value = m_OFDMRadioInfo.DefaultValue;

            m_SubCarrierCount = new IntParameter();
            m_SubCarrierCount.Key = NameStrings.SubCarrierCount;
            // SubCarrierCount starts at 53.
            m_SubCarrierCount.DefaultValue = 53;
            m_SubCarrierCount.Value = m_SubCarrierCount.DefaultValue;

            
 
            // Result
            m_MaxValueInUpperA = new DoubleParameter();
            // CustomerVisible is set only on the eight A/B result doubles in this method.
            m_MaxValueInUpperA.CustomerVisible = true;
            m_MaxValueInUpperA.DefaultValue = -999;
            m_MaxValueInUpperA.Value = m_MaxValueInUpperA.DefaultValue;
            m_MaxValueInUpperA.Key = NameStrings.MaxValueInUpperA;
            // Fixed(4) accuracy together with "{0:F4}" means an unset value displays as -999.0000.
            m_MaxValueInUpperA.Accuracy = AccuracyFactory.Fixed(4);
            m_MaxValueInUpperA.FormatString = "{0:F4}";

            m_MinValueInLowerA = new DoubleParameter();
            m_MinValueInLowerA.CustomerVisible = true;
            m_MinValueInLowerA.DefaultValue = -999;
            m_MinValueInLowerA.Value = m_MinValueInLowerA.DefaultValue;
            m_MinValueInLowerA.Key = NameStrings.MinValueInLowerA;
            m_MinValueInLowerA.Accuracy = AccuracyFactory.Fixed(4);
            m_MinValueInLowerA.FormatString = "{0:F4}";

            m_MaxDeltaToUpperA = new DoubleParameter();
            m_MaxDeltaToUpperA.CustomerVisible = true;
            m_MaxDeltaToUpperA.DefaultValue = -999;
            m_MaxDeltaToUpperA.Value = m_MaxDeltaToUpperA.DefaultValue;
            m_MaxDeltaToUpperA.Key = NameStrings.MaxDeltaToUpperA;
            m_MaxDeltaToUpperA.Accuracy = AccuracyFactory.Fixed(4);
            m_MaxDeltaToUpperA.FormatString = "{0:F4}";

            m_MinDeltaToLowerA = new DoubleParameter();
            m_MinDeltaToLowerA.CustomerVisible = true;
            m_MinDeltaToLowerA.DefaultValue = -999;
            m_MinDeltaToLowerA.Value = m_MinDeltaToLowerA.DefaultValue;
            m_MinDeltaToLowerA.Key = NameStrings.MinDeltaToLowerA;
            m_MinDeltaToLowerA.Accuracy = AccuracyFactory.Fixed(4);
            m_MinDeltaToLowerA.FormatString = "{0:F4}";

            m_MaxValueInUpperB = new DoubleParameter();
            m_MaxValueInUpperB.CustomerVisible = true;
            m_MaxValueInUpperB.DefaultValue = -999;
            m_MaxValueInUpperB.Value = m_MaxValueInUpperB.DefaultValue;
            m_MaxValueInUpperB.Key = NameStrings.MaxValueInUpperB;
            m_MaxValueInUpperB.Accuracy = AccuracyFactory.Fixed(4);
            m_MaxValueInUpperB.FormatString = "{0:F4}";

            m_MinValueInLowerB = new DoubleParameter();
            m_MinValueInLowerB.CustomerVisible = true;
            m_MinValueInLowerB.DefaultValue = -999;
            m_MinValueInLowerB.Value = m_MinValueInLowerB.DefaultValue;
            m_MinValueInLowerB.Key = NameStrings.MinValueInLowerB;
            m_MinValueInLowerB.Accuracy = AccuracyFactory.Fixed(4);
            m_MinValueInLowerB.FormatString = "{0:F4}";

            m_MaxDeltaToUpperB = new DoubleParameter();
            m_MaxDeltaToUpperB.CustomerVisible = true;
            m_MaxDeltaToUpperB.DefaultValue = -999;
            m_MaxDeltaToUpperB.Value = m_MaxDeltaToUpperB.DefaultValue;
            m_MaxDeltaToUpperB.Key = NameStrings.MaxDeltaToUpperB;
            m_MaxDeltaToUpperB.Accuracy = AccuracyFactory.Fixed(4);
            m_MaxDeltaToUpperB.FormatString = "{0:F4}";

            m_MinDeltaToLowerB = new DoubleParameter();
            m_MinDeltaToLowerB.CustomerVisible = true;
            m_MinDeltaToLowerB.DefaultValue = -999;
            m_MinDeltaToLowerB.Value = m_MinDeltaToLowerB.DefaultValue;
            m_MinDeltaToLowerB.Key = NameStrings.MinDeltaToLowerB;
            m_MinDeltaToLowerB.Accuracy = AccuracyFactory.Fixed(4);
            m_MinDeltaToLowerB.FormatString = "{0:F4}";

            // The index parameters carry a key and a 0 default, but no visibility flag.
            m_MaxIndexInUpperA = new IntParameter();
            m_MaxIndexInUpperA.Key = NameStrings.MaxIndexInUpperA;
            m_MaxIndexInUpperA.DefaultValue = 0;
            m_MaxIndexInUpperA.Value = m_MaxIndexInUpperA.DefaultValue;

            m_MinIndexInLowerA = new IntParameter();
            m_MinIndexInLowerA.Key = NameStrings.MinIndexInLowerA;
            m_MinIndexInLowerA.DefaultValue = 0;
            m_MinIndexInLowerA.Value = m_MinIndexInLowerA.DefaultValue;

            m_MaxIndexInUpperB = new IntParameter();
            m_MaxIndexInUpperB.Key = NameStrings.MaxIndexInUpperB;
            m_MaxIndexInUpperB.DefaultValue = 0;
            m_MaxIndexInUpperB.Value = m_MaxIndexInUpperB.DefaultValue;

            m_MinIndexInLowerB = new IntParameter();
            m_MinIndexInLowerB.Key = NameStrings.MinIndexInLowerB;
            m_MinIndexInLowerB.DefaultValue = 0;
            m_MinIndexInLowerB.Value = m_MinIndexInLowerB.DefaultValue;
     

            // Value is assigned before DefaultValue for the pass flags; since both are false, the
            // order does not matter.
            m_MaxAPass = new BooleanParameter();
            m_MaxAPass.Key = NameStrings.MaxAPass;
            m_MaxAPass.Value = false;
            m_MaxAPass.DefaultValue = false;

            m_MinAPass = new BooleanParameter();
            m_MinAPass.Key = NameStrings.MinAPass;
            m_MinAPass.Value = false;
            m_MinAPass.DefaultValue = false;

            m_MaxBPass = new BooleanParameter();
            m_MaxBPass.Key = NameStrings.MaxBPass;
            m_MaxBPass.Value = false;
            m_MaxBPass.DefaultValue = false;

            m_MinBPass = new BooleanParameter();
            m_MinBPass.Key = NameStrings.MinBPass;
            m_MinBPass.Value = false;
            m_MinBPass.DefaultValue = false;

            // The max deviation value starts at 0.
            m_maxDeviation = new DoubleParameter();
            m_maxDeviation.Key = NameStrings.MaxDeviation;
            m_maxDeviation.Value = 0;
            m_maxDeviation.DefaultValue = 0;

        }


#pragma warning restore 1591
    }
}
