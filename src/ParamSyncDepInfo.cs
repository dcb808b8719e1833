using System;

using BriroDor.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Propagates the value of source to destination
    /// Only set the value on change of the sourceKey via the data.controlvalue event
    /// </summary>
    public class ParamSyncDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// DepInfo that will adjust dest param to the value of src param if dest param changes
        /// </summary>
        /// <param name="dict">Source of data for both the source and destination param objects. </param>
        /// <param name="syncAlways">if true the destination parameter is set to the value of the source on every adjust. </param>
        /// <param name="sourceKey">Key of the source parameter in the dictionary.</param>
        /// <param name="destinationKey">Key of the destination parameter in the dictionary.</param>

        protected string m_sourceKey;
        protected bool m_syncAlways;

        /// <summary>
        /// The source key also serves as the superior name, so a change of the source triggers the
        /// adjust.
        /// </summary>
        public ParamSyncDepInfo(IDataDictionary dict, bool syncAlways, string sourceKey, string destinationKey)
            : this(dict, syncAlways, sourceKey, destinationKey, sourceKey)
        { }
        /// <summary>
        /// derived classes use this constructor to set the superior name
        /// </summary>
        public ParamSyncDepInfo(IDataDictionary dict, bool syncAlways, string sourceKey, string destinationKey, string superiorName)
            : base(dict.SafeGet<IParameter>(destinationKey), dict, new string[] { superiorName}, 
            string.Concat(sourceKey, "_", destinationKey, "_Sync"))
        {
            m_sourceKey = sourceKey;
            m_syncAlways = syncAlways;
        }

        public override void Adjust()
        {
            // Without syncAlways the copy happens only when an instigator triggered the adjust, so
            // an initial pass does not overwrite the destination.
            if (m_syncAlways || _dependencyResolver.Instigator != null)
            {
                ((IParameter)_externalObj).Value = ConvertValue(_data.SafeGet<IParameter>(m_sourceKey).Value);
            }
        }
        /// <summary>
        /// Allows for type conversion in derived implementations
        /// </summary>
        protected virtual object ConvertValue(object value)
        {
            return value;
        }

    }
    /// <summary>
    /// Propagates the value of source Array to destination Array
    /// Only set the value on change of the sourceKey via the data.controlvalue event
    /// </summary>
    public class ParamArraySyncDepInfo : ParameterArrayDepInfo
    {
        protected string m_sourceKey;
        protected bool m_syncAlways;

        public ParamArraySyncDepInfo(IDataDictionary dict, bool syncAlways, string sourceKey, string destinationKey)
            : this(dict, syncAlways, sourceKey, destinationKey, sourceKey)
        { }
        /// <summary>
        /// derived classes use this constructor to set the superior name
        /// </summary>
        public ParamArraySyncDepInfo(IDataDictionary dict, bool syncAlways, string sourceKey, string destinationKey, string superiorName)
            : base(dict, destinationKey, new string[] { superiorName }, 
            string.Concat(destinationKey, "_", sourceKey, "_Sync"))
        {
            m_sourceKey = sourceKey;
            m_syncAlways = syncAlways;
        }

        public override void Adjust()
        {
            if (m_syncAlways || _dependencyResolver.Instigator != null)
            {
                IParameterArray destParam = (IParameterArray)_externalObj;
                object sourceObj = _data[m_sourceKey];
                // A single source parameter is copied into every element of the destination array.
                if (sourceObj is IParameter)
                {
                    IParameter sourceParam = (IParameter)sourceObj;
                    for (int i = 0; i < destParam.Size; i++)
                    {
                        destParam[i].Value = ConvertValue(sourceParam.Value);
                    }
                }
                else if (sourceObj is IParameterArray)
                {
                    IParameterArray sourceParam = (IParameterArray)sourceObj;
                    // Array sources copy only the overlapping elements; extra destination elements
                    // keep their values.
                    for (int i = 0; i < Math.Min(destParam.Size, sourceParam.Size); i++)
                    {
                        destParam[i].Value = ConvertValue(sourceParam[i].Value);
                    }
                }

            }
        }
        /// <summary>
        /// Allows for type conversion in derived implementations
        /// </summary>
        protected virtual object ConvertValue(object value)
        {
            return value;

        }

    }


    public class PeakPowerDepInfo : DataObjDepInfo
    {
        public PeakPowerDepInfo(IDoubleParameter peakPower) : base(peakPower)
        {
        }
    }

}
