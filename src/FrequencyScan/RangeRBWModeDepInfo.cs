/*
 * Keeps the per-range RBW settings of a frequency scan consistent. One class resets a range's RBW
 * mode flag on preset. The other keeps a range's MAM RBW and MAM RBWX values in step with the EMC
 * standard, the RBW shape and the filter bandwidth type, along with their allowed value lists,
 * their limits and the RBW display format. Both are built per range index and driven by the
 * dependency resolver through FirstChange and Adjust. Values move between RBW and RBWX by position
 * in lookup tables read from the platform database, so those tables are used as aligned by index.
 * At the end of each Adjust, RBWX is snapped to its list and RBW is derived from it again.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using static BriroDor.Names;
using EmcStandard = BriroDor.Types.EmcStandard;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Display;
using BriroDor.GPSA;
using Keysight.Ccl.Api.UI;
using Acme.SA.Measurements.FrequencyScan;

namespace BriroDor.Measurements.FrequencyScan
{
   /// <summary>
   /// Dependency object for the RBW mode flag of one scan range. The base gets that array element,
   /// the names it depends on (the same element, MAM activity and the EMC standard) and its own
   /// indexed name, e.g. the RBW mode name followed by "[2]" for range 2.
   /// </summary>
   public class RangeRBWModeDepInfo : DataObjDepInfo
   {
      #region Private Properties
       private IBooleanParameter m_rangeRbwMode;
       private IBooleanParameter m_mamActive;
      #endregion

      #region Constructors
      public RangeRBWModeDepInfo(IDataDictionary info, int index)
         : base(((IBooleanParameterArray)info[NameStrings.RangeRBWMode])[index],
         new string[] { NameStrings.RangeRBWMode + "[" + index.ToString() + "]", NameStrings.MAMActive, NameStrings.EmcStandard }, NameStrings.RangeRBWMode + "[" + index.ToString() + "]")
      {
         m_rangeRbwMode = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode)[index];
         m_mamActive = info.SafeGet<IBooleanParameter>(NameStrings.MAMActive);
      }

      #endregion

      #region DepInfo Virtual Function Overrides
      /// <summary>
      /// Acts only when a preset event started the change: the range's RBW mode is then enabled and
      /// set to true whatever it was before. Any other instigator, or none, leaves it untouched.
      /// </summary>
      public override void Adjust()
      {
         DependencyInfo dep = _dependencyResolver.Instigator;
         if (dep == null) return;
         if (dep is PresetEventDepInfo)
         {
             m_rangeRbwMode.Enabled = true;
             m_rangeRbwMode.Value = true;
         }
      }
      #endregion

   }

   /// <summary>
   /// Dependency object whose target is element index of the MAM RBW array. The long name list
   /// registers every per-range parameter of the same index, plus several dependency object types
   /// by class name, so a change to any of them can lead the resolver to call Adjust here.
   /// </summary>
   public class RangeRBWMAMDepInfo : DataObjDepInfo
   {
       #region Private Properties
       /// <summary>
       /// Range index, passed to the EMI helpers together with data.
       /// </summary>
       int m_index;
       IDataDictionary data;
       IBooleanParameter m_rangeRbwMode;
       /// <summary>
       /// MAM RBW element of this range; it is derived from RBWX by table position.
       /// </summary>
       IFrequencyParameter m_rangeRbw;
       /// <summary>
       /// MAM RBWX element of this range. Its list is always a 3 dB table: the platform one without
       /// a standard, or a CISPR or MIL one, chosen in SelectRbwEntryQuantizer.
       /// </summary>
       IFrequencyParameter m_rangeRbwx;

       IEnumParameter m_rbwShape;
       IEnumParameter m_rbwFilterBW;
       IFrequencyParameter m_rangeCentFreq, m_rangeStartFreq, m_rangeStopFreq;
       IEnumParameter m_emcStd;
       // Resolution Bandwidth Arrays
       private Double[] m_rbw3dBTable;
       /// <summary>
       /// These tables and the 3 dB table are used as aligned by position: an index found in one
       /// table is used to read another.
       /// </summary>
       private Double[] m_rbw6dBTable;
       private Double[] m_rbwNoiseTable;
       private Double[] m_rbwImpulseTable;
       private Double[] m_rbwFlattopTable;
       #endregion

       #region Constructors
       public RangeRBWMAMDepInfo(IDataDictionary info, int index)
           : base(((IFrequencyParameterArray)info[NameStrings.RangeMAMRBW])[index],
               new string[] { NameStrings.RangeCentFreq + "[" + index.ToString() + "]", NameStrings.RangeSpan + "[" + index.ToString() + "]",
               NameStrings.RangeStartFreq + "[" + index.ToString() + "]", NameStrings.RangeStopFreq + "[" + index.ToString() + "]",
               NameStrings.RangeRBW + "[" + index.ToString() + "]", NameStrings.RangeRBWMode + "[" + index.ToString() + "]", NameStrings.RangeRBWX + "[" + index.ToString() + "]",
               NameStrings.RangeStepMode + "[" + index.ToString() + "]", NameStrings.RangeStep + "[" + index.ToString() + "]", NameStrings.RangeScanPointsMode + "[" + index.ToString() + "]",
               NameStrings.RangeScanPoints + "[" + index.ToString() + "]", NameStrings.RangeAutoStepMode + "[" + index.ToString() + "]", NameStrings.RangePPRBW + "[" + index.ToString() + "]",
               NameStrings.RangeLogPercent + "[" + index.ToString() + "]", 
               typeof(RbwFilterBWDepInfo).Name, typeof(MAMDetectorTypeDepInfo).Name, typeof(EmcStandardDepInfo).Name,
               typeof(RangeStartFreqDepInfo).Name, typeof(RangeStopFreqDepInfo).Name,
               typeof(RangeStepDepInfo).Name, typeof(StepTimeControlDepInfo).Name, typeof(RangeStepModeDepInfo).Name, typeof(ScanTypeDepInfo).Name,
               typeof(RangeScanPointsDepInfo).Name, typeof(RangeScanPointsModeDepInfo).Name, typeof(RangeAutoStepRulesArrayDepInfo).Name,
               typeof(RangePPRBWDepInfo).Name, typeof(RangeLogPercentDepInfo).Name}
               , NameStrings.RangeMAMRBW + "[" + index.ToString() + "]")
       {
           m_index = index;
           data = info;
           m_rangeRbw = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBW)[index];
           m_rangeRbwx = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeMAMRBWX)[index];
           m_rangeRbwMode = info.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode)[index];

           // Shape and filter bandwidth type are not indexed by range and are looked up by literal
           // names.
           m_rbwShape = info.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
           m_rbwFilterBW = info.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
           m_rangeCentFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeCentFreq)[index];
           m_rangeStartFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStartFreq)[index];
           m_rangeStopFreq = info.SafeGet<IFrequencyParameterArray>(NameStrings.RangeStopFreq)[index];
           m_emcStd = info.SafeGet<IEnumParameter>(NameStrings.EmcStandard);
           // Each table entry is cast straight to double[]; the five tables are read once here and
           // reused by every later sync.
           System.Collections.Hashtable rbwPlatform = info.SafeGet<System.Collections.Hashtable>(NameStrings.PlatformDatabase);
           m_rbw3dBTable = (Double[])rbwPlatform[NameStrings.RbwSetTenPercent];
           m_rbw6dBTable = (Double[])rbwPlatform[NameStrings.RbwSixdBTable];
           m_rbwNoiseTable = (Double[])rbwPlatform[NameStrings.RbwNoiseTable];
           m_rbwImpulseTable = (Double[])rbwPlatform[NameStrings.RbwImpulseTable];
           m_rbwFlattopTable = (Double[])rbwPlatform[NameStrings.RbwFlattopTable];
           // Hooks the base's data-touched event once all the references above are in place.
           base.ConnectDataTouchedEvent();
       }
       #endregion

       #region DepInfo Virtual Function Overrides
       /// <summary>
       /// On the first change, RBW mode is turned off, RBWX is taken from the current RBW and the
       /// format is set. Adjust then runs the full sync and sets the format again after
       /// quantization may have changed RBW.
       /// </summary>
       public override void FirstChange()
       {
           m_rangeRbwMode.Value = false;
           SyncRbwToRbwX();
           AdjustDisplayFormat();
           Adjust();
       }
       public override void Adjust()
       {
           // Center is recomputed from start and stop, e.g. start 30e6 and stop 1e9 give 515e6.
           m_rangeCentFreq.Value = (m_rangeStopFreq.Value + m_rangeStartFreq.Value) / 2;
           // Order matters. RBWX is first taken from the current RBW. SelectRbwEntryQuantizer then
           // installs the new lists, snaps RBWX and derives RBW from it. Only then is the format
           // chosen from the final RBW.
           SyncRbwToRbwX();
           SelectRbwEntryQuantizer();
           AdjustDisplayFormat();
       }
       #endregion

       #region Private Methods
       /// <summary>
       /// Chooses the RBW format string. With an EMC standard, MIL always uses {0:A1}Hz, and any
       /// other standard uses {0:A2}Hz only for exactly 120000.0. Without a standard, Gaussian 3 dB
       /// or flat-top use A1 from 4e6 upward and A2 below, and every other case uses A3. Example:
       /// no standard, Gaussian 3 dB, RBW 1e6 gives A2.
       /// </summary>
       private void AdjustDisplayFormat()
       {
           EmcStandard standard = (EmcStandard)m_emcStd.Value;
           if (standard != EmcStandard.NONE)
           {
               if (standard == EmcStandard.MIL) m_rangeRbw.FormatString = "{0:A1}Hz";
               else
               {
                   // Exact floating-point equality: only a stored value of 120000.0 gets the A2
                   // format.
                   if (m_rangeRbw.Value == 120000.0) m_rangeRbw.FormatString = "{0:A2}Hz";
                   else m_rangeRbw.FormatString = "{0:A1}Hz";
               }
               return;
           }
           if (((RbwShape)m_rbwShape.Value == RbwShape.Gaussian && (RbwFilterBw)m_rbwFilterBW.Value == RbwFilterBw.UserDef3dB)
               || (RbwShape)m_rbwShape.Value == RbwShape.FlatTop)
           {
               if (m_rangeRbw.Value >= 4e6) m_rangeRbw.FormatString = "{0:A1}Hz";
               else m_rangeRbw.FormatString = "{0:A2}Hz";
           }
           else
           {
               m_rangeRbw.FormatString = "{0:A3}Hz";
           }
       }
       /// <summary>
       /// Derives RBWX from RBW. Under an EMC standard, the shared helper does it for this index.
       /// For a Gaussian shape, RBW's position in the table of the current filter type is looked
       /// up, and the 3 dB entry at that position becomes RBWX. For flat-top, RBW is snapped with
       /// its own quantizer and copied. Any other shape leaves both values alone.
       /// </summary>
       private void SyncRbwToRbwX()
       {
           EmcStandard standard = (EmcStandard)m_emcStd.Value;
           if (standard != EmcStandard.NONE)
           {
               ScanTableMAMStateHelpers.SetRbwToRbwxForEmi(data, m_index);
           }
           else
           {
               if ((RbwShape)m_rbwShape.Value == RbwShape.Gaussian)
               {
                   // Stays 0 when the filter type is none of the four cases, so RBWX then becomes
                   // the first 3 dB entry.
                   int index = 0;
                   switch ((RbwFilterBw)m_rbwFilterBW.Value)
                   {
                       case (RbwFilterBw)RbwFilterBw.UserDef3dB:
                           index = RbwStepProvider.GetIndexOfRbwTable(m_rbw3dBTable, m_rangeRbw.Value);
                           break;
                       case (RbwFilterBw)RbwFilterBw.UserDef6dB:
                           index = RbwStepProvider.GetIndexOfRbwTable(m_rbw6dBTable, m_rangeRbw.Value);
                           break;
                       case (RbwFilterBw)RbwFilterBw.NoiseBw:
                           index = RbwStepProvider.GetIndexOfRbwTable(m_rbwNoiseTable, m_rangeRbw.Value);
                           break;
                       case (RbwFilterBw)RbwFilterBw.CISPR_Pulsed:
                           index = RbwStepProvider.GetIndexOfRbwTable(m_rbwImpulseTable, m_rangeRbw.Value);
                           break;
                   }
                   SetRbwToRbwX(index);
               }
               else if ((RbwShape)m_rbwShape.Value == RbwShape.FlatTop)
               {
                   // Uses the quantizer installed on RBW by the previous SelectRbwEntryQuantizer,
                   // since this runs before it in Adjust and FirstChange.
                   m_rangeRbw.Value = m_rangeRbw.EntryQuantizer.AdjustValue(m_rangeRbw.Value);
                   m_rangeRbwx.Value = m_rangeRbw.Value;
               }
           }
       }
       /// <summary>
       /// Inverse of SyncRbwToRbwX: RBWX's position is read from the 3 dB table and selects RBW
       /// from the table of the current filter type. Flat-top snaps RBWX and copies it to RBW. A
       /// Gaussian filter type outside the four cases, or any other shape, leaves RBW unchanged.
       /// </summary>
       private void SyncRbwxToRbw()
       {
           EmcStandard standard = (EmcStandard)m_emcStd.Value;
           if (standard != EmcStandard.NONE)
           {
               ScanTableMAMStateHelpers.SetRbwxToRbwForEmi(data, m_index);
           }
           else
           {
               if ((RbwShape)m_rbwShape.Value == RbwShape.Gaussian)
               {
                   int index = 0;
                   // The lookup is always in the 3 dB table because RBWX is kept on a 3 dB list.
                   // For example, if RBWX sits at position 5 with noise bandwidth, RBW becomes
                   // entry 5 of the noise table.
                   index = RbwStepProvider.GetIndexOfRbwTable(m_rbw3dBTable, m_rangeRbwx.Value);
                   switch ((RbwFilterBw)m_rbwFilterBW.Value)
                   {
                       case (RbwFilterBw)RbwFilterBw.UserDef3dB:
                           SetRbwxToRbw(m_rbw3dBTable, index, true);
                           break;
                       case (RbwFilterBw)RbwFilterBw.UserDef6dB:
                           SetRbwxToRbw(m_rbw6dBTable, index, false);
                           break;
                       case (RbwFilterBw)RbwFilterBw.NoiseBw:
                           SetRbwxToRbw(m_rbwNoiseTable, index, false);
                           break;
                       case (RbwFilterBw)RbwFilterBw.CISPR_Pulsed:
                           SetRbwxToRbw(m_rbwImpulseTable, index, false);
                           break;
                   }
               }
               else if ((RbwShape)m_rbwShape.Value == RbwShape.FlatTop)
               {
                   m_rangeRbwx.Value = m_rangeRbwx.EntryQuantizer.AdjustValue(m_rangeRbwx.Value);
                   m_rangeRbw.Value = m_rangeRbwx.Value;
               }
           }
       }
       /// <summary>
       /// Clamps the index into 0..Length-1 of the 3 dB table before reading it. For example, with
       /// 20 entries, 25 becomes 19 and -1 becomes 0.
       /// </summary>
       private void SetRbwToRbwX(int index)
       {
           if (index >= m_rbw3dBTable.Length - 1)
           {
               index = m_rbw3dBTable.Length - 1;
           }
           else if (index < 0)
           {
               index = 0;
           }
           m_rangeRbwx.Value = m_rbw3dBTable[index];
       }
       /// <summary>
       /// Clamps the index to 0..Length-compareNum and writes that table entry to RBW. For the 3 dB
       /// table the last two entries are out of reach: with 20 entries, index 19 becomes 17 there
       /// but stays 19 for the other tables.
       /// </summary>
       private void SetRbwxToRbw(double[] rbwTable, int index, bool isRbw3dB)
       {
           int compareNum = 1;
           if (isRbw3dB) compareNum = 3;
           if (index >= rbwTable.Length - compareNum)
           {
               index = rbwTable.Length - compareNum;
           }
           else if (index < 0)
           {
               index = 0; ;
           }
           m_rangeRbw.Value = rbwTable[index];
       }
       /// <summary>
       /// Rebuilds the value lists for RBWX and RBW, then derives RBW again. RBWX gets a 3 dB list:
       /// the platform table without a standard, the MIL table for MIL, or for CISPR one of three
       /// helper tables chosen by the current RBW. RBW gets the standard's table with limits 10 to
       /// 1e7, or otherwise the table and limits for flat-top or for the filter type.
       /// </summary>
       private void SelectRbwEntryQuantizer()
       {
           // Read again on each call; the EMC-specific tables below are taken from it by literal
           // key.
           System.Collections.Hashtable rbwPlatform = data.SafeGet<System.Collections.Hashtable>(NameStrings.PlatformDatabase);
           ExplicitSequenceProvider provider;
           EmcStandard std = (EmcStandard)m_emcStd.Value;
           if (std != EmcStandard.NONE)
           {
               if(std == EmcStandard.CISPR)
               {
                   double[] cisprRbwTable;
                   // The choice depends on exact RBW values: 200.0 or 9000.0 select the BandAB
                   // helper table, 120000.0 the BandCD one, and anything else the general CISPR 3
                   // dB table. All three calls pass -1.
                   if (m_rangeRbw.Value == 200.0 || m_rangeRbw.Value == 9000.0)
                   {
                       cisprRbwTable = ScanTableMAMStateHelpers.GetCispr3dbBandABRbwTable(data, -1);
                   }
                   else if (m_rangeRbw.Value == 120000.0)
                   {
                       cisprRbwTable = ScanTableMAMStateHelpers.GetCispr3dbBandCDRbwTable(data, -1);
                   }
                   else
                   {
                       cisprRbwTable = ScanTableMAMStateHelpers.GetCispr3dbRbwTable(data, -1);
                   }
                   ExplicitSequence rbwCispr3dbtable = new ExplicitSequence(cisprRbwTable);
                   provider = new ExplicitSequenceProvider(rbwCispr3dbtable);
               }
               else
               {
                   var rbwMil3dbtable = (double[])rbwPlatform["RbwMil3dbTable"];
                   ExplicitSequence rbwMil3dbSequence = new ExplicitSequence(rbwMil3dbtable);
                   provider = new ExplicitSequenceProvider(rbwMil3dbSequence);
               }
               // Only the CISPR and MIL branches reach here; any standard other than NONE and
               // CISPR takes the MIL tables.
               m_rangeRbwx.EntryQuantizer = provider;
           }
           else
           {
               ExplicitSequence rbw3dBSequence = new ExplicitSequence(m_rbw3dBTable);
               ExplicitSequenceProvider rbw3dBProvider = new ExplicitSequenceProvider(rbw3dBSequence);
               m_rangeRbwx.EntryQuantizer = rbw3dBProvider;
           }
           // be sure to do there to ensure rbwx use new entry quantizer
           m_rangeRbwx.Value = m_rangeRbwx.EntryQuantizer.AdjustValue(m_rangeRbwx.Value);

           // for rbw
           ExplicitSequenceProvider listProvider;
           if (std != EmcStandard.NONE)
           {
               double[] rbwtable;
               if (std == EmcStandard.CISPR)
               {
                   rbwtable = (double[])rbwPlatform["RbwCisprTable"];
               }
               else
               {
                   rbwtable = (double[])rbwPlatform["RbwMilTable"];
               }
               ExplicitSequence rbwSequence = new ExplicitSequence(rbwtable);
               listProvider = new ExplicitSequenceProvider(rbwSequence);
               m_rangeRbw.EntryQuantizer = listProvider;
               // Both standards use the same RBW limits. Once the new list is in place, RBW is
               // derived from the already snapped RBWX, and the return skips the shape and
               // filter-type lists below.
               m_rangeRbw.MinValue = 10.0;
               m_rangeRbw.MaxValue = 1e7;

               SyncRbwxToRbw();
               return;
           }

           // Without a standard, flat-top takes precedence over the filter type, whose list is
           // used only for other shapes.
           if ((RbwShape)m_rbwShape.Value == RbwShape.FlatTop)
           {
               ExplicitSequence rbwFlattopSequence = new ExplicitSequence(m_rbwFlattopTable);
               ExplicitSequenceProvider rbwFlattopProvider = new ExplicitSequenceProvider(rbwFlattopSequence);
               m_rangeRbw.EntryQuantizer = rbwFlattopProvider;
               m_rangeRbw.MinValue = 3.0;
               m_rangeRbw.MaxValue = 8e6;
           }
           else
           {
               RbwFilterBw filterbw = (RbwFilterBw)m_rbwFilterBW.Value;
               // A filter type outside these four cases leaves RBW's previous list and limits in
               // place.
               switch (filterbw)
               {
                   case RbwFilterBw.UserDef3dB:
                       {
                           ExplicitSequence rbw3dBSequence = new ExplicitSequence(m_rbw3dBTable);
                           ExplicitSequenceProvider rbw3dBProvider = new ExplicitSequenceProvider(rbw3dBSequence);
                           m_rangeRbw.EntryQuantizer = rbw3dBProvider;
                           m_rangeRbw.MinValue = 1.0;
                           m_rangeRbw.MaxValue = 8e6;
                           break;
                       }
                   case RbwFilterBw.UserDef6dB:
                       {
                           ExplicitSequence rbw6dBSequence = new ExplicitSequence(m_rbw6dBTable);
                           ExplicitSequenceProvider rbw6dBrovider = new ExplicitSequenceProvider(rbw6dBSequence);
                           m_rangeRbw.EntryQuantizer = rbw6dBrovider;
                           m_rangeRbw.MinValue = 1.41;
                           m_rangeRbw.MaxValue = 8.07e6;
                           break;
                       }
                   case RbwFilterBw.NoiseBw:
                       {
                           ExplicitSequence rbwNoiseSequence = new ExplicitSequence(m_rbwNoiseTable);
                           ExplicitSequenceProvider rbwNoiseProvider = new ExplicitSequenceProvider(rbwNoiseSequence);
                           m_rangeRbw.EntryQuantizer = rbwNoiseProvider;
                           m_rangeRbw.MinValue = 1.06;
                           m_rangeRbw.MaxValue = 7.21e6;
                           break;
                       }
                   case RbwFilterBw.CISPR_Pulsed:
                       {
                           ExplicitSequence rbwImpulseSequence = new ExplicitSequence(m_rbwImpulseTable);
                           ExplicitSequenceProvider rbwImpulseProvider = new ExplicitSequenceProvider(rbwImpulseSequence);
                           m_rangeRbw.EntryQuantizer = rbwImpulseProvider;
                           m_rangeRbw.MinValue = 1.49;
                           m_rangeRbw.MaxValue = 6.9e6;
                           break;
                       }
               }
           }
           // Reached by every path without a standard, after RBW's list is set, so RBW is taken
           // from the re-snapped RBWX.
           SyncRbwxToRbw();
       }
       #endregion
   }
}
