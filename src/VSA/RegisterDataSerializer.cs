/*
 * Recalls a saved file into one of the measurement's data registers and, when data is shown in
 * traces, labels the active trace with that register's name; export always returns false.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC;
using AgtVsaAssetsLib;

namespace BriroDor.Measurements.VSA
{
    public class RegisterDataSerializer : VsaSerializerBase
    {
		
		public const BriroDor.Serialize.DataContainerType MyDataContainerType = DataContainerType.REGISTER_DATA;
        //...................................
        public RegisterDataSerializer(MeasurementBase meas) : base(meas as IVsaMeasurementBase)
        {
            FileNameFilter = FileDialogFilter(true);
            FilterIndex = InitialFilterIndex;
            InitialDirectory = @"VSA\data\traces";
            FilePrefix = "Trace";
            // TraceDataSerializer sets this flag to false; this serializer sets it to true.
            _importable = true;
        }
        //............................................
        protected override String DefaultExtension
        {
            get { return "sdf"; }
        }
        //.........................................
        protected override bool DoExport(string path, int index)
        {
            return false;
        }
        //.........................................
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            try
            {
                // Here index is a zero-based register index.
                DataRegister reg = Measurement.DataRegisters[index];
                reg.RecallFile(path);
                IBooleanParameter disp = Measurement.DataDictionary[NameStringApp.DispInTrace] as IBooleanParameter;
                if (disp.Value)
                {
                    IIntParameter actv = Measurement.DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
                    IStringParameter name = Measurement.DataDictionary[TraceStateFactory.KeyTrc(NameStringTrace.DataName, actv.Value, "")] as IStringParameter;
                    // The label is one-based: index 0 gives "D1" and index 2 gives "D3".
                    name.Value = ("D" + (index += 1).ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                // Failures are posted as advisory messages rather than SCPI errors, and the import
                // reports false.
                Measurement.MessageService.PostAdvisoryMsg(e.Message);
                return false;
            }
        }
    }
}
