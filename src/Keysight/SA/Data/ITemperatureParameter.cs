namespace Keysight.SA.Data
{
    using BriroDor.InstInterfaces;
    using BriroDor.Types;    
    using Agilent.Vsa.Measurement.Interop;
    
    /// <summary>
    /// Temperature-valued parameter. It combines the double numeric, quantity, SCPI, formatting and
    /// dynamic min/max contracts, and exposes its typed backing data element.
    /// </summary>
    public interface ITemperatureParameter : IQuantityParameter, IDoubleParameter, IFloatingPointParameter<double>, INumericParameter<double>, INumericParameter, IParameter, IDataObject, IScpiFactoryObject, ISetting, IParameter<double>, IFormatAdapter<SANumericUIAdapter>, IDynamicMinMax<double, IDoubleParameter>
    {
        /// <summary>
        /// Gets the backing data element associated with this parameter object.
        /// </summary>
        SATemperatureDataElement DataElement { get; }
    }
}
