using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Dependency support for Symbol Rate State
    /// </summary>
    public class SymbolRateStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public SymbolRateStateDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IBooleanParameter>("SymbolRateState"),
                data,
                m_superiors)
        {
            // The Radio BW parameter is kept as a field, but Adjust only touches the state flag.
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_symbolRateState = data.SafeGet<IBooleanParameter>("SymbolRateState");
        }


        /// <summary>
        /// <para>Adjusts this object's dependent object.</para>
        /// <remarks>
        /// You need to override this only if this object is a superior
        /// to another DataObjDepInfo object.  Also, be sure to call the
        /// base implementation if you override this.
        /// </remarks>
        /// </summary>
        public override void Adjust()
        {
            // Any change of Radio BW forces the symbol-rate state back on, whatever the user had
            // set. Because SymRateDepInfo lists this class as a superior, the symbol rate is then
            // recalculated from the band.
            m_symbolRateState.Value = true;
        }




        /// <summary>
        /// An array of object types that will be needed to fully configure this object.
        /// </summary>
        private static readonly Type[] m_superiors =
        {
            typeof (RadioBWDepInfo)
        };

        /// <summary>
        /// Data members
        /// </summary>
        private IEnumParameter m_radioBW;
        /// <summary>
        /// The same parameter that the base class manages, kept here as a typed field so Adjust can
        /// write its value.
        /// </summary>
        private IBooleanParameter m_symbolRateState;




    }
}
