/*
 * Keeps burst-range and per-burst enable parameters of a flexible capture measurement consistent
 * whenever the dependency resolver runs, and provides a growable array segment. Each dep-info
 * class wraps one parameter from the data dictionary and passes the base class a list of superior
 * dep-info types. When adjusted, it reads sibling parameters by key and either clamps its own
 * value or rewrites a 45-element boolean array. A separate class copies array elements from a
 * source to a target, and the segment class grows by resizing and then writing at the old end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Agilent.TMFramework;
using BriroDor.Data;
using BriroDor.Vsa;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using Agilent.Common.MemoryManager;

using BriroDor.Physics;
using Common.DR;
using BriroDor.MacUtilities;
using Agilent.Common;
using Agilent.TMFrameworkInternal;
using Keysight.SA.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
   /// <summary>
   /// Rewrites TxPowerBurstStateArray from the start burst, stop burst and TXP Enable parameters,
   /// so each element says whether its burst lies in the selected range.
   /// </summary>
   public class TxPowerBurstStateDepInfo:ParameterArrayDepInfo
   {
      /// <summary>
      /// Lists the dep-info types this one depends on, given to the base constructor together with
      /// the wrapped array.
      /// </summary>
      static private Type[] m_superiors = new Type[3] {typeof(TxPowerStartBurstDepInfo),
         typeof(TxPowerStopBurstDepInfo), typeof(TxPowerEnableDepInfo)};

      public TxPowerBurstStateDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray"), data, m_superiors)
      {
      }
      public override void Adjust()
      {
         // Nothing is recomputed when the resolver has no instigator, so the array keeps whatever
         // values it already holds.
         if (_dependencyResolver.Instigator == null)
         {
            return;
         }

         IIntParameter txPowerStartBurst = _data.SafeGet("TxPowerStartBurst") as IIntParameter;
         IIntParameter txPowerStopBurst = _data.SafeGet("TxPowerStopBurst") as IIntParameter;

         IBooleanParameterArray txPowerBurstStateArray = _data.SafeGet("TxPowerBurstStateArray") as IBooleanParameterArray;
         IBooleanParameter txPowerEnable = _data.SafeGet("TXP Enable") as IBooleanParameter;

         if (txPowerEnable.Value)
         {
            for (int i = 0; i < 45; i++)
            {
               // Element i stands for burst i + 1, and the range is inclusive at both ends: with
               // start 3 and stop 5, elements 2, 3 and 4 become true and every other element
               // becomes false.
               int availableBurstIndex = i + 1;

               if (availableBurstIndex < txPowerStartBurst.Value || availableBurstIndex > txPowerStopBurst.Value)
               {
                  txPowerBurstStateArray[i].Value = false;
               }
               else
               {
                  txPowerBurstStateArray[i].Value = true;
               }
            }
         }
         else
         {
            // When TXP Enable is off, all 45 elements are cleared whatever the start and stop
            // bursts are.
            for (int i = 0; i < 45; i++)
            {
               txPowerBurstStateArray[i].Value = false;
            }
         }

      }

   }

   /// <summary>
   /// Works the same way as the TX power version, but uses the TXOutput start and stop bursts, with
   /// SEM Enable as the switch.
   /// </summary>
   public class TxOutputBurstStateDepInfo : ParameterArrayDepInfo
   {
      static private Type[] m_superiors = new Type[3] {typeof(TOSpecStartBurstDepInfo),
         typeof(TOSpecStopBurstDepInfo), typeof(SEMEnableDepInfo)};

      public TxOutputBurstStateDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameterArray>("TXOutputBurstStateArray"), data, m_superiors)
      {
      }

      public override void Adjust()
      {
         if (_dependencyResolver.Instigator == null)
         {
            return;
         }

         IIntParameter txOutputStartBurst = _data.SafeGet("TXOutputStartBurst") as IIntParameter;
         IIntParameter txOutputStopBurst = _data.SafeGet("TXOutputStopBurst") as IIntParameter;

         IBooleanParameterArray txOutputBurstStateArray = _data.SafeGet("TXOutputBurstStateArray") as IBooleanParameterArray;
         IBooleanParameter txOutputEnable = _data.SafeGet("SEM Enable") as IBooleanParameter;

         if (txOutputEnable.Value)
         {
            for (int i = 0; i < 45; i++)
            {
               int availableBurstIndex = i + 1;

               if (availableBurstIndex < txOutputStartBurst.Value || availableBurstIndex > txOutputStopBurst.Value)
               {
                  txOutputBurstStateArray[i].Value = false;
               }
               else
               {
                  txOutputBurstStateArray[i].Value = true;
               }
            }
         }
         else
         {
            for (int i = 0; i < 45; i++)
            {
               txOutputBurstStateArray[i].Value = false;
            }
         }
      }

   }

   /// <summary>
   /// Wraps EVMStartBurst and keeps it no higher than List Seq Number of Bursts, which
   /// BurstsNumDepInfo governs.
   /// </summary>
   public class ModStartBurstDepInfo : DataObjDepInfo
   {
      static private Type[] m_superiors = new Type[1] { typeof(BurstsNumDepInfo) };

      public ModStartBurstDepInfo(IDataDictionary data)
         : base((IParameter)data.SafeGet<IIntParameter>("EVMStartBurst"), data, m_superiors)
      {

      }
      /// <summary>
      /// Only the upper bound is enforced: with EVMStartBurst 12 and a burst count of 10, the start
      /// becomes 10, while low values are left as they are.
      /// </summary>
      public override void FirstChange()
      {
         IIntParameter listBurstCount = _data.SafeGet("List Seq Number of Bursts") as IIntParameter;

         IIntParameter candidate = (IIntParameter)_externalObj;

         if (candidate.Value > listBurstCount.Value)
         {
            candidate.Value = listBurstCount.Value;
         }
      }
      /// <summary>
      /// Applies the same clamp as FirstChange, but only when the resolver has an instigator.
      /// </summary>
      public override void Adjust()
      {
         if (_dependencyResolver.Instigator == null)
         {
            return;
         }
         IIntParameter listBurstCount = _data.SafeGet("List Seq Number of Bursts") as IIntParameter;

         IIntParameter candidate = (IIntParameter)_externalObj;

         if (candidate.Value > listBurstCount.Value)
         {
            candidate.Value = listBurstCount.Value;
         }
      }
   }

   /// <summary>
   /// Wraps EVMStopBurst and depends on both the burst count and the start-burst dep-info, so it
   /// can keep the stop between the start and the count.
   /// </summary>
   public class ModStopBurstDepInfo : DataObjDepInfo
   {
      static private Type[] m_superiors = new Type[2] { typeof(BurstsNumDepInfo),typeof(ModStartBurstDepInfo) };

      public ModStopBurstDepInfo(IDataDictionary data)
         : base((IParameter)data.SafeGet<IIntParameter>("EVMStopBurst"), data, m_superiors)
      {

      }
      public override void FirstChange()
      {
         IIntParameter listBurstCount = _data.SafeGet("List Seq Number of Bursts") as IIntParameter;

         IIntParameter modStartBurst = _data.SafeGet("EVMStartBurst") as IIntParameter;
         IIntParameter candidate = (IIntParameter)_externalObj;
         // Because of the else-if, the raise to the start burst is skipped whenever the upper
         // clamp applies: with start 8, count 6 and stop 9, the stop becomes 6. With start 4,
         // count 10 and stop 2, the stop becomes 4.
         if (candidate.Value > listBurstCount.Value)
         {
            candidate.Value = listBurstCount.Value;
         }
         else if (candidate.Value < modStartBurst.Value)
         {
            candidate.Value = modStartBurst.Value;
         }
      }
      public override void Adjust()
      {
         if (_dependencyResolver.Instigator == null)
         {
            return;
         }

         IIntParameter listBurstCount = _data.SafeGet("List Seq Number of Bursts") as IIntParameter;

         IIntParameter modStartBurst = _data.SafeGet("EVMStartBurst") as IIntParameter;
         IIntParameter candidate = (IIntParameter)_externalObj;
         if (candidate.Value > listBurstCount.Value)
         {
            candidate.Value = listBurstCount.Value;
         }
         else if (candidate.Value < modStartBurst.Value)
         {
            candidate.Value = modStartBurst.Value;
         }
      }
   }

   /// <summary>
   /// Fills EVMBurstStateArray from EVMStartBurst, EVMStopBurst and EVM Enable, using the same
   /// inclusive i + 1 mapping as the TX power array.
   /// </summary>
   public class ModBurstStateDepInfo : ParameterArrayDepInfo
   {
      static private Type[] m_superiors = new Type[3] {typeof(ModStartBurstDepInfo),
         typeof(ModStopBurstDepInfo), typeof(EVMEnableDepInfo)};

      public ModBurstStateDepInfo(IDataDictionary data)
         : base(data.SafeGet<IBooleanParameterArray>("EVMBurstStateArray"), data, m_superiors)
      {
      }
      public override void Adjust()
      {
         if (_dependencyResolver.Instigator == null)
         {
            return;
         }

         IIntParameter modStartBurst = _data.SafeGet("EVMStartBurst") as IIntParameter;
         IIntParameter modStopBurst = _data.SafeGet("EVMStopBurst") as IIntParameter;

         IBooleanParameterArray modBurstStateArray = _data.SafeGet("EVMBurstStateArray") as IBooleanParameterArray;

         IBooleanParameter modEnable = _data.SafeGet("EVM Enable") as IBooleanParameter;

         if (modEnable.Value)
         {
            for (int i = 0; i < 45; i++)
            {
               int availableBurstIndex = i + 1;

               if (availableBurstIndex < modStartBurst.Value || availableBurstIndex > modStopBurst.Value)
               {
                  modBurstStateArray[i].Value = false;
               }
               else
               {
                  modBurstStateArray[i].Value = true;
               }
            }
         }
         else
         {
            for (int i = 0; i < 45; i++)
            {
               modBurstStateArray[i].Value = false;
            }
         }


      }

   }

   /// <summary>
   /// Registers SeqAnalyzerOpMode with the resolver. It has no superiors and no Adjust override.
   /// </summary>
   class SeqAnalyzerOpModeDepInfo : DataObjDepInfo
   {
      public SeqAnalyzerOpModeDepInfo(IDataDictionary data)
         : base((IParameter)data.SafeGet<IEnumParameter>("SeqAnalyzerOpMode"), data)
      {
      }
   }

   class SeqAnAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
   {
      public SeqAnAbortAndRestartDepInfo(IMeasurement meas, Type[] superiors)
         : base(meas, superiors)
      {
      }

      /// <summary>
      /// The measurement's SequenceParameterChanged flag is set before the base abort-and-restart
      /// logic runs, so the flag is already raised during that step.
      /// </summary>
      public override void Adjust()
      {
         ((FlexibleCaptureMeasurement)_theMeas).SequenceParameterChanged = true;
         base.Adjust();
      }

   }

   /// <summary>
   /// Copies an element from a source parameter array into the same index of a target array when
   /// that source element first changes.
   /// </summary>
   public class ParameterArraySyncDepInfo : ParameterArrayDepInfo
   {
      IParameterArray m_srcParamArray;
      IParameterArray m_targetParamArray;
      /// <summary>
      /// The base is built on the source key with an empty superiors list, so this sync depends on
      /// no other dep-info types.
      /// </summary>
      public ParameterArraySyncDepInfo(IDataDictionary data, string srcParamKey, string targetParamKey, string name)
         : base(data, srcParamKey, new string[0], name)
      {
         m_srcParamArray = data.SafeGet(srcParamKey) as IParameterArray;
         m_targetParamArray = data.SafeGet(targetParamKey) as IParameterArray;
      }

      public override void ElementFirstChanged(int index)
      {
         // An index past the target's last element is ignored, so a source longer than the target
         // copies only the overlapping indices.
         if (index > m_targetParamArray.Size - 1)
         {
            return;
         }
         // Enum array elements are cast to int before assignment. Other array types are copied as
         // their value unchanged.
         if (m_srcParamArray is IEnumParameterArray)
         {
            m_targetParamArray[index].Value = (int)m_srcParamArray[index].Value;
         }
         else
         {
            m_targetParamArray[index].Value = m_srcParamArray[index].Value;
         }
      }

   }

   /// <summary>
   /// Builds up an ArraySegmentEx by appending, and each append resizes the segment to its new
   /// total length.
   /// </summary>
   public class FlexCapArraySegment<T> : ArraySegmentEx<T>
   {
      public FlexCapArraySegment()
      {

      }
      public void ResetArray()
      {
         Resize(0); // clears out all the elements
      }

      public void Add(T newValue)
      {
         // The length is saved before Resize because Resize changes Length, and the new value
         // belongs at the old end.
         int currentLength = Length;
         Resize(Length + 1);   // expand the array by one
         this[currentLength] = newValue;  // and add the single value
      }
      public void Add(ArraySegmentEx<T> newValueArray)
      {
         // For example, a segment of length 4 given 3 new values is resized to 7, and the new
         // values land at indices 4 to 6.
         int currentLength = Length;
         Resize(Length + newValueArray.Length);  // expand the current array to hold the size it needs with these new values added
         newValueArray.CopyTo(this, currentLength);    // and copy the whole new set of them in at once
      }
      public void Add(T[] newValueArray)
      {
         // Works like the segment overload, but copies a plain array in with CopyFrom at the saved
         // offset.
         int currentLength = Length;
         Resize(Length + newValueArray.Length);  // expand the current array to hold the size it needs with these new values added
         CopyFrom(newValueArray, currentLength);    // and copy the whole new set of them in at once
      }
   } // class  FlexCapArraySegment - dynamically sizeable version of the ArraySegmentEx class
}
