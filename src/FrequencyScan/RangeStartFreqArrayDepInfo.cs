/*
 * Keeps scan-range start frequencies from falling below the stop of the active range beneath them,
 * and checks changed starts against the minimum span. When a stop frequency changes, Adjust walks
 * upward from the range in the shared static AdjustIndex. It carries the stop of the latest active
 * range and raises the start of each active next range that lies below it.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using static BriroDor.Names;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Display;
using Agilent.SAPhysics;


namespace BriroDor.Measurements.FrequencyScan
{
   public class RangeStartFreqArrayDepInfo : ParameterArrayDepInfo
   {
      #region Private Properties
      private IBooleanParameterArray m_rangeState;
      private FreqScanMeasurement m_meas;
      private IFrequencyParameterArray m_rangeStartFreq;
      private IFrequencyParameterArray m_rangeStopFreq;

      // Do no judge any coupled parameter in the dependency. 
      private readonly static Type[] _sup = new Type[] { typeof(RangeStateArrayDepInfo) };
      #endregion
      #region Public Static Properties
      /// <summary>
      /// Static, so every instance shares one value; Adjust reads it as the range to start walking
      /// from.
      /// </summary>
      public static int AdjustIndex { get; set; }    // record the highest level of the changed stopfreq range  
      #endregion

      #region Constructors
      public RangeStartFreqArrayDepInfo(IDataDictionary info, IMeasurement meas)
          : base((IFrequencyParameterArray)info[NameStrings.RangeStartFreq], info, _sup)
      {
         m_meas = (FreqScanMeasurement)meas;

         m_rangeState = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeState);
         m_rangeStartFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq);
         m_rangeStopFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq);
      }
      #endregion

      #region DepInfo Virtual Function Overrides

      public override void ElementFirstChanged(int indexThatChanged)
      {
         // Runs the span checks only for the element that changed.
         this.CheckSetMinSpan(indexThatChanged);
      }

      public override void Adjust()
      {
         // Nothing is pushed when the resolver reports no instigator.
         if (this.Instigator == null) return;
         // set original startfrequency
         double maxFreq = m_rangeStopFreq[AdjustIndex].Value;
         // Stops one before the last range because each step looks at range i + 1. Example: range
         // 0 active with stop 100 MHz, range 1 inactive, range 2 active with start 50 MHz,
         // AdjustIndex 0. The carried 100 MHz passes the inactive range and raises range 2's start
         // to 100 MHz.
         for (int i = AdjustIndex; i < (RangeParameterStateFactory.numberOfRanges - 1); ++i)
         {
            // Only active ranges update the carried stop; the starting range's stop is the initial
            // value whether or not it is active.
            if (m_rangeState[i].Value)
            {
               maxFreq = m_rangeStopFreq[i].Value;
            }
            // For each state beginning with the state that had its stopfrequency changed, determine if that value for the array needs to be changed.       
            if (m_rangeState[i + 1].Value && maxFreq > m_rangeStartFreq[i + 1].Value)
            {
               m_rangeStartFreq[i + 1].Value = maxFreq;
               CheckSetMinSpan(i + 1);
            }
         }
      }
      #endregion

      #region Public Methods
      /// <summary>
      /// Always applies the minimum span for this index under this class's name. The span checks
      /// against the set frequency below and above run only for an active range.
      /// </summary>
      public void CheckSetMinSpan(int indexThatChanged)
      {
         RangeUtilities.SetMinSpanIfNeeded(this._data, indexThatChanged, typeof (RangeStartFreqArrayDepInfo).Name);
         if (m_rangeState[indexThatChanged].Value)
         {
             RangeUtilities.CheckSpanBelowSetFreq(this._data, indexThatChanged);
             RangeUtilities.CheckSpanAboveSetFreq(this._data, indexThatChanged);
         }
      }
      #endregion
   }
}
