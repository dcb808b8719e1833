/*
 * Defines the fast capture parameters (capture length, block size, a block maximum, a read pointer
 * and bit packing) and keeps the length, block and pointer on even values. For those three
 * parameters, the constructor attaches RoundIntToEven to ValueChanged, so each later change is
 * adjusted after it happens. SharingCollection is static and independent of any instance. It maps
 * four of the parameter keys to SCPI commands under the shared SENSE node, but only when the data
 * dictionary reports fast capture hardware as present or available as an upgrade. The constructor
 * calls SetupScpiCommand, but that method adds nothing.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;

using Keysight.Ccl.Api;
using Keysight.SA.Data;


namespace BriroDor.Measurements.VSA
{
    #region FastCaptStateFactory

    /// <summary>
    /// This Utility manages application parameters which are not specific to any one measurement. Settings which are
    /// VSA specific go in the VsaStateFactoryBase class since it is not directly derived from ApplicationBase.
    /// </summary>
    [DesignerCategory("")]
    class FastCaptStateFactory : VsaStateFactoryBase
    {
        #region Private Data

        // Fast Capture
        private IIntParameter _FastCaptureLength;
        private IIntParameter _FastCaptureBlock;
        private IIntParameter _FastCaptureBlockMax;
        private IIntParameter _FastCapturePointer;
        private IEnumParameter _FastCaptureBitPacking;

        #endregion

        /// <summary>
        /// Constructor for FastCapt parameters.
        /// </summary>
        /// <param name="meas"></param>
        public FastCaptStateFactory(VsaMeasurementBase meas) : base(meas, "FastCaptStateFactory")
        {
            #region Fast Capture
            _FastCaptureLength = new IntParameter();
            _FastCaptureLength.Key = NameStringFastCapt.FastCaptureLength;
            _FastCaptureLength.MinValue = 0;
            _FastCaptureLength.MaxValue = 10000000;
            _FastCaptureLength.DefaultValue = 1048576;
            _FastCaptureLength.Value = _FastCaptureLength.DefaultValue;
            // The handler is attached only after Value has been set to the default. So the initial
            // assignment of 1048576 is not passed through the rounding logic.
            _FastCaptureLength.ValueChanged += new EventHandler(RoundIntToEven);

            // The block maximum has no range, no rounding handler and no entry in
            // SharingCollection. It only carries the value 200000, which is separate from the
            // block's own MaxValue of 100000.
            _FastCaptureBlockMax = new IntParameter();
            _FastCaptureBlockMax.Key = NameStringFastCapt.FastCaptureBlockMax;
            _FastCaptureBlockMax.DefaultValue = 200000;
            _FastCaptureBlockMax.Value = _FastCaptureBlockMax.DefaultValue;

            _FastCaptureBlock = new IntParameter();
            _FastCaptureBlock.Key = NameStringFastCapt.FastCaptureBlock;
            _FastCaptureBlock.MinValue = 0;
            _FastCaptureBlock.MaxValue = 100000;
            _FastCaptureBlock.DefaultValue = 1024;
            _FastCaptureBlock.Value = _FastCaptureBlock.DefaultValue;
            _FastCaptureBlock.ValueChanged += new EventHandler(RoundIntToEven);

            _FastCapturePointer = new IntParameter();
            _FastCapturePointer.Key = NameStringFastCapt.FastCapturePointer;
            _FastCapturePointer.MinValue = 0;
            // The pointer's upper bound is copied from the length default, 1048576, once at
            // construction. Nothing in this class updates it when the capture length changes.
            _FastCapturePointer.MaxValue = _FastCaptureLength.DefaultValue;
            _FastCapturePointer.DefaultValue = 0;
            _FastCapturePointer.Value = _FastCapturePointer.DefaultValue;
            _FastCapturePointer.ValueChanged += new EventHandler(RoundIntToEven);

            _FastCaptureBitPacking = new EnumParameter<CaptureBitPackingType>();
            _FastCaptureBitPacking.Key = NameStringFastCapt.FastCaptureBitPacking;
            _FastCaptureBitPacking.DefaultValue = CaptureBitPackingType.Auto;
            _FastCaptureBitPacking.Value = _FastCaptureBitPacking.DefaultValue;
            #endregion

            SetupScpiCommand();
        }

        public static NameValueCollection SharingCollection(IDataDictionary data)
        {
            string SENSEshared = VsaStateFactoryBase.SENSEshared;
            // A new collection is always returned. When neither hardware check passes, the caller
            // gets it empty, so none of the fast capture commands are shared.
            NameValueCollection tempCollection = new NameValueCollection();
            if (FastCaptureCommon.IsFastCaptureHWAvailable(data) || FastCaptureCommon.IsFastCaptureAvailableForUpgrade(data))
            {
                #region Fast Capture
                VsaStateFactoryBase.MyShare(tempCollection, NameStringFastCapt.FastCaptureLength, SENSEshared, ":FCAPture:LENGth");
                VsaStateFactoryBase.MyShare(tempCollection, NameStringFastCapt.FastCaptureBlock, SENSEshared, ":FCAPture:BLOCk");
                VsaStateFactoryBase.MyShare(tempCollection, NameStringFastCapt.FastCapturePointer, SENSEshared, ":FCAPture:POINter");
                // The bit packing parameter's key is CaptureBitPacking, not FastCaptureBitPacking,
                // and its SCPI command is :FCAPture:WLENgth.
                VsaStateFactoryBase.MyShare(tempCollection, NameStringFastCapt.FastCaptureBitPacking, SENSEshared, ":FCAPture:WLENgth");
                #endregion
            }
            return tempCollection;
        }

        /// <summary>
        /// setup SCPI interfaces
        /// </summary>
        protected void SetupScpiCommand()
        {
        }

        /// <summary>
        /// Keeps an integer parameter even after a change, using the size of the step to decide
        /// how. A step of exactly one is treated as an increment or decrement and pushed one
        /// further in the same direction. Any other change that lands on an odd value is rounded
        /// down and reported. For example, 1024 to 1025 becomes 1026, 1024 to 1023 becomes 1022,
        /// and a typed 1001 becomes 1000. A sender that is not an IIntParameter is ignored.
        /// </summary>
        private static void RoundIntToEven(Object sender, EventArgs e)
        {
            IIntParameter intParameterObject = sender as IIntParameter;
            if (intParameterObject != null)
            {
                int target = intParameterObject.Value;
                int delta = target - intParameterObject.PreviousValue;
                if (delta == +1)
                {
                    intParameterObject.Value += 1;
                }
                else if (delta == -1)
                {
                    intParameterObject.Value -= 1;
                }
                else if ((target % 2) != 0)
                {
                    // Rounding here always goes down, so 7 becomes 6. The posted message carries
                    // scpi_numeric_rounded, which tells the user that the entered value was
                    // changed.
                    target = target - 1;
                    intParameterObject.Value = target;
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg(ScpiStatusNumber.scpi_numeric_rounded, CommonResources.FastCaptValueRoundedToEven);
                }
            }
        }
    }
    #endregion

    #region NameString
    /// <summary>
    /// Identifiers and default values needed to define parameters
    /// </summary>
    [DesignerCategory("")]
    public class NameStringFastCapt
    {
        #region private Data
        // Fast Capture Properties
        public static readonly string FastCaptureLength = "FastCaptureLength";
        public static readonly string FastCaptureBlock = "FastCaptureBlock";
        public static readonly string FastCaptureBlockMax = "FastCaptureBlockMax";
        public static readonly string FastCapturePointer = "FastCapturePointer";
        public static readonly string FastCaptureBitPacking = "CaptureBitPacking";
        #endregion
    }
    #endregion

}
