using BriroDor.MAC;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Base class AssignOperation.
    /// </summary>
    public class AssignOperationBase
    {
        /// <summary>
        /// Optionally set entries in a key-pair table. 
        /// Subclasses implementing this should "base.SetupKeyPairTable(). 
        /// At the end of adding key-pairs.
        /// 
        /// NOTE: Normally this won't be overridden.
        /// </summary>
        /// <param name="setupAssistant">SetupAssistant object, not null</param>
        public virtual void SetupKeyPairTable(SetupAssistant setupAssistant)
        {
            // By default don't do anything for this. 
        }

        /// <summary>
        /// Subclasses to implement Execute operation. 
        /// Subclasses implementing this should "base.Execute(setupAssistant) in the beginning.
        /// 
        /// </summary>
        /// <param name="setupAssistant">SetupAssistant object, not null</param>
        public virtual void Execute(SetupAssistant setupAssistant)
        {
            // By default don't do anything for this. 
        }

        /// <summary>
        /// Get the value of specified IDataObject or defaultValue
        /// </summary>
        /// <typeparam name="TYPE"></typeparam>
        /// <param name="dic">LocalDataDictionary</param>
        /// <param name="varName">variable name</param>
        /// <param name="defaultValue">default value returned when this variable was not found</param>
        /// <returns>variable value. If not found returns defaultValue</returns>
        protected static TYPE Extract<TYPE>(IDataDictionary dic, string varName, TYPE defaultValue)
        {
            // A missing entry, or one that is not an IParameter, gives defaultValue rather than
            // throwing.
            var data = dic[varName] as IParameter;
            // The cast is unchecked against TYPE, so a stored value of another type throws
            // InvalidCastException rather than falling back to defaultValue.
            return data == null ? defaultValue : (TYPE)data.Value;
        }
    }
}
