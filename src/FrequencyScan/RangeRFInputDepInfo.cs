/*
 * Limits a scan range's start and stop frequency to the span of the RF input port it uses. The
 * per-range class reads the overall frequency limits and the second port's upper limit once, at
 * construction. Adjust always applies the overall limits. FirstChange picks limits by port and,
 * for the second port, posts a settings-conflict error when the stop is already above that port's
 * limit. The array class only wraps the whole input array.
 */
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using static BriroDor.Names;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA;
using Agilent.SAPhysics;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.FrequencyScan
{
   public class RangeRFInputDepInfo : DataObjDepInfo
   {
      #region Private Properties
       private IFrequencyParameter m_rangeStartFreq;
       private IFrequencyParameter m_rangeStopFreq;
       private IEnumParameter m_rangeRFInput;
       private IEnumParameter m_calSignal;
       private double m_maxFreq;
       private double m_minFreq;
       private double maxInput2Freq;
       private ISAResourceManager m_resources;
       private ISAResourceManagerFactory factory;
      #endregion

      #region Constructors
      /// <summary>
      /// The base gets an empty dependency name list and the indexed input name.
      /// </summary>
      public RangeRFInputDepInfo(IDataDictionary info, int index)
          : base(((IEnumParameterArray)info[NameStrings.RangeInput])[index], new string[] { }, NameStrings.RangeInput + "[" + index.ToString() + "]")
      {
         m_rangeStartFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStartFreq])[index];
         m_rangeStopFreq = ((IFrequencyParameterArray)info[NameStrings.RangeStopFreq])[index];
         m_rangeRFInput = ((IEnumParameterArray)info[NameStrings.RangeInput])[index];
         m_calSignal = (IEnumParameter)info["Input Aref"];
         // The resource manager supplies only the message text of the error posted in FirstChange.
         factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
         m_resources = factory.GetResourceManager("EMIReceiver");
         System.Collections.Hashtable rbwPlatform = info.SafeGet<System.Collections.Hashtable>(NameStrings.PlatformDatabase);
         m_maxFreq = (double)rbwPlatform["FreqMax"];
         m_minFreq = (double)rbwPlatform["FreqMin"];
         maxInput2Freq = (double)rbwPlatform[NameStrings.RFPreselFreqRangePort2];
      }
      #endregion

      #region DepInfo Virtual Function Overrides
      /// <summary>
      /// Restores the overall limits regardless of the port or calibrator state.
      /// </summary>
      public override void Adjust()
      {
          SetFreqMinMaxValue();
      }
      public override void FirstChange()
      {
          // While the calibration signal is on, the limits are left exactly as they are.
          if ((RFCalibrator)m_calSignal.Value != RFCalibrator.OFF) 
          {
              return;
          }
          if ((RfInputPort)m_rangeRFInput.Value == RfInputPort.Input1)
          {
              SetFreqMinMaxValue();                    
          }
          else
          {
              if (m_rangeStopFreq.Value > maxInput2Freq)
              {
                  var ms = InstrumentServiceProvider.GetService<IMessageService>();
                  ms.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.FreqGreater1GHzUnavailable"));
              }
              // The 10 Hz offsets keep start below stop: with a port limit F, start may reach F -
              // 10 and stop must stay at least the minimum + 10. These limits are set even after
              // the error is posted.
              m_rangeStartFreq.SafeSetMinMaxValue(m_minFreq, maxInput2Freq - 10.0);
              m_rangeStopFreq.SafeSetMinMaxValue(m_minFreq + 10.0, maxInput2Freq);
          }
      }
      #endregion

      #region Private Properties
      private void SetFreqMinMaxValue()
      {
          // Same 10 Hz gap, measured against the overall maximum.
          m_rangeStartFreq.SafeSetMinMaxValue(m_minFreq, m_maxFreq - 10.0);
          m_rangeStopFreq.SafeSetMinMaxValue(m_minFreq + 10.0, m_maxFreq);
      }
      #endregion
   }

   /// <summary>
   /// Adds no behavior to ParameterArrayDepInfo; it only passes the input array to the base.
   /// </summary>
   public class RangeRFInputArrayDepInfo : ParameterArrayDepInfo
   {
       public RangeRFInputArrayDepInfo(IDataDictionary info)
           : base((IEnumParameterArray)info[NameStrings.RangeInput])
       {

       }
   }
}
