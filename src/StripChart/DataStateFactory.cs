/*
 * Creates the per-trace storage for strip-chart data: two arrays of float lists, the data trace
 * and the current data trace, plus an int array of trace lengths, each sized to TRACE_NUM. Every
 * element starts with an empty key and display name, and an empty list or zero length as its
 * default. The list arrays are volatile and not saved or recalled, while the length array uses
 * preset save-recall.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.StripChart
{
  [DesignerCategory("")]
  public class DataStateFactory : StateFactoryBase
  {
    public DataStateFactory()
      : base("DataStateFactory")
    {
      // DataTrace
      m_dataTrace = new SAListParameterArray<float>();
      m_dataTrace.Key = NameStrings.DataTrace;
      m_dataTrace.CustomerVisible = true;
      m_dataTrace.DisabledErrorMessage = "";
      m_dataTrace.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.NonSaveRecallVolatile;
      // Size is set before the loop, which configures elements 0 through TRACE_NUM-1.
      m_dataTrace.Size = (int)StripChartMeasurement.TRACE_NUM;
      for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++)
      {
        m_dataTrace[i].Key = "";
        m_dataTrace[i].DisplayName ="";       
        m_dataTrace[i].FormatProvider = null;
        // Each trace defaults to a new empty float list rather than null.
        m_dataTrace[i].DefaultValue = new SAListValue<float>(new float[0]);
      }



      // This array mirrors m_dataTrace in size, defaults and volatility, but is registered under
      // its own key.
      m_currentDataTrace = new SAListParameterArray<float>();
      m_currentDataTrace.Key = NameStrings.CurrentDataTrace;
      m_currentDataTrace.CustomerVisible = true;
      m_currentDataTrace.DisabledErrorMessage = "";
      m_currentDataTrace.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.NonSaveRecallVolatile;
      m_currentDataTrace.Size = (int)StripChartMeasurement.TRACE_NUM;
      for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++)
      {
         m_currentDataTrace[i].Key = "";
        m_currentDataTrace[i].DisplayName ="";       
        m_currentDataTrace[i].FormatProvider = null;
        m_currentDataTrace[i].DefaultValue = new SAListValue<float>(new float[0]);
      }

      // Trace lengths default to 0, one per trace, and unlike the lists they are kept with presets
      // and save-recall.
      m_dataTraceLength = new IntParameterArray();
      m_dataTraceLength.Key = NameStrings.DataTraceLength;
      m_dataTraceLength.SaveRecallType = Keysight.SA.Data.SettingSaveRecallTypes.PresetSaveRecallRange;
      m_dataTraceLength.Size = (int)StripChartMeasurement.TRACE_NUM;
      for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++)
      {
        m_dataTraceLength[i].Key = "";        
        m_dataTraceLength[i].DisplayName ="";       
        m_dataTraceLength[i].FormatProvider = null;
        m_dataTraceLength[i].DefaultValue = 0;
      }

            

    }

    private SAListParameterArray<Single> m_dataTrace;
    private SAListParameterArray<Single> m_currentDataTrace;
    private IIntParameterArray m_dataTraceLength;

  }
}
