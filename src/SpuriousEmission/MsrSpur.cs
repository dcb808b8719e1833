/*
 * Extends a spurious-emission measurement so that each frequency range can be set either as
 * absolute frequencies or as offsets from an operation band. It also registers per-range
 * frequency-type, offset-side and offset start/stop arrays as results with display names, and
 * exposes the offset arrays as SCPI list commands. The dependency-info classes at the end tie each
 * range's offset start and stop together by a 10.0 minimum gap. They flip a range's frequency type
 * to Offset or Absolute when the range is first edited. They also derive an offset range's
 * absolute start from the band edges ("OBStartFreq"/"OBStopFreq") plus the offsets. All of this
 * state is shared through the DataDictionary, keyed by fixed strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.Data;
using BriroDor.Msr;
using BriroDor.Serialize;
using BriroDor.Types;


using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;

using System.Collections.Generic;
using BriroDor.Application;

using BriroDor.Data;

using BriroDor.GpsaTypes;

using BriroDor.GpsaEngine;

using BriroDor.Measurements;

using Common.DR;

using BriroDor.InstInterfaces;
using BriroDor.Legacy;

using BriroDor.GpsaEngine;

using BriroDor.Msr;


using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;


using BriroDor.Application;

using BriroDor.Msr;

using Agilent.TMFramework.InstrumentIO;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.Measurements;
using Agilent.SAPhysics;

using BriroDor.Types;
using BriroDor.GpsaEngine;
using BriroDor.Physics;

using BriroDor.Application;

using Common.DR;

using BriroDor.Measurements;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

using ScpiMessageUtility = BriroDor.Measurements.ScpiNodeUtility;
using ScpiCmdList = Keysight.Ccl.Api.UI.ListValue;

using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Measurements;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Physics;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using Agilent.TMFramework.InstrumentIO;
using BriroDor.GpsaTypes;
using Agilent.TMFrameworkInternal.DataVisualization;
using BriroDor.Msr;
using BriroDor.Types;

using Agilent.SAPhysics;
using BriroDor.Physics;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.SpuriousEmission
{
  /// <summary>
  /// Measurement that adds the per-range offset parameters, their dependencies and their SCPI nodes
  /// on top of the inherited spurious-emission behaviour; the base constructor runs first, then
  /// InitializeMsrComponent.
  /// </summary>
  public class MsrSpur : SpuriousEmissionMeasurement
  {
    public MsrSpur(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
      : base(parent, measConfig, measMode)
    {
      InitializeMsrComponent();
    }

    /// <summary>
    /// Stores an ImmediateAction in the DataDictionary and binds it to the MCONdition:IMMediate
    /// SCPI command; the callback does something only when the parent application implements
    /// IMsrLimitPreset, otherwise the command is a no-op.
    /// </summary>
    protected void InitializeMsrComponent()
    {
      ImmediateAction action = new ImmediateAction();
      DataDictionary.Add("ApplyCarrConfToRangeTableForSpur", action);
      this.ScpiExtender.SetImmediateActionCommand(action, "[:SENSe]:SPURious:MCONdition:IMMediate");

      // When the command fires, the parent application is asked to preset the spur limits, so the
      // work is done by the application rather than by this measurement.
      action.CallbackDelegate = new Action(delegate
      {
        IMsrLimitPreset limitPreset = ParentApplication as IMsrLimitPreset;
        if (limitPreset != null)
        {
          limitPreset.LimitPresetSpur();
        }
      });
    }

    /// <summary>
    /// Registers the trigger parameter factory with the manager and only then builds the trigger
    /// events helper over the same DataDictionary and EventsManager; the TriggerSource array holds
    /// a single default-valued element.
    /// </summary>
    protected override void AddTriggerParameFactory(StateFactoryManager manager)
    {
      manager.Add( new TriggerParamFactory(true, DataDictionary,
                                          this.ScpiName, true, true, this.MeasConfig.SupportBBIQ, new TriggerSource[1],
                                          PeriodTrigSyncSource.MeasurePoint,false,true,false), true);
      _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);
    }

    /// <summary>
    /// The four per-range array keys are appended before the base call, so they are already in
    /// m_MeasResultKeysList when the base runs; afterwards their readable names are added to the
    /// trace serializer.
    /// </summary>
    protected override void ConstructMeasResults()
    {
      string[] xMsrSpurArray = new string[] { "MsrSpurFrequencyTypeArray",
                                                "MsrSpurOffsetStartFreqArray",
                                                "MsrSpurOffsetStopFreqArray",
                                                "MsrSpurOffsetSideArray"
      };

      this.m_MeasResultKeysList.AddRange(xMsrSpurArray);
      base.ConstructMeasResults();


      // Direct cast: the trace serializer must be a MeasResultSerializerBase, otherwise this
      // throws InvalidCastException.
      MeasResultSerializerBase measResultSerializer = (MeasResultSerializerBase)this.DataSerializers[DataContainerType.Trace];   
      measResultSerializer.NameConversionTable.Add("MsrSpurFrequencyTypeArray", "Frequency Type"); 
      measResultSerializer.NameConversionTable.Add("MsrSpurOffsetStartFreqArray", "Offset Start Frequency"); 
      measResultSerializer.NameConversionTable.Add("MsrSpurOffsetStopFreqArray", "Offset Stop Frequency"); 
      measResultSerializer.NameConversionTable.Add("MsrSpurOffsetSideArray", "Offset Side"); 
    }
        
    protected override  void AddTriggerDependencyInfo()

    {
      TriggerDepFactory.AddDeps(this.DependencyResolver, DataDictionary, true, true, true, true);
    }

    /// <summary>
    /// Adds the band edges as pure superiors and, for every range, the offset-side dependencies;
    /// the base absolute start/stop entries are removed by name before the replacements are added,
    /// so each range keeps one start and one stop dependency.
    /// </summary>
    protected override void AddModeSpecificDepInfos()
    {
      DependencyResolver.Add(new PureSuperiorDepInfo(this.DataDictionary, "OBStartFreq", false));
      DependencyResolver.Add(new PureSuperiorDepInfo(this.DataDictionary, "OBStopFreq", false));

      MsrUtils.AddModeSetupParamRestartDepInfos(this.DataDictionary, DependencyResolver);

      for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
      {
        this.DependencyResolver.Add(
  new MsrSpurFreqTypeDepInfo(i, this.DataDictionary));
        this.DependencyResolver.Add(
          new MsrSpurOffsetSideDepInfo(i, this.DataDictionary));       
        this.DependencyResolver.Add(
          new MsrSpurRangeOffsetStartFreqDepInfo(i, this.DataDictionary));
        this.DependencyResolver.Add(
          new MsrSpurRangeOffsetStopFreqDepInfo(i, this.DataDictionary));
        // Removal relies on SpurRangeStartFrequencyDepInfo.BuildName(i) producing the exact name
        // used when the base registered it.
        this.DependencyResolver.Remove(SpurRangeStartFrequencyDepInfo.BuildName(i));
        this.DependencyResolver.Remove(SpurRangeStopFrequencyDepInfo.BuildName(i));
        this.DependencyResolver.Add(
          new MsrSpurRangeAbsoluteStartFreqDepInfo(i, this.DataDictionary));
        this.DependencyResolver.Add(
          new MsrSpurRangeAbsoluteStopFreqDepInfo(i, this.DataDictionary));
      }

      // The absolute start dependency lists these two band-edge infos as superiors by their type
      // names.
      this.DependencyResolver.Add(
         new MsrSpurOperationBandStartFreqDepInfo(this.DataDictionary));
      this.DependencyResolver.Add(
         new MsrSpurOperationBandStopFreqDepInfo(this.DataDictionary)); 
      this.DependencyResolver.Add(
        new MsrSpurFrequencyTypeListDepInfo(this.DataDictionary));
      this.DependencyResolver.Add(
        new MsrSpurOffsetSideListDepInfo(this.DataDictionary));
        }

    /// <summary>
    /// Extends the base list with the band edges, the mode-setup parameters and each range's four
    /// offset-related names, built by the same BuildName methods used at registration so the
    /// strings match.
    /// </summary>
    protected override void BuildAbortAndRestartSuperiors(List< String> gaInstigators)
    {
      base.BuildAbortAndRestartSuperiors(gaInstigators);

      gaInstigators.Add("OBStartFreq");
      gaInstigators.Add("OBStopFreq");

      MsrUtils.AddModeSetupParamRestartInstigators(gaInstigators);

      for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
      {
        gaInstigators.Add(MsrSpurFreqTypeDepInfo.BuildName(i));
        gaInstigators.Add(MsrSpurOffsetSideDepInfo.BuildName(i));
        gaInstigators.Add(MsrSpurRangeOffsetStartFreqDepInfo.BuildName(i));
        gaInstigators.Add(MsrSpurRangeOffsetStopFreqDepInfo.BuildName(i));
      }
    }

    /// <summary>
    /// Keeps the base setup-assistant operations and appends the suppress-regions assignment
    /// operation.
    /// </summary>
    protected override void ConfigureSetupAssistant()
    {
      base.ConfigureSetupAssistant();
      m_setupAssistant.AddOperation(
        new MsrSuppressRegionsAssignOperation(true, true));

    }

    /// <summary>
    /// Base data objects are created first; the shared carrier parameters and the spur state
    /// factory, which receives the "PlatformDatabase" hashtable, are added after them.
    /// </summary>
    protected override void CreateDataObject(StateFactoryManager manager)
    {

      base.CreateDataObject(manager);

      manager.Add(new MsrSharedCarrierParamsStateFactory(this), true);
      manager.Add(new MsrSpurStateFactory(DataDictionary.SafeGet<Hashtable>("PlatformDatabase")), true);
    }

    /// <summary>
    /// Builds or reuses the node path down to OFFSet:FREQuency, so both nodes answer to
    /// :SENSe:SPURious:RANGe:LIST:OFFSet:FREQuency:STARt|STOP; by SCPI convention, the bracketed
    /// levels are optional.
    /// </summary>
    public override void AddScpi(ScpiTree theTree)
    {
      base.AddScpi(theTree);

      // :SENSe
      ScpiNode senseNode =
          ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");
      ScpiNode SpurRangeNode =
          ApplicationBase.FindOrCreateScpiNode(senseNode, "SPURious");
     
       ScpiNode a_RangeNode =
          ApplicationBase.FindOrCreateScpiNode(SpurRangeNode, "[RANGe]");
        ScpiNode a_ListNode =
          ApplicationBase.FindOrCreateScpiNode(a_RangeNode, "[LIST]");

      ScpiNode a_ChannelPowerNode =
         ApplicationBase.FindOrCreateScpiNode(a_ListNode, "OFFSet");
      ScpiNode a_ChanPower_Freq =
         ApplicationBase.FindOrCreateScpiNode(a_ChannelPowerNode, "FREQuency");


      // :SENSe:SPURious:[RANGe]:[LIST]:OFFSet:FREQuency:STARt
      ScpiNode offsetStartNode =
          CreateOffsetStartFrequencyScpiNode("STARt");
      a_ChanPower_Freq.AddChild(offsetStartNode);

      // :SENSe:SPURious:[RANGe]:[LIST]:OFFSet:FREQuency:STOP
      ScpiNode offsetStopNode =
          CreateOffsetStopFrequencyScpiNode("STOP");
      a_ChanPower_Freq.AddChild(offsetStopNode);
    }

    /// <summary>
    /// Builds a variable-length frequency-list node for offset start. Its range is FreqMin to
    /// FreqMax minus c_MinSpan, which leaves room for a stop value above the largest start.
    /// "PlatformDatabase" must hold FreqMin and FreqMax as boxed doubles, or the unboxing casts
    /// throw.
    /// </summary>
    public ScpiNode CreateOffsetStartFrequencyScpiNode(string nodeName)
    {
      ScpiMessageUtility.ListCommandDelegate del
          = new ScpiMessageUtility.ListCommandDelegate(OffsetStartFrequencyListCommand);
      ScpiMessageUtility.ListQueryDelegate queryDel
          = new ScpiMessageUtility.ListQueryDelegate(OffsetStartFrequencyListQuery);

      Hashtable platformDatabase =
          this.DataDictionary["PlatformDatabase"] as Hashtable;

      ScpiNode retVal
          = ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
              ScpiMessageUtility.DataElementType.FrequencyParameter,
              SpuriousEmissionRangeParamStateFactory.c_RangeStartFrequencyDef,
              (double)platformDatabase["FreqMin"],
             (double)platformDatabase["FreqMax"]
             - SpuriousEmissionRangeParamStateFactory.c_MinSpan,
              null, 
               del, queryDel);

      return retVal;
    }

    /// <summary>
    /// Rejects a list longer than c_NumberOfRanges with a "list too long" error and writes nothing.
    /// A shorter list writes only its own entries: three values update ranges 0 to 2 and leave the
    /// rest unchanged. Each assignment goes through the parameter, so its own limits and
    /// dependencies apply.
    /// </summary>
    void OffsetStartFrequencyListCommand(ScpiCmdList values)
    {
      if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
      {
        if (m_messageService != null)
        {
          m_messageService.PostErrorMsg(ScpiStatusNumber.LISTOFDATATOOLONG, "");
        }
        return;
      }
      IFrequencyParameterArray param
          = DataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray");
     
      for (int i = 0; i < values.Length; i++)
      {
       param[i].Value =  (double)values[i];
      }
    }

    /// <summary>
    /// Returns a value for every range. Each entry in minMaxDefaults picks Min, Max or the current
    /// value for its index, and indices past the list's end return the current value. With five
    /// ranges and a list of [Max], range 0 reports MaxValue and ranges 1 to 4 report their values.
    /// A list that is too long gets an error and a null result.
    /// </summary>
    ScpiCmdList OffsetStartFrequencyListQuery(ScpiCmdList minMaxDefaults)
    {
      if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
      {
        if (m_messageService != null)
        {
          m_messageService.PostErrorMsg(ScpiStatusNumber.LISTOFDATATOOLONG, "");
        }
        return null;
      }
      IFrequencyParameterArray param
          = DataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray");
      double[] retVal = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
      for (int i = 0; i < retVal.Length; i++)
      {
        if (i >= minMaxDefaults.Length)
        {
          retVal[i] = param[i].Value;
          continue;
        }
        switch ((QueryParameterValue)minMaxDefaults[i])
        {
          case QueryParameterValue.Min:
            retVal[i] = param[i].MinValue;
            break;
          case QueryParameterValue.Max:
            retVal[i] = param[i].MaxValue;
            break;
          default:
            retVal[i] = param[i].Value;
            break;
        }
      }
      return new ScpiCmdList(retVal);
    }

    /// <summary>
    /// Mirror of the start node with its range shifted up: FreqMin plus c_MinSpan up to FreqMax, so
    /// any stop can sit above a start.
    /// </summary>
    public ScpiNode CreateOffsetStopFrequencyScpiNode(string nodeName)
    {
      ScpiMessageUtility.ListCommandDelegate del
          = new ScpiMessageUtility.ListCommandDelegate(OffsetStopFrequencyListCommand);
      ScpiMessageUtility.ListQueryDelegate queryDel
          = new ScpiMessageUtility.ListQueryDelegate(OffsetStopFrequencyListQuery);

      Hashtable platformDatabase =
          this.DataDictionary["PlatformDatabase"] as Hashtable;

      ScpiNode retVal
          = ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
              ScpiMessageUtility.DataElementType.FrequencyParameter,
              SpuriousEmissionRangeParamStateFactory.c_RangeStopFrequencyDef,
              (double)platformDatabase["FreqMin"]
              + SpuriousEmissionRangeParamStateFactory.c_MinSpan,
              (double)platformDatabase["FreqMax"],
              null, del, queryDel);

      return retVal;
    }

    /// <summary>
    /// Same length check and partial-write rule as the start command, applied to
    /// "MsrSpurOffsetStopFreqArray".
    /// </summary>
    void OffsetStopFrequencyListCommand(ScpiCmdList values)
    {
      if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
      {
        if (m_messageService != null)
        {
          m_messageService.PostErrorMsg(ScpiStatusNumber.LISTOFDATATOOLONG, "");
        }
        return;
      }
      IFrequencyParameterArray param
          = DataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray");
      
      for (int i = 0; i < values.Length; i++)
      {
        param[i].Value=(double)values[i];
      }
    }

    /// <summary>
    /// Same Min/Max/current selection as the start query, reading the offset stop array.
    /// </summary>
    ScpiCmdList OffsetStopFrequencyListQuery(ScpiCmdList minMaxDefaults)
    {
      if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
      {
        if (m_messageService != null)
        {
          m_messageService.PostErrorMsg(ScpiStatusNumber.LISTOFDATATOOLONG, "");
        }
        return null;
      }
      IFrequencyParameterArray param
          = DataDictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray");
      double[] retVal = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
      for (int i = 0; i < retVal.Length; i++)
      {
        if (i >= minMaxDefaults.Length)
        {
          retVal[i] = param[i].Value;
          continue;
        }
        switch ((QueryParameterValue)minMaxDefaults[i])
        {
          case QueryParameterValue.Min:
            retVal[i] = param[i].MinValue;
            break;
          case QueryParameterValue.Max:
            retVal[i] = param[i].MaxValue;
            break;
          default:
            retVal[i] = param[i].Value;
            break;
        }
      }
      return new ScpiCmdList(retVal);
    }
  }

  #region dependencies
  /// <summary>
  /// Dependency entry for one range's frequency-type element, with no superiors; it is named by
  /// type name plus index, for example "MsrSpurFreqTypeDepInfo_2", which is the string other infos
  /// use to refer to it.
  /// </summary>
  public class MsrSpurFreqTypeDepInfo : DataObjDepInfo
  {
    public MsrSpurFreqTypeDepInfo(int index, IDataDictionary data)
        : base(GetFrequencyType(index, data), data, null, BuildName(index))
    {
    }

    /// <summary>
    /// Looks up the range's element in "MsrSpurFrequencyTypeArray"; the index must be within the
    /// array.
    /// </summary>
    static IEnumParameter GetFrequencyType(int index, IDataDictionary dictionary)
    {
      var frequencyTypes
          = dictionary.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray");
      return frequencyTypes[index];
    }

    public static string BuildName(int index)
    {
      return typeof(MsrSpurFreqTypeDepInfo).Name + "_" + index.ToString();
    }
  }
  /// <summary>
  /// Dependency entry for one range's offset-side element; m_index remembers the range so
  /// FirstChange can reach the matching frequency type.
  /// </summary>
  public class MsrSpurOffsetSideDepInfo : DataObjDepInfo
  {
    int m_index;

    public MsrSpurOffsetSideDepInfo(int index, IDataDictionary data)
        : base(GetOffseySide(index, data), data, null, BuildName(index))
    {
      m_index = index;
    }

    static IEnumParameter GetOffseySide(int index, IDataDictionary dictionary)
    {
      var offsetSide
          = dictionary.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray");
      return offsetSide[index];
    }

    public static string BuildName(int index)
    {
      return typeof(MsrSpurOffsetSideDepInfo).Name + "_" + index.ToString();
    }

    /// <summary>
    /// Editing the offset side switches the same range's frequency type to Offset, so the absolute
    /// start is then derived from the band edges.
    /// </summary>
    public override void FirstChange()
    {
      var freqType =
        _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
      freqType.Value = FrequencyType.Offset;
    }
  }

  /// <summary>
  /// Dependency entry for one range's offset start. Its only superior is the same range's offset
  /// stop, named in the same "type_index" form as that class's BuildName.
  /// </summary>
  public class MsrSpurRangeOffsetStartFreqDepInfo : DataObjDepInfo
  {
    int m_index;

    public MsrSpurRangeOffsetStartFreqDepInfo(int index, IDataDictionary dictionary)
        : base(GetRangeOffsetStartFreq(index, dictionary), dictionary, BuildSuperiorsList(index),
            BuildName(index))
    {
      m_index = index;
    }

    static IFrequencyParameter GetRangeOffsetStartFreq(int index, IDataDictionary dictionary)
    {
      var paramArray
          = dictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray");
      return paramArray[index];
    }

    private static string[] BuildSuperiorsList(int index)
    {
      var retVal = new string[1];
      retVal[0] = typeof(MsrSpurRangeOffsetStopFreqDepInfo).Name + "_" + index.ToString();
      return retVal;
    }

    public static string BuildName(int index)
    {
      return typeof(MsrSpurRangeOffsetStartFreqDepInfo).Name + "_" + index.ToString();
    }

    /// <summary>
    /// Editing the offset start switches the range to the Offset frequency type.
    /// </summary>
    public override void FirstChange()
    {
      var freqType =
        _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
      freqType.Value = FrequencyType.Offset;
    }

    /// <summary>
    /// Keeps the start at least 10.0 below the stop. With stop 1,000,000 and start 999,995, the
    /// start is lowered to 999,990. Equal values are left as they are, and a start already 10.0 or
    /// more below the stop is unchanged.
    /// </summary>
    public override void Adjust()
    {
      var thisObj = (IFrequencyParameter)this.ExternalObject;
      var otherData = _data.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray");
      var otherObj = otherData[m_index];
      // A fixed 10.0 gap, separate from c_MinSpan used for the SCPI limits.
      double minSpan = 10.0;
      if (thisObj.Value == otherObj.Value)
      {
        return;
      }
      else if (thisObj.Value > otherObj.Value - minSpan)
      {
        thisObj.Value = otherObj.Value - minSpan;
      }
    }
  }

  /// <summary>
  /// Dependency entry for one range's offset stop, with the same range's offset start as its
  /// superior, so each of the pair is listed as the other's superior.
  /// </summary>
  public class MsrSpurRangeOffsetStopFreqDepInfo : DataObjDepInfo
  {
    int m_index;

    public MsrSpurRangeOffsetStopFreqDepInfo(int index, IDataDictionary dictionary)
        : base(GetRangeOffsetStopFreq(index, dictionary), dictionary, BuildSuperiorsList(index),
            BuildName(index))
    {
      m_index = index;
    }

    static IFrequencyParameter GetRangeOffsetStopFreq(int index, IDataDictionary dictionary)
    {
      var paramArray
          = dictionary.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray");
      return paramArray[index];
    }
    private static string[] BuildSuperiorsList(int index)
    {
      var retVal = new string[1];
      retVal[0] = typeof(MsrSpurRangeOffsetStartFreqDepInfo).Name + "_" + index.ToString();
      return retVal;
    }

    public static string BuildName(int index)
    {
      return typeof(MsrSpurRangeOffsetStopFreqDepInfo).Name + "_" + index.ToString();
    }

    /// <summary>
    /// Editing the offset stop also switches the range to the Offset frequency type.
    /// </summary>
    public override void FirstChange()
    {
      var freqType =
        _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
      freqType.Value = FrequencyType.Offset;
    }

    /// <summary>
    /// Keeps the stop at least 10.0 above the start. With start 5,000,000 and stop 5,000,004, the
    /// stop is raised to 5,000,010. Equal values are left as they are.
    /// </summary>
    public override void Adjust()
    {
      var thisObj = (IFrequencyParameter)this.ExternalObject;
      var otherData = _data.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray");
      var otherObj = otherData[m_index];
      double minSpan = 10.0;
      if (otherObj.Value == thisObj.Value)
      {
        return;
      }
      else if (thisObj.Value < otherObj.Value + minSpan)
      {
        thisObj.Value = otherObj.Value + minSpan;
      }
    }
  }

  /// <summary>
  /// Wraps "OBStartFreq" so the absolute start dependency can list it as a superior.
  /// </summary>
  public class MsrSpurOperationBandStartFreqDepInfo : DataObjDepInfo
  {
    public MsrSpurOperationBandStartFreqDepInfo(IDataDictionary data) 
        : base(data.SafeGet<IFrequencyParameter>("OBStartFreq"))
    {
    }
  }  

  /// <summary>
  /// Wraps "OBStopFreq" for the same purpose as the band start entry.
  /// </summary>
  public class MsrSpurOperationBandStopFreqDepInfo : DataObjDepInfo
  {
    public MsrSpurOperationBandStopFreqDepInfo(IDataDictionary data)
        : base(data.SafeGet<IFrequencyParameter>("OBStopFreq"))
    {

    }
  }  


  /// <summary>
  /// Replaces the base absolute start dependency for a range. Its seven superiors (the range stop,
  /// offset start and stop, frequency type, offset side and both band edges) make it re-evaluate
  /// when any of them changes.
  /// </summary>
  public class MsrSpurRangeAbsoluteStartFreqDepInfo : SpurRangeStartFrequencyDepInfo
  {
    public MsrSpurRangeAbsoluteStartFreqDepInfo(int index, IDataDictionary data)
        : base(index, data, BuildSuperiorsList(index))
    {
    }

    static string[] BuildSuperiorsList(int index)
    {
      var retVal = new string[7];
      retVal[0] = SpurRangeStopFrequencyDepInfo.BuildName(index);
      retVal[1] = MsrSpurRangeOffsetStartFreqDepInfo.BuildName(index);
      retVal[2] = MsrSpurRangeOffsetStopFreqDepInfo.BuildName(index);
      retVal[3] = MsrSpurFreqTypeDepInfo.BuildName(index);
      retVal[4] = MsrSpurOffsetSideDepInfo.BuildName(index);
      retVal[5] = typeof(MsrSpurOperationBandStartFreqDepInfo).Name;
      retVal[6] = typeof(MsrSpurOperationBandStopFreqDepInfo).Name;
      return retVal;
    }

    /// <summary>
    /// Directly editing the absolute start marks the range as Absolute, so later Adjust calls keep
    /// the base behaviour.
    /// </summary>
    public override void FirstChange()
    {
      var freqType =
        _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
      freqType.Value = FrequencyType.Absolute;
    }

    /// <summary>
    /// For an Absolute range, defers to the base logic. Otherwise the start is computed from the
    /// band edges: a Negative side places the range below the band start, and any other side places
    /// it above the band stop.
    /// </summary>
    public override void Adjust()
    {
      var freqTypeObj =
        _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray")[m_index];
      var offsetSideObj
          = _data.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray")[m_index];
      var offsetStartObj
          = _data.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStartFreqArray")[m_index];
      var offsetStopObj
          = _data.SafeGet<IFrequencyParameterArray>("MsrSpurOffsetStopFreqArray")[m_index];
      var obStart
          = _data.SafeGet<IFrequencyParameter>("OBStartFreq");
      var obStop
        = _data.SafeGet<IFrequencyParameter>("OBStopFreq");

      if (freqTypeObj.Value.Equals(FrequencyType.Absolute))
      {
        // For Absolute Frequency type, base on current DepInfo calculation.
        base.Adjust();
        return;
      }

      if (offsetSideObj.Value.Equals(OffsetSide.Negative))
      {
        // Below the band, the lowest edge is the band start minus the larger offset. With OBStart
        // 1.8e9 and offset stop 5e6, the start is 1.795e9.
        double negativeStrart = obStart.Value - offsetStopObj.Value;
        // A result under the parameter's MinValue posts a coercion warning; the computed value is
        // still assigned on the next line.
        if (negativeStrart < ((IFrequencyParameter)ExternalObject).MinValue)
        {
          IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
          if (messageService != null)
          {
            messageService.PostWarningMsg(ScpiStatusNumber.VALUECOERSIONINFO, "");
          }
        }

        ((IDataObject)ExternalObject).Value = negativeStrart;
      }
      else
      {
        // Above the band, the start is the band stop plus the smaller offset. With OBStop 1.88e9
        // and offset start 1e6, the start is 1.881e9.
        double positiveStrat = obStop.Value + offsetStartObj.Value;
        // A result over MaxValue posts the same coercion warning before the assignment.
        if (positiveStrat > ((IFrequencyParameter)ExternalObject).MaxValue)
        {
          IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
          if (messageService != null)
          {
            messageService.PostWarningMsg(ScpiStatusNumber.VALUECOERSIONINFO, "");
          }
        }

        ((IDataObject)ExternalObject).Value = positiveStrat;
      }

    }
  }       
  #endregion // Dependencies
}
