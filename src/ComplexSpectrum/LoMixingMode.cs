using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;
using Common.DR;
namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the depedency of Lo mixing mode
    /// </summary>
    public class LoMixingMode : DataObjDepInfo
    {
        /// <summary>
        /// the constructor of the class
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public LoMixingMode(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("LoMixingMode"), data, _superiors)
        {
            // Mixing mode may only be edited while the input port is SpecA; other ports disable
            // it.
            _mixingMode = _externalObj as IEnumParameter;
        }

        /// <summary>
        /// Adjust the parameter of LoMixingMode.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (IoUtils.InputPortValue != BriroDor.Types.SignalInput.SpecA)
            {
                _mixingMode.Enabled = false;
            }
            else
            {
                _mixingMode.Enabled = true;
            }
        }

        /// <summary>
        /// The simple parameter
        /// </summary>
        private IEnumParameter _mixingMode;

        /// <summary>
        /// Depending on the SystemInputPortDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(SystemInputPortDepInfo) };
    }
}
