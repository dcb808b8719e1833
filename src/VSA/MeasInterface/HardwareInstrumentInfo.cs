/*
 * Describes a measurement-hardware instrument for the VSA layer from an address and a model
 * string. The constructor fixes name, priority, slot and options to constants. Every property
 * getter first calls ThrowIfDisposed and then returns a field set at construction. IsSimulated is
 * the one value derived on each read, from the address prefix.
 */
using System;

using BriroDor.Vsa;
using BriroDor.VsaInternal;

namespace BriroDor.Measurements.VSA.MeasInterface
{
    internal class HardwareInstrumentInfo : BriroDor.Vsa.HardwareInstrumentInfo
    {
        string _model = "";
        BriroDor.Vsa.InstrumentId _instrumentId;
        readonly string[] _roleNames =
            { "TimeInput", "Converter", "Calibrator", "Source" };
        string _name;
        VsaInternal.InstrumentModelId _instrumentModelId;
        int _priority;
        string _options = "";
        int _slot;

        internal HardwareInstrumentInfo(string address, string model)
        {
            ThrowIfDisposed();
            _model = model;

            // Id is keyed by the address while ModelId is keyed by the model, and both are tagged
            // as measurement hardware.
            _instrumentId = new BriroDor.Vsa.InstrumentId(InstrumentType.MeasurementHardware, address);
            _name = "Agilent Signal Analyzer";
            _priority = 3;
            _slot = -1;
            _options = "";

            _instrumentModelId = new VsaInternal.InstrumentModelId(InstrumentType.MeasurementHardware, model);
        }

        #region HardwareInstrumentInfo Properties
        /// <summary>
        /// Nothing here assigns _slot after the constructor, so this stays -1 for every instance.
        /// </summary>
        public override int Slot
        {
            get
            {
                ThrowIfDisposed();
                return _slot;
            }
        }
        public override string Name
        {
            get
            {
                ThrowIfDisposed();
                return _name;
            }
        }
        public override BriroDor.Vsa.InstrumentId Id
        {
            get
            {
                ThrowIfDisposed();
                return _instrumentId;
            }
        }
        public override bool IsSimulated
        {
            get
            {
                ThrowIfDisposed();
                // An address such as "SIM1" reports true, while a null address or one starting
                // with any other text reports false. StartsWith with a single string argument
                // compares using the current culture.
                if (_instrumentId.Address == null
                    || !_instrumentId.Address.StartsWith("SIM"))
                    return false;
                return true;
            }
        }
        public override VsaInternal.InstrumentModelId ModelId
        {
            get
            {
                ThrowIfDisposed();
                return _instrumentModelId;
            }
        }
        public override string Model
        {
            get
            {
                ThrowIfDisposed();
                return _model;
            }
        }
        /// <summary>
        /// Always 3 here, since the constructor is the only place _priority is set.
        /// </summary>
        public override int Priority
        {
            get
            {
                ThrowIfDisposed();
                return _priority;
            }
        }
        public override string Options
        {
            get
            {
                ThrowIfDisposed();
                return _options;
            }
        }
        #endregion
    }
}
