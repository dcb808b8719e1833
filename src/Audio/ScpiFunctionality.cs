/*
 * Builds a SCPI query that takes an AudioGain and an integer and returns a list of numbers
 * produced by a supplied delegate. CreateShellParameterWithDelegate wraps that query in a
 * ShellParameter whose callback constructs it. DiagnosticsStateFactory uses this for its VRMS
 * query.
 */
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Hooks;
using System.Diagnostics.CodeAnalysis;
using BriroDor.InstInterfaces;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.SA.Data.ListParameter;

namespace BriroDor.Measurements.Audio
{
    static public class ScpiFunctionality
    {
        public delegate ListValue GetListValueByEnumIntDelegate(AudioGain e, int i);
        
        static public ShellParameter CreateShellParameterWithDelegate(GetListValueByEnumIntDelegate del)
        {
            // The callback ignores its parameter argument and builds a new query, with fresh data
            // elements, every time it runs.
            return new ShellParameter(delegate(ScpiParameter parameter)
            {
                return CreateGetDoubleByEnumIntQuery(del);
            }, null);
        }

        private static ScpiQuery CreateGetDoubleByEnumIntQuery(GetListValueByEnumIntDelegate del)
        {
            // The enum argument starts at AudioGain.Input. The list element starts as a single
            // zero.
            EnumParameter enumParam = new EnumParameter(new EnumDataElement(AudioGain.Input));

            var intParam = new ScpiNumericParameter<int>(new IntDataElement());
            ListParameter listParam = new ListParameter(new ListDataElement(new ListValue(new double[] { 0 })));
            listParam.DoLittleEndian = false;
            listParam.UseSadSingleDoublePatch = true;
            // Responses use the IntAsciiWithCount format, and each double is written through a
            // decimal parameter with Relative(10) accuracy.
            listParam.OutputFormat = ListResponseFormat.IntAsciiWithCount;
            listParam.OutputParameter = new DecimalNumericParameter(new DoubleDataElement(0,
               Keysight.Ccl.Api.UI.AccuracyFactory.Relative(10)));
            listParam.DoLittleEndian = false;

            // The list element comes first, followed by the two argument elements in the
            // delegate's parameter order: AudioGain, then int.
            var action = new QueryUIAction(del, listParam.DataElement, enumParam.DataElement, intParam.DataElement);
            return new ScpiQuery(new ScpiParameter[] { enumParam, intParam }, action, new ScpiParameter[] { listParam });
        }
    }
}
