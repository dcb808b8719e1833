/*
 * Represents the radio standard enum parameter, looked up by BriroDor.Names.RadioStandard, as a
 * dependency object whose sole superior is RadioDeviceDepInfo, so a radio device change reaches
 * it.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info class for RadioStd
    /// </summary>
    public class RadioStdDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="data"></param>
        public RadioStdDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(BriroDor.Names.RadioStandard), data, Superiors)
        {
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Static initializers run before any instance is built, so the base constructor call
        /// already receives the filled array.
        /// </summary>
        private static readonly Type[] Superiors = new Type[]
                                                       {
                                                           typeof (RadioDeviceDepInfo),
                                                       };

    }
}
