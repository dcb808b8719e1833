using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Dependency support for MER Limit State
    /// </summary>
    public class MERLimitStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public MERLimitStateDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IBooleanParameter>("MERLimitState"),
                data,
                m_superiors)
        {
            // This is the parameter that the base class manages, kept as a typed field so it can
            // be written.
            m_MERLimitState = data.SafeGet<IBooleanParameter>("MERLimitState");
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
            // A change of device type always switches the MER limit check back on. MERLimitDepInfo
            // then runs, because this class is one of its superiors.
            m_MERLimitState.Value = true;
        }



        /// <summary>
        /// An array of object types that will be needed to fully configure this object.
        /// </summary>
        private static readonly Type[] m_superiors =
        {
            typeof (DTMBDeviceTypeDepInfo)
        };

        /// <summary>
        /// Data members
        /// </summary>
        private IBooleanParameter m_MERLimitState;
    }
}
