using System;
using Common.DR;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Vsa;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Factory class to create SteppedBucketDepInfo
    /// </summary>
    public class SteppedBucketDepFactory
    {
        /// <summary>
        /// Add Dependencies if available
        /// </summary>
        /// <param name="resolver">DR</param>
        /// <param name="dict">Data</param>
        public static void AddDeps(DependencyResolver resolver, IDataDictionary dict)
        {
            // Each dependency is registered only when the hardware reports the feature. A missing
            // parameter is therefore never resolved.
            if (IoUtils.IsIfDitheringAvailable)
            {
                resolver.Add(new IfDitheringStateDepInfo(dict));
            }

            if (IoUtils.IsImageProtectionAvailable)
            {
                resolver.Add(new ImageProtectionStateDepInfo(dict));
            }
        }

        /// <summary>
        /// Add Dependencies if available
        /// </summary>
        /// <param name="resolver">DR</param>
        /// <param name="dict">Data</param>
        /// <param name="superior">superior</param>
        public static void AddDeps(DependencyResolver resolver, IDataDictionary dict, params System.Type[] superior)
        {
            // Only the IF dithering dependency receives the superior types. Image protection is
            // added the same way in both overloads.
            if (IoUtils.IsIfDitheringAvailable)
            {
                resolver.Add(new IfDitheringStateDepInfo(dict, superior));
            }

            if (IoUtils.IsImageProtectionAvailable)
            {
                resolver.Add(new ImageProtectionStateDepInfo(dict));
            }
        }
    }

    /// <summary>
    /// Dependency information for IfDithering.
    /// </summary>
    public class IfDitheringStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Resolution Band Width
        /// </summary>
        private IFrequencyParameter _rbw;

        /// <summary>
        /// Resolution Bandwidth Shape
        /// </summary>
        private IEnumParameter _rbwShape;

        /// <summary>
        /// IF Dithering
        /// </summary>
        private IBooleanParameter _ifDithering;
        
        /// <summary>
        /// Center Frequency
        /// </summary>
        private IFrequencyParameter _centerFreq;
        
        /// <summary>
        /// Span
        /// </summary>
        private IFrequencyParameter _span;

        /// <summary>
        /// Initializes a new instance of the <see cref="IfDitheringStateDepInfo"/> class.
        /// </summary>
        /// <param name="info">Parameters Obj</param>
        public IfDitheringStateDepInfo(IDataDictionary info) : 
            base(info.SafeGet<IBooleanParameter>("IF Dithering"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IfDitheringStateDepInfo"/> class.
        /// </summary>
        /// <param name="info">Parameters Obj</param>
        /// <param name="superior">Superior Type</param>
        public IfDitheringStateDepInfo(IDataDictionary info, System.Type[] superior) : 
            base(info.SafeGet<IBooleanParameter>("IF Dithering"), info, superior)
        {
            // The fields are filled only by this overload. When the single-argument constructor is
            // used, they stay null and Adjust returns without doing anything.
            _ifDithering = (IBooleanParameter)_externalObj;

            _rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            _centerFreq = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _span = _data.SafeGet<IFrequencyParameter>("Span");
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            // Adjust does nothing unless all four related parameters were found in the dictionary.
            if (this._rbw == null || this._rbwShape == null ||
                this._centerFreq == null || this._span == null)
            {
                return;
            }

            // The start frequency passed in is center minus half the span. For example, a 1 GHz
            // center with a 100 MHz span gives 950 MHz.
            InfoBwUtils.AdjustIfDithering(this._rbw, (BriroDor.GPSA.RbwShape)this._rbwShape.Value, this._ifDithering, this._centerFreq.Value - (this._span.Value / 2.0));
        }
    }

    /// <summary>
    /// Dependency information for Image Protection.
    /// </summary>
    public class ImageProtectionStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageProtectionStateDepInfo"/> class.
        /// </summary>
        /// <param name="info">Parameters Obj</param>
        public ImageProtectionStateDepInfo(IDataDictionary info) : 
            base(info.SafeGet<IBooleanParameter>("Image Protection"))
        {
        }
    }
}
