using System;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.AppCommon;
using BriroDor.BackusDsp;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using Agilent.SAPhysics.Interfaces13;
using Keysight.SA.Data;

using Agilent.TMFramework.InstrumentIO;
using Keysight.Ccl.Api.UI;
using BriroDor.MacUtilities;
using BriroDor.InternalSource;

// Disable 'ambigious reference' warnings since the Graph.DrawEngine assemblies have fundamentally ambigious references(xyAlignment, xyGridRange)
#pragma warning disable 0104


namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Class to provide the Keyboard Step Provider for the Reference level. Works for both Linear and 
    /// Logarithmic scaling
    /// </summary>
    /// 
    public partial class ScaleStateFactory
    : StateFactoryBase
	{
		 
				/// <summary>
				/// Sets the SCPI commands for the scales.
				/// </summary>
				/// <param name="scpiName"></param>
				private void SetScpiCommands(string scpiName)
				{
					string scpi;
					scpi = ":DISPlay:" + scpiName;
				
				}
		 
				/// <summary>
				/// Sets the SCPI commands for the graph scales.
				/// </summary>
				/// <param name="scpiName"></param>
				private void SetScpiCommandsWpf(string scpiName) 
				{ 
					string scpiDisplay;
					scpiDisplay = ":DISPlay:" + scpiName;
					string scpiWindow;
					// Every command built below has the form ":DISPlay:" + scpiName +
					// ":WINDowN:TRACe:X|Y[:SCALe]:node". With a scpiName of "ABC", the first one
					// reads ":DISPlay:ABC:WINDow2:TRACe:X[:SCALe]:RLEVel". The square brackets
					// follow SCPI notation for an optional node, so the ":SCALe" level may be left
					// out by the sender.
					scpiWindow = ":WINDow2";

					// IQ Raw Env
					SetScpiCommand( _xScaleRefIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoIqRawEnv, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					// scpiWindow is reassigned between blocks, so each block registers against
					// whatever window number was set just before it. Moving a block above or below
					// a reassignment silently moves its commands to another window number.
					scpiWindow = ":WINDow3";
					
					// Inst. Spectrum
					SetScpiCommand( _xScaleRefInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoInstSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					// Window numbers 1 and 4 get no scale commands in this method. Window 3 is
					// followed directly by window 5.
					scpiWindow = ":WINDow5";

					// IQ Meas Spectrum
					SetScpiCommand( _xScaleRefIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoIqMeasSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow6";

					// IQ Meas. Time
					SetScpiCommand( _xScaleRefIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoIqMeasTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow7";
					
					// IQ Ref. Spectrum
					SetScpiCommand( _xScaleRefIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoIqRefSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow8";
					
					// IQ Ref. Time
					SetScpiCommand( _xScaleRefIqRefTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthIqRefTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosIqRefTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoIqRefTime, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefIqRefTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivIqRefTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosIqRefTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoIqRefTime, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow9";
					
					// Eye Diagram
					SetScpiCommand( _xScaleRefEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoEyeDiagram, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow10";
					
					// Magnitude
					SetScpiCommand( _xScaleRefMag, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthMag, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosMag, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoMag, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefMag, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivMag, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosMag, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoMag, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow11";
					
					// Phase
					SetScpiCommand( _xScaleRefPhase, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthPhase, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosPhase, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoPhase, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefPhase, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivPhase, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosPhase, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoPhase, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow12";
					
					// EVM
					SetScpiCommand( _xScaleRefEvm, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthEvm, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosEvm, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoEvm, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefEvm, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivEvm, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosEvm, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoEvm, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow13";
					
					// EVM Spectrum
					SetScpiCommand( _xScaleRefEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoEvmSpectrum, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow14";
					
					// Amplitude vs. Frequency
					SetScpiCommand( _xScaleRefAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoAmptdVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow15";
					
					// Phase vs. Frequency
					SetScpiCommand( _xScaleRefPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoPhaseVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
					scpiWindow = ":WINDow16";
					
					// Group Delay vs. Frequency
					SetScpiCommand( _xScaleRefGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RLEVel");
					SetScpiCommand( _xScaleWidthGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:WIDTh");
					SetScpiCommand( _xScaleRefPosGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:RPOSition");
					SetScpiCommand( _xScaleAutoGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:X[:SCALe]:COUPle");
					SetScpiCommand( _yScaleRefGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RLEVel");
					SetScpiCommand( _yScaleDivGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:PDIVision");
					SetScpiCommand( _yScaleRefPosGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:RPOSition");
					SetScpiCommand( _yScaleAutoGroupDelayVsFreq, scpiDisplay + scpiWindow + ":TRACe:Y[:SCALe]:COUPle");
				}
		
        /// <summary>
        /// This class is used to inject the window assignments.
        /// </summary>
        private class WindowScpiCreationInfo
        {
            /// <summary>
            /// The SCPI index and the window index are kept as two separate values, so a command's
            /// window number need not equal the window's position.
            /// </summary>
            public WindowScpiCreationInfo(int scpiIndex, int windowIndex)
            {
                ScpiIndex = scpiIndex;
                WindowIndex = windowIndex;
            }

      /// <summary>
      /// Set only through the constructor, so both indices stay fixed for the life of the object.
      /// </summary>
      public int ScpiIndex { get; private set; }
      public int WindowIndex { get; private set; }
        }

        /// <summary>
        /// Retrieves a reference level step for RPG.
        /// </summary>
        public class ReferenceLevelStepProvider : INumericStepProvider<double>
        {
            /// <summary>
            /// Constructor for ReferenceLevelStepProvider
            /// </summary>
            /// <param name="data">Data dictionary holding the scale parameters.</param>
            /// <param name="scalePerDivisionKey">Key of scale to per division.</param>
            /// <param name="multiplier">Factor applied to the scale per division.</param>
            public ReferenceLevelStepProvider(IDataDictionary data, String scalePerDivisionKey, double multiplier)
            {
                // The per-division value is read from data on every call, not captured here, so
                // later scale changes affect the step size at once.
                _data = data;
                _multiplier = multiplier;
        _scalePerDivisionKey = scalePerDivisionKey;
      }

            /// <summary>
            /// Called when a RPG value will be changed through the front panel RPG.
            /// </summary>
            /// <param name="curValue">current value in the dialog</param>
            /// <param name="count">Counting number of steps.</param>
            /// <returns>The new reference level value.</returns>
            public double GetNextValue(double curValue, int count)
            {
                // return NaN if the input value is NaN. It will take care of RPG behavior when we press RPG control key.
                if (double.IsNaN(curValue))
                    return curValue;

                // The step follows the graph's current per-division setting scaled by _multiplier.
                // With a multiplier of 0.1 and 10 per division, each click moves 1.0.
                double delta = _multiplier * (double)_data.SafeGet<IParameter>(_scalePerDivisionKey).Value;
                
        // instead of having the the stepcount as the same as the scale/div,
        // set the stepcount around 0.1dB
        if (delta < 0.1)
          delta = .1;

        // A negative count lowers the level. A count of -3 with delta 1.0 subtracts 3.0.
        return curValue + count * delta;
            }

            IDataDictionary _data;
            double _multiplier;
            string _scalePerDivisionKey;
        }

  /// <summary>
  /// Class that makes the Y-scale Per Division RPG change by .1 less than 
  /// 1 and by 1 greater than 1.  It mimics the behavior of the Spectrum Analysis
  /// app's Y-scale per Div. RPG
  /// </summary>
  public class YScalePerDivisionRpgProvider : INumericStepProvider<double>
  {
    #region INumericStepProvider<double> Members

    public double GetNextValue(double curVal, int stepCount)
    {
      // A stepCount of zero takes the decreasing branch. Above 1 it still rounds up, so 2.5 with
      // zero steps returns 3.
      if (stepCount > 0) // curVal increasing
      {
        // Round(10 * (1 - curVal)) counts how many 0.1 steps are left before reaching 1. For 0.7
        // that is 3.
        if (curVal < 1) // Need to round off to nearest tenth for step size of .1 < 1
        {
          // The requested steps all fit below or at 1. For 0.7 and 2 steps this returns 0.9.
          if (Math.Round(10.0 * (1.0 - curVal)) >= stepCount)
          {
            return (curVal + (.1 * stepCount));
          }
          else
          {
            // The steps overshoot 1, so the first ones are spent in tenths up to 1 and the rest in
            // whole units. For 0.7 and 5 steps: 3 tenths reach 1.0, then 2 whole steps give 5 + 1
            // - 3 = 3.
            return (((double)stepCount) + 1 - Math.Round(10.0 * (1.0 - curVal)));
          }
        }
        else // curVal >= 1
        {
          // Floor snaps a fractional value onto the whole-number grid before stepping. For 2.5 and
          // 1 step this returns 3.
          return (Math.Floor(curVal) + (double)stepCount);
        }
      }
      else // curVal decreasing or 0
      {
        if (curVal > 1) // Need to round off to nearest whole number for standard step size of 1 for values > 1
        {
          // Ceiling snaps a fractional value upward before stepping down. For 2.5 and -1 step this
          // returns 2.
          if (Math.Ceiling(curVal) + (double)stepCount > 0) // Make sure that calculated value doesn't go to or below 0 since can not have 0 per div
          {
            return (Math.Ceiling(curVal) + (double)stepCount);
          }
          else // Make calculated value 1 and continue subtracting .1 steps so don't have gap of .1 between 1 div per div and 9 div per div
          {
            // The whole steps that would reach 0 or below carry on in tenths from 1. For 3 and -4:
            // Ceiling(3) - 4 = -1, so the result is 1 + 0.1 * (-1 - 1) = 0.8, following the path
            // 2, 1, 0.9, 0.8.
            return (1.0 + (.1 * (Math.Ceiling(curVal) + (double)stepCount - 1)));
          }
        }
        else // curVal <= 1; no rounding necessary since standard step size of .1 below 1
        {
          // At or below 1 every step is 0.1. For 0.5 and -2 this returns 0.3. Repeated tenths can
          // pick up binary floating-point residue such as 0.30000000000000004.
          return (curVal + (.1 * stepCount));
        }
      }
    }
    #endregion
  }

  /// <summary>
  /// Class that changes RPG PDivision in steps of a tenth of the current value.
  /// </summary>
    public class ScalePdivRpgProvider : INumericStepProvider<double>
    {
        /// <summary>
        /// Constructor for ScalePdivRpgProvider
        /// </summary>
        /// <param name="state">Data dictionary.</param>
        public ScalePdivRpgProvider(IDataDictionary state)
        {
        }

        /// <summary>
        /// Called when a RPG per division value will be changed through the front panel RPG.
        /// </summary>
        /// <param name="curVal">current per division value in the dialog</param>
        /// <param name="numTicks">Counting number of steps.  If negative RPG was decremented.</param>
        /// <returns>The new per division value.</returns>
        public double GetNextValue(double curVal, int numTicks)
        {
            // The step is relative to the value before the move, not compounded per tick. From 10,
            // 3 ticks give 13, and -1 tick gives 9.
            double stepVal = curVal / 10.0; // per division RPG changes in 10th's; if the PDIVISION is .1, the steps are 10ths of this value; if it's 10, the steps are 10ths of this value and so on.
            // A numTicks of -10 yields exactly 0, because delta then equals -curVal.
            double delta = numTicks * (stepVal); // steps are 1/10 the current value
            return curVal + delta;
        }
    }
  }
}
