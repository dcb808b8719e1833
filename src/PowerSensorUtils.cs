using System;
using System.Linq;
using BriroDor.Measurements;
using BriroDor.Instrument;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Data;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.Physics;
using BriroDor.Graph;
using MeasCoreCommon;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Measurement;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
#if WITH_VSA
#endif
using BriroDor.Common;
using BriroDor.Physics;
using BriroDor.Vsa.LTE;
using BriroDor.Types;
using BriroDor.Dsp;

namespace BriroDor.Measurements
{
    public static class PowerSensorUtils
    {
        public static void ClearPowerSensorData(IDataDictionary data)
        {
            StringParameter modelParameter = data.SafeGet<StringParameter>("PowerSensorModelNumber");
            StringParameter optionParameter = data.SafeGet<StringParameter>("PowerSensorOption");
            StringParameter serialParameter = data.SafeGet<StringParameter>("PowerSensorSerialNumber");
            IntParameter calDateTimeParameter = data.SafeGet<IntParameter>("PowerSensorCalDate");
            DoubleParameter cfData = data.SafeGet<DoubleParameter>("PowerSensorRefCf");
            ListParameter cfFreqParameter = data.SafeGet<ListParameter>("PowerSensorCfFreq");
            ListParameter cfDataParameter = data.SafeGet<ListParameter>("PowerSensorCfData");
            modelParameter.Value = modelParameter.DefaultValue;
            optionParameter.Value = optionParameter.DefaultValue;
            serialParameter.Value = serialParameter.DefaultValue;
            calDateTimeParameter.Value = calDateTimeParameter.DefaultValue;
            cfData.Value = cfData.DefaultValue;
            cfFreqParameter.Value = new ListValue(new double[0]);
            cfDataParameter.Value = new ListValue(new double[0]);
        }
        public static void ClearCalFactor(IDataDictionary data)
        {
            ListParameter cfFreqParameter = data.SafeGet<ListParameter>("PowerSensorCfFreq");
            ListParameter cfDataParameter = data.SafeGet<ListParameter>("PowerSensorCfData");
            cfFreqParameter.Value = new ListValue(new double[0]);
            cfDataParameter.Value = new ListValue(new double[0]);
        }
        public static void AppendCalFactor(IDataDictionary data, ListValue list)
        {
            ListParameter cfFreqParameter = data.SafeGet<ListParameter>("PowerSensorCfFreq");
            ListParameter cfDataParameter = data.SafeGet<ListParameter>("PowerSensorCfData");
            int oldCnt = Math.Min(cfFreqParameter.Value.Length, cfDataParameter.Value.Length);
            int newCnt = (int)(Math.Floor((double)list.Length / 2) * 2) / 2;
            int totalCnt = oldCnt + newCnt;
            double[] cfFreqValues = new double[totalCnt];
            double[] cfDataValues = new double[totalCnt];
            for (int i = 0; i < totalCnt; i++)
            {
                if (i < oldCnt)
                {
                    cfFreqValues[i] = (double)(cfFreqParameter.Value[i]);
                    cfDataValues[i] = (double)(cfDataParameter.Value[i]);
                }
                else
                {
                    int idx = i - oldCnt;
                    cfFreqValues[i] = (double)(list[idx * 2]);
                    cfDataValues[i] = (double)(list[idx * 2 + 1]);
                }
            }
            cfFreqParameter.Value = new ListValue(cfFreqValues);
            cfDataParameter.Value = new ListValue(cfDataValues);
        }
        public static void ReplaceCalFactor(IDataDictionary data, ListValue list)
        {
            ListParameter cfFreqParameter = data.SafeGet<ListParameter>("PowerSensorCfFreq");
            ListParameter cfDataParameter = data.SafeGet<ListParameter>("PowerSensorCfData");
            int newCnt = (int)(Math.Floor((double)list.Length / 2) * 2) / 2;
            double[] cfFreqValues = new double[newCnt];
            double[] cfDataValues = new double[newCnt];
            for (int i = 0; i < newCnt; i++)
            {
                cfFreqValues[i] = (double)(list[i * 2]);
                cfDataValues[i] = (double)(list[i * 2 + 1]);
            }
            cfFreqParameter.Value = new ListValue(cfFreqValues);
            cfDataParameter.Value = new ListValue(cfDataValues);
        }
    }

}
