/*
 * Keeps entry 0 of the Hopping Frequency List equal to the Center Frequency, and relies on its
 * base class for the fixed-length list behavior on first change.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CombinedWcdma
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Remoting;
    using Agilent.SAPhysics.Interfaces;
    using Keysight.SA.Data;
    using IListParameter = Keysight.SA.Data.IListParameter;
    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    class HoppingFreqListDepInfo : FixedLengthListParameterDepInfo
    {
        private IApplication m_application;

        public HoppingFreqListDepInfo(InstInterfaces.IDataDictionary data, BriroDor.Application.IApplication app)
           : base(data.SafeGet<IListParameter>("Hopping Frequency List"), data, new Type[] { typeof(CenterFreqIqMeasDepInfo) })
        { m_application = app; }

        /// <summary>
        /// Skipped while the application is recalling state, so a recalled list is kept as stored.
        /// Adjust does not call the base, so the length check runs only on FirstChange.
        /// </summary>
        public override void Adjust()
        {
            if (m_application.IsStateRecalling == false)
            {
                IListParameter param = (IListParameter)_externalObj;
                // The cast needs the list to hold doubles.
                double[] array = (double[])param.Value.ToArray();
                array[0] = _data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                param.Value = new ListValue(array);
            }
        }
    }
}
