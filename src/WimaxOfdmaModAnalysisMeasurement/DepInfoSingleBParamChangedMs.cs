/*
 * Raises one dependency change whenever any of six single-burst setup parameters changes, by
 * hooking the base OnChanged handler to each parameter's ValueChanged event. The empty name array
 * gives it no superiors.
 */
using Common.DR;
using DR = Common.DR;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSingleBParamChangedMs : DR.DependencyInfo
    {
        public DepInfoSingleBParamChangedMs(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(new string[0])
        {
            // These direct casts throw InvalidCastException if an entry is not the expected
            // parameter type.
            var myModType = (Keysight.SA.Data.IEnumParameter)dic["SetupSingleBurstModTypeMs"];
            var myShape = (Keysight.SA.Data.IEnumParameter)dic["SetupSingleBurstShapeMs"];
            var myIntSCP = (Keysight.SA.Data.IIntParameter)dic["SetupSingleBurstSubChanIntervalMs"];
            var myOffSCP = (Keysight.SA.Data.IIntParameter)dic["SetupSingleBurstSubChanOffsetMs"];
            var myOffSym = (Keysight.SA.Data.IIntParameter)dic["SetupSingleBurstSymbolIntervalMs"];
            var myIntSym = (Keysight.SA.Data.IIntParameter)dic["SetupSingleBurstSymbolOffsetMs"];
            // Every subscription uses the same handler, so a change to any one parameter raises
            // the same event.
            myModType.ValueChanged += OnChanged;
            myShape.ValueChanged += OnChanged;
            myIntSCP.ValueChanged += OnChanged;
            myOffSCP.ValueChanged += OnChanged;
            myOffSym.ValueChanged += OnChanged;
            myIntSym.ValueChanged += OnChanged;
        }
    }
}
