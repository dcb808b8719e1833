// Stand-in for the host platform's data model: ITemperatureParameter (Keysight.SA.Data), a
// temperature-valued double parameter with its own data element.
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace Keysight.SA.Data
{
    public interface ITemperatureParameter : IQuantityParameter, IDoubleParameter, IFloatingPointParameter<double>, INumericParameter<double>, INumericParameter, IParameter, IDataObject, IScpiFactoryObject, ISetting, IParameter<double>, IFormatAdapter<SANumericUIAdapter>, IDynamicMinMax<double, IDoubleParameter>
    {
        new SATemperatureDataElement DataElement { get; }
    }
}
