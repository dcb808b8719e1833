/*
 * Dependency-info classes that keep related measurement parameters consistent with one another,
 * each overriding Adjust to recompute the parameter it owns from the ones it is tied to. Each
 * constructor hands its base the owned parameter together with the dependency-info types or names
 * it relates to. DiffLimitDepInfosFftSize reloads the default differential limit lists for the
 * current radio device from the FFT size. The limit stop and stop-auto classes pair up: an Auto
 * stop is copied from its start, and a stop that differs from its start is flipped to Manual. The
 * X-axis classes derive scale per division, reference value and min/max from the measurement
 * interval, reference position and each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;

using BriroDor;
using BriroDor.InstInterfaces;
using BriroDor.Types;


using BriroDor.Physics;


using Common.DR;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
     /// <summary>
     /// Replaces twelve differential-limit list parameters of the selected radio device with
     /// built-in defaults whose stop subcarrier depends on the FFT size; its only superior is
     /// DepInfoFftSize.
     /// </summary>
     public class DiffLimitDepInfosFftSize : DependencyInfo
     {
          /// <summary>
          /// m_superiors is static, so it can be passed to the base constructor, which cannot touch
          /// instance fields. Each lookup uses an 'as' cast, so an entry of another type leaves its
          /// field null and Adjust then throws when it indexes that field.
          /// </summary>
          public DiffLimitDepInfosFftSize(IDataDictionary info)
               : base(m_superiors)
          {
               m_data = info;

               m_State = (info["SetupDiffSpecState"] as IListParameterArray);
               m_StartSubc = (info["SetupDiffSpecStartSubCarrier"] as IListParameterArray);
               m_StopSubc = (info["SetupDiffSpecStopSubCarrier"] as IListParameterArray);
               m_Side = (info["SetupDiffSpecSide"] as IListParameterArray);
               m_UpperMaskStart = (info["SetupDiffSpecUpperMaskStart"] as IListParameterArray);
               m_UpperMaskStop = (info["SetupDiffSpecUpperMaskStop"] as IListParameterArray);
               m_LowerMaskStart = (info["SetupDiffSpecLowerMaskStart"] as IListParameterArray);
               m_LowerMaskStop = (info["SetupDiffSpecLowerMaskStop"] as IListParameterArray);
               m_UpperMaskState = (info["SetupDiffSpecUpperMaskState"] as IListParameterArray);
               m_LowerMaskState = (info["SetupDiffSpecLowerMaskState"] as IListParameterArray);
               m_UpperMaskAuto = (info["SetupDiffSpecUpperMaskStopAuto"] as IListParameterArray);
               m_LowerMaskAuto = (info["SetupDiffSpecLowerMaskStopAuto"] as IListParameterArray);  
          }

          /// <summary>
          /// Every branch picks the same default arrays except the stop subcarrier list, which is
          /// the only value that varies with FFT size. Any size other than 128, 512, 1024 or 2048
          /// falls back to the 1024 table. For example, an FFT size of 256 yields stop list {420,
          /// 0, 0, 0, 0, 0}.
          /// </summary>
          public override void Adjust()
          {
               bool[] newStates;
               int[] newStartSubc;
               int[] newStopSubc;
               LimitOffsetSide[] newSide;
               double[] newUpperMaskStart;
               double[] newUpperMaskStop;
               double[] newLowerMaskStart;
               double[] newLowerMaskStop;
               bool[] newUpperMaskState;
               bool[] newLowerMaskState;
               ManualAuto[] newUpperMaskAuto;
               ManualAuto[] newLowerMaskAuto;

               IIntParameter fftSize = m_data.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");

               switch (fftSize.Value)
               {
                    case 128:
                         newStates = m_defState;
                         newStartSubc = m_defDiffStartSubc;
                         newStopSubc = m_defDiffStopSubc128;
                         newSide = m_defSide;
                         newUpperMaskStart = m_defDiffUpperMaskStart;
                         newUpperMaskStop = m_defDiffUpperMaskStop;
                         newLowerMaskStart = m_defDiffLowerMaskStart;
                         newLowerMaskStop = m_defDiffLowerMaskStop;
                         newUpperMaskState = m_defDiffUpperMaskState;
                         newLowerMaskState = m_defDiffLowerMaskState;
                         newUpperMaskAuto = m_defUpperMaskAuto;
                         newLowerMaskAuto = m_defLowerMaskAuto;
                         break;                      
                    case 512:
                         newStates = m_defState;
                         newStartSubc = m_defDiffStartSubc;
                         newStopSubc = m_defDiffStopSubc512;
                         newSide = m_defSide;
                         newUpperMaskStart = m_defDiffUpperMaskStart;
                         newUpperMaskStop = m_defDiffUpperMaskStop;
                         newLowerMaskStart = m_defDiffLowerMaskStart;
                         newLowerMaskStop = m_defDiffLowerMaskStop;
                         newUpperMaskState = m_defDiffUpperMaskState;
                         newLowerMaskState = m_defDiffLowerMaskState;
                         newUpperMaskAuto = m_defUpperMaskAuto;
                         newLowerMaskAuto = m_defLowerMaskAuto;
                         break;
                    case 1024:
                         newStates = m_defState;
                         newStartSubc = m_defDiffStartSubc;
                         newStopSubc = m_defDiffStopSubc1024;
                         newSide = m_defSide;
                         newUpperMaskStart = m_defDiffUpperMaskStart;
                         newUpperMaskStop = m_defDiffUpperMaskStop;
                         newLowerMaskStart = m_defDiffLowerMaskStart;
                         newLowerMaskStop = m_defDiffLowerMaskStop;
                         newUpperMaskState = m_defDiffUpperMaskState;
                         newLowerMaskState = m_defDiffLowerMaskState;
                         newUpperMaskAuto = m_defUpperMaskAuto;
                         newLowerMaskAuto = m_defLowerMaskAuto;
                         break;
                    case 2048:
                         newStates = m_defState;
                         newStartSubc = m_defDiffStartSubc;
                         newStopSubc = m_defDiffStopSubc2048;
                         newSide = m_defSide;
                         newUpperMaskStart = m_defDiffUpperMaskStart;
                         newUpperMaskStop = m_defDiffUpperMaskStop;
                         newLowerMaskStart = m_defDiffLowerMaskStart;
                         newLowerMaskStop = m_defDiffLowerMaskStop;
                         newUpperMaskState = m_defDiffUpperMaskState;
                         newLowerMaskState = m_defDiffLowerMaskState;
                         newUpperMaskAuto = m_defUpperMaskAuto;
                         newLowerMaskAuto = m_defLowerMaskAuto;
                         break;                     
                    default:
                         newStates = m_defState;
                         newStartSubc = m_defDiffStartSubc;
                         newStopSubc = m_defDiffStopSubc1024;
                         newSide = m_defSide;
                         newUpperMaskStart = m_defDiffUpperMaskStart;
                         newUpperMaskStop = m_defDiffUpperMaskStop;
                         newLowerMaskStart = m_defDiffLowerMaskStart;
                         newLowerMaskStop = m_defDiffLowerMaskStop;
                         newUpperMaskState = m_defDiffUpperMaskState;
                         newLowerMaskState = m_defDiffLowerMaskState;
                         newUpperMaskAuto = m_defUpperMaskAuto;
                         newLowerMaskAuto = m_defLowerMaskAuto;
                         break;
               }

               // The device enum's integer value indexes every parameter array, so each device
               // keeps its own set of lists and only the current device's twelve lists are
               // overwritten; the other devices keep their values.
               IEnumParameter<RadioDevice> RadioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];
               int val = (int)RadioDevice.Value;

               // The same instance default arrays are passed on every call, so repeated FFT
               // changes always restore identical defaults rather than building on earlier edits.
               m_State[val].Value = new ListValue(newStates);
               m_StartSubc[val].Value = new ListValue(newStartSubc);
               m_StopSubc[val].Value = new ListValue(newStopSubc);
               m_Side[val].Value = new ListValue(newSide);
               m_UpperMaskStart[val].Value = new ListValue(newUpperMaskStart);
               m_UpperMaskStop[val].Value = new ListValue(newUpperMaskStop);
               m_LowerMaskStart[val].Value = new ListValue(newLowerMaskStart);
               m_LowerMaskStop[val].Value = new ListValue(newLowerMaskStop);
               m_UpperMaskState[val].Value = new ListValue(newUpperMaskState);
               m_LowerMaskState[val].Value = new ListValue(newLowerMaskState);
               m_UpperMaskAuto[val].Value = new ListValue(newUpperMaskAuto);
               m_LowerMaskAuto[val].Value = new ListValue(newLowerMaskAuto);

          }

          /// <summary>
          /// Dependency types handed to the base constructor; static because it is referenced in
          /// the base() call.
          /// </summary>
          private static Type[] m_superiors = new Type[] { typeof(DepInfoFftSize)};
          private IListParameterArray m_State, m_StartSubc, m_StopSubc, m_Side, m_UpperMaskStart, m_UpperMaskStop;
          private IListParameterArray m_LowerMaskStart, m_LowerMaskStop, m_UpperMaskState, m_LowerMaskState, m_UpperMaskAuto, m_LowerMaskAuto;
          private IDataDictionary m_data;
          /// <summary>
          /// Each default list has six entries, one per limit row. Only row 0 is enabled here, so
          /// by default a single limit spans subcarrier 1 up to the FFT-dependent stop.
          /// </summary>
          private bool[] m_defState = { true, false, false, false, false, false };
          private int[] m_defDiffStartSubc = { 1, 0, 0, 0, 0, 0 };
          /// <summary>
          /// Only entry 0 differs between FFT sizes: 42, 210, 420 and 840 for 128, 512, 1024 and
          /// 2048. Rows 1 to 5 stay 0 because they are disabled.
          /// </summary>
          private int[] m_defDiffStopSubc128 = { 42, 0, 0, 0, 0, 0 };
          private int[] m_defDiffStopSubc512 = { 210, 0, 0, 0, 0, 0 };
          private int[] m_defDiffStopSubc1024 = { 420, 0, 0, 0, 0, 0 };
          private int[] m_defDiffStopSubc2048 = { 840, 0, 0, 0, 0, 0 };
          private LimitOffsetSide[] m_defSide = { LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, 
                                                  LimitOffsetSide.Both, LimitOffsetSide.Both };
          /// <summary>
          /// Upper masks default to +0.4 and lower masks to -0.4 with equal start and stop. Because
          /// the stop-auto defaults below are Auto, LimitStopDepInfo would recompute each stop as
          /// its start anyway.
          /// </summary>
          private double[] m_defDiffUpperMaskStart = { 0.4, 0.4, 0.4, 0.4, 0.4, 0.4 };
          private double[] m_defDiffUpperMaskStop = { 0.4, 0.4, 0.4, 0.4, 0.4, 0.4 };
          private double[] m_defDiffLowerMaskStart = { -0.4, -0.4, -0.4, -0.4, -0.4, -0.4 };
          private double[] m_defDiffLowerMaskStop = { -0.4, -0.4, -0.4, -0.4, -0.4, -0.4 };
          private bool[] m_defDiffUpperMaskState = { true, false, false, false, false, false };
          private bool[] m_defDiffLowerMaskState = { true, false, false, false, false, false };
          private ManualAuto[] m_defUpperMaskAuto = { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, 
                                                    ManualAuto.Auto };
          private ManualAuto[] m_defLowerMaskAuto = { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto,
                                                    ManualAuto.Auto };
     }
     /// <summary>
     /// Recomputes the stop values of one limit list, copying start into stop for every row whose
     /// stop-auto flag is Auto. It owns the stop array passed to its base.
     /// </summary>
     public class LimitStopDepInfo : ParameterArrayDepInfo
     {
          public LimitStopDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop,
               Type[] type)
               : base(limitStop, type)
          {
               m_isBase = isBase;
               m_limitStopAuto = limitStopAuto;
               m_limitStart = limitStart;
               m_limitStop = limitStop;
          }

          /// <summary>
          /// Reads the auto, start and stop lists at the same index, so all three must hold at
          /// least as many entries as the stop list. For example, start {0.4, 0.5}, auto {Auto,
          /// Manual} and stop {0.9, 0.7} give a new stop of {0.4, 0.7}.
          /// </summary>
          public override void Adjust()
          {
               // Index 0 selects the base list and index 1 the other one, so only two entries of
               // each parameter array are ever touched.
               int i = (m_isBase) ? 0 : 1;
               var autoList = m_limitStopAuto.Value[i] as IListParameter;
               var startList = m_limitStart.Value[i] as IListParameter;
               var stopList = m_limitStop.Value[i] as IListParameter;
               // m_newStop is a scratch buffer reused across calls; it is reallocated only when
               // the stop list length differs from the last one, starting from six rows.
               if (m_newStop.Length != stopList.Value.Length)
               {
                    m_newStop = new double[stopList.Value.Length];
               }

               // Take the current values of the stop limits.
               stopList.Value.CopyTo(m_newStop, 0);

               // Reset any values that are supposed to be auto.
               for (int j = 0; j < stopList.Value.Length; j++)
               {
                    if (autoList.Value[j].Equals(ManualAuto.Auto))
                    {
                         m_newStop[j] = Convert.ToDouble(startList.Value[j]);
                    }
               }

               // Assign the new value to the mask stops.
               stopList.Value = new ListValue(m_newStop);
          }

          private bool m_isBase;
          private IListParameterArray m_limitStopAuto;
          private IListParameterArray m_limitStart;
          private IListParameterArray m_limitStop;
          private double[] m_newStop = new double[6];
     }
          /// <summary>
          /// The inverse of LimitStopDepInfo: it owns the stop-auto array and marks as Manual any
          /// row whose stop was changed away from its start. Together the pair keeps Auto rows with
          /// stop equal to start, and treats an edited stop as a manual choice.
          /// </summary>
          public class LimitStopAutoDepInfo : ParameterArrayDepInfo
     {
          public LimitStopAutoDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop,
               Type[] type)
               : base(limitStopAuto, type)
          {
               m_isBase = isBase;
               m_limitStopAuto = limitStopAuto;
               m_limitStart = limitStart;
               m_limitStop = limitStop;
          }

          /// <summary>
          /// Rows only move from Auto to Manual here; a Manual row is never switched back to Auto,
          /// even when its stop equals its start again. Example: start {0.4}, stop {0.6}, auto
          /// {Auto} gives auto {Manual}.
          /// </summary>
          public override void Adjust()
          {
               int i = (m_isBase) ? 0 : 1;
               var autoList = m_limitStopAuto.Value[i] as IListParameter;
               var startList = m_limitStart.Value[i] as IListParameter;
               var stopList = m_limitStop.Value[i] as IListParameter;
               // Same buffer reuse as the stop class, with ManualAuto entries and an initial size
               // of six.
               if (m_newStopAuto.Length != autoList.Value.Length)
               {
                    m_newStopAuto = new ManualAuto[autoList.Value.Length];
               }

               // Take the current values of the stop auto settings.
               autoList.Value.CopyTo(m_newStopAuto, 0);

               // Switch to manual any stop that differs from its start.
               for (int j = 0; j < autoList.Value.Length; j++)
               {
                    // Element-wise Equals needs an exact match, so a stop of 0.40000001 against a
                    // start of 0.4 counts as different and turns the row Manual.
                    if (!stopList.Value[j].Equals(startList.Value[j]))
                    {
                         m_newStopAuto[j] = ManualAuto.Manual;
                    }
               }

               // Assign the new value to the mask stop auto settings.
               autoList.Value = new ListValue(m_newStopAuto);
          }

          private bool m_isBase;
          private IListParameterArray m_limitStopAuto;
          private IListParameterArray m_limitStart;
          private IListParameterArray m_limitStop;
          private ManualAuto[] m_newStopAuto = new ManualAuto[6];
     }

     /// <summary>
     /// Wraps the absolute upper start array with no dependency types and no Adjust override of its
     /// own; the upper stop class names this type as one it depends on.
     /// </summary>
     public class AbsUpperLimitStartDepInfo : ParameterArrayDepInfo
     {
          public AbsUpperLimitStartDepInfo(IListParameterArray limitStart)
               : base(limitStart)
          {
          }
     }

     /// <summary>
     /// The absolute upper stop depends on its own stop-auto class and on the upper start, the two
     /// inputs its Adjust reads.
     /// </summary>
     public class AbsUpperLimitStopDepInfo : LimitStopDepInfo
     {
          public AbsUpperLimitStopDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[]{ typeof(AbsUpperLimitStopAutoDepInfo),
               typeof(AbsUpperLimitStartDepInfo)  })
          {
          }
     }
     /// <summary>
     /// The stop-auto side names only the stop class, because its Adjust compares stop against
     /// start.
     /// </summary>
     public class AbsUpperLimitStopAutoDepInfo : LimitStopAutoDepInfo
     {
          public AbsUpperLimitStopAutoDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[] { typeof(AbsUpperLimitStopDepInfo) })
          {
          }
     }

     /// <summary>
     /// Lower-limit counterpart of the upper start wrapper, used as a dependency type by the lower
     /// stop class.
     /// </summary>
     public class AbsLowerLimitStartDepInfo : ParameterArrayDepInfo
     {
          public AbsLowerLimitStartDepInfo(IListParameterArray limitStart)
               : base(limitStart)
          {
          }
     }

     /// <summary>
     /// Same wiring as the upper stop, tied to the lower stop-auto and lower start types.
     /// </summary>
     public class AbsLowerLimitStopDepInfo : LimitStopDepInfo
     {
          public AbsLowerLimitStopDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[] { typeof(AbsLowerLimitStopAutoDepInfo),
               typeof(AbsLowerLimitStartDepInfo) })
          {
          }
     }
     public class AbsLowerLimitStopAutoDepInfo : LimitStopAutoDepInfo
     {
          public AbsLowerLimitStopAutoDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[] { typeof(AbsLowerLimitStopDepInfo) })
          {
          }
     }
     
     /// <summary>
     /// The differential start, stop and stop-auto classes below repeat the absolute wiring for the
     /// differential limit arrays.
     /// </summary>
     public class DiffUpperLimitStartDepInfo : ParameterArrayDepInfo
     {

          public DiffUpperLimitStartDepInfo(IListParameterArray limitStart)
               : 
               base(limitStart)
          {        
          }
     }
     /// <summary>
     /// Depends on the differential upper stop-auto and start types.
     /// </summary>
     public class DiffUpperLimitStopDepInfo : LimitStopDepInfo
     {
          public DiffUpperLimitStopDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[]{ typeof(DiffUpperLimitStopAutoDepInfo),
               typeof(DiffUpperLimitStartDepInfo)})
          {
          }

     }
     public class DiffUpperLimitStopAutoDepInfo : LimitStopAutoDepInfo
     {
          public DiffUpperLimitStopAutoDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[] { typeof(DiffUpperLimitStopDepInfo)})
          {
          }

     }
     
     public class DiffLowerLimitStartDepInfo : ParameterArrayDepInfo
     {
          public DiffLowerLimitStartDepInfo(IListParameterArray limitStart)
               :
               base(limitStart)
          {
          }
     }
     /// <summary>
     /// Depends on the differential lower stop-auto and start types.
     /// </summary>
     public class DiffLowerLimitStopDepInfo : LimitStopDepInfo
     {
          public DiffLowerLimitStopDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[]{ typeof(DiffLowerLimitStopAutoDepInfo),
               typeof(DiffLowerLimitStartDepInfo)})
          {
          }

     }
     public class DiffLowerLimitStopAutoDepInfo : LimitStopAutoDepInfo
     {
          public DiffLowerLimitStopAutoDepInfo(bool isBase,
               IListParameterArray limitStopAuto, IListParameterArray limitStart, IListParameterArray limitStop)
               : base(isBase, limitStopAuto, limitStart, limitStop, new Type[] { typeof(DiffLowerLimitStopDepInfo)})
          {
          }


     }

     /// <summary>
     /// Unlike the limit classes, the X-scale classes name their dependencies by string, so the
     /// names passed in must match the names given to the scale division and reference value
     /// instances.
     /// </summary>
     public class XAutoScalingDepInfo : AutoSwitchDepInfo
     {
          public XAutoScalingDepInfo(IBooleanParameter xAutoScaling,
               string thisName, string scaleDivDepInfoName, string refValueDepInfoName)
               : base(xAutoScaling, new string[] { scaleDivDepInfoName, refValueDepInfoName }, thisName)
          {
          }
     }

     /// <summary>
     /// Recomputes the X scale per division from the measurement interval while auto scaling is on;
     /// it is tied by name to the auto-scaling and interval dependency infos.
     /// </summary>
     public class XScaleDivDepInfo : DataObjDepInfo
     {
          public XScaleDivDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xAutoScaling, IDoubleParameter measInterval,
               string thisName, string xAutoScalingDepInfoName, string measIntervalDepInfoName)
               : base(xScaleDiv, new string[] { xAutoScalingDepInfoName, measIntervalDepInfoName }, thisName)
          {
               m_xScaleDiv = xScaleDiv;
               m_xAutoScaling = xAutoScaling;
               m_MeasInterval = measInterval;
          }

          public override void Adjust()
          {
               SetScaleDivValue(m_xAutoScaling,
                                m_MeasInterval, m_xScaleDiv);
          }

          /// <summary>
          /// Public and static so the same rule can be applied without an instance. With auto
          /// scaling on, the interval is spread over ten divisions from a zero reference: an
          /// interval of 0.005 gives 0.0005 per division. When auto scaling is off, scaleDiv keeps
          /// its value.
          /// </summary>
          public static void SetScaleDivValue(IBooleanParameter autoScaling,
               IDoubleParameter measInterval, IDoubleParameter scaleDiv)
          {
               if (autoScaling.Value)
               {
                    double refval = 0.0;
                    double span = measInterval.Value;
                    scaleDiv.Value = (span - refval) / (10);
               }
          }

          IDoubleParameter m_xScaleDiv;
      
          IBooleanParameter m_xAutoScaling;
          IDoubleParameter m_MeasInterval;
     }

     /// <summary>
     /// Recomputes the X reference value from the interval and the reference position while auto
     /// scaling is on, tied by name to those three dependency infos.
     /// </summary>
     public class XScaleRefDepInfo : DataObjDepInfo
     {
          public XScaleRefDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, 
               IBooleanParameter xAutoScaling, IDoubleParameter measInterval, string thisName, 
               string xScaleRefPosDepInfoName, string xAutoScalingDepInfoName,string measIntervalDepInfoName)
               : base(xScaleRef, new string[] { xScaleRefPosDepInfoName, xAutoScalingDepInfoName, measIntervalDepInfoName }, thisName)
          {
               m_xScaleRef = xScaleRef;
               m_xScaleRefPos = xScaleRefPos;
               m_xAutoScaling = xAutoScaling;
               m_MeasInterval = measInterval;
          }

          public override void Adjust()
          {
               SetScaleRefValue(m_xAutoScaling,
                                m_MeasInterval,
                                 m_xScaleRefPos, m_xScaleRef);
          }

          /// <summary>
          /// Interpolates between 0 and the interval by the reference position's integer value out
          /// of ten divisions. For an interval of 0.01, position 0 gives 0, position 5 gives 0.005
          /// and position 10 gives 0.01. With auto scaling off nothing changes.
          /// </summary>
          static public void SetScaleRefValue(IBooleanParameter autoScaling,
               IDoubleParameter measInterval, IEnumParameter scaleRefPos, IDoubleParameter scaleRef)
          {
               if (autoScaling.Value)
               {
                    double refval = 0.0;
                    double span = (double)measInterval.Value;
                    int posInt = (int)(scaleRefPos.Value);
                    scaleRef.Value = (refval * (10 - posInt) + span * (posInt))
                         / 10.0;
               }
          }

          IDoubleParameter m_xScaleRef;
          IEnumParameter m_xScaleRefPos;
          IBooleanParameter m_xAutoScaling;
          IDoubleParameter m_MeasInterval;
     }

     /// <summary>
     /// Wraps the reference position so other classes can name it. The name is assigned after the
     /// base call, which is given no dependency names.
     /// </summary>
     public class XScaleRefPosDepInfo : DataObjDepInfo
     {
          public XScaleRefPosDepInfo(IEnumParameter xScaleRefPos, string thisName)
               : base(xScaleRefPos)
          {
               _name = thisName;
          }
     }

     /// <summary>
     /// Wraps the measurement interval in the same way; it lists no dependencies of its own.
     /// </summary>
     public class MeasIntervalDepInfo : DataObjDepInfo
     {
          public MeasIntervalDepInfo(IDoubleParameter measInterval,string thisName)
               : base(measInterval)
          {
               _name = thisName;
          }
     }

     /// <summary>
     /// Derives the visible X range from reference value, reference position and scale per
     /// division, tied by name to their three dependency infos.
     /// </summary>
     public class XMinMaxValueDepInfo : DependencyInfo
     {
          public XMinMaxValueDepInfo(IDoubleParameter xMinValue, IDoubleParameter xMaxValue, IDoubleParameter xScaleDiv,
               IDoubleParameter xRefValue, IEnumParameter xRefPosition, string thisName,
               string xScaleDivDepInfoName, string xRefValueDepInfoName, string xRefPosDepInfoName)
               : base(new string[] { xScaleDivDepInfoName, xRefValueDepInfoName, xRefPosDepInfoName }, thisName)
          {
               m_XMinValue = xMinValue;
               m_XMaxValue = xMaxValue;
               m_XScaleDiv = xScaleDiv;
               m_XRefValue = xRefValue;
               m_XRefPosition = xRefPosition;
          }

          /// <summary>
          /// The reference sits at 'position' divisions from the left of a ten-division axis. With
          /// reference 0.005, position 5 and 0.001 per division, min is 0 and max is 0.01. Under
          /// auto scaling this always yields min 0 and max equal to the interval, since ref =
          /// interval*pos/10 and div = interval/10.
          /// </summary>
          public override void Adjust()
          {
               int position = (int)(m_XRefPosition.Value);
               m_XMinValue.Value = m_XRefValue.Value - position * m_XScaleDiv.Value;
               m_XMaxValue.Value = m_XRefValue.Value + (10 - position) * m_XScaleDiv.Value;
          }

          IDoubleParameter m_XMinValue;
          IDoubleParameter m_XMaxValue;
          IDoubleParameter m_XScaleDiv;
          IDoubleParameter m_XRefValue;
          IEnumParameter m_XRefPosition;
     }

     //dependency info for span
     public class DepInfoSpan : DataObjDepInfo
     {
          public DepInfoSpan(IFrequencyParameter span, IDataDictionary dic)
               : base(span)
          {
               m_Span = span;
          }
          /// <summary>
          /// Left empty, so the span is never recomputed by this override.
          /// </summary>
          public override void Adjust()
          {
          }

          private IFrequencyParameter m_Span;
     }

     public class Constants
     {
          /// <summary>
          /// This magic number will be added to the trigger delay before this dependent variable is used to set the hardware. 
          /// 
          /// Background: This is simliar to the magic number used by many calibration measurements. The result that the 
          /// trigger delay number set per measurement should be 0 when analysing the external source. Since the path delay 
          /// is taken out of the measurement by calibration, a 0 delay should result. It has been observed based on actual 
          /// tests that there is constant offset of about 50 usecs so the magic number here is to take that out. The exact 
          /// value may change if the hardware changes even slightly. 
          /// </summary>
          public const double TriggerDelayMagicNumber = -50e-6;
          public const double BebopDelayMagicNumber = 0.0e-6;
     }
}
