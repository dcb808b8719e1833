/*
 * Maps hardware center, start and stop frequencies to their user-facing values by adding the
 * frequency offset. On each offset change, it moves the UI limits in an order that keeps the new
 * values inside them. FirstChange and Adjust both call AdjustFreqUIs. FirstChange also moves the
 * trace zoom center by the same amount. The direction of the change is found by comparing the
 * offset with the previous offset.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Utils;
using BriroDor.Graph;
using BriroDor.Types;
using BriroDor.Measurements;
using System.Collections;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    public class FreqOffsetDepInfo : DataObjDepInfo
    {
        #region Public Methods
        public FreqOffsetDepInfo(IDataDictionary info)
            : base(info["Frequency Offset"], info, _superiors, null)
        {
            // These are direct casts rather than SafeGet calls, so a missing entry or a wrong type
            // throws here.
            _cfUI = (IFrequencyParameter)info["Center Frequency UI"];
            _startUI = (IFrequencyParameter)info["Start Frequency UI"];
            _stopUI = (IFrequencyParameter)info["Stop Frequency UI"];
            _cfHW = (IFrequencyParameter)info["Center Frequency"];
            _startHW = (IFrequencyParameter)info["Start Frequency"];
            _stopHW = (IFrequencyParameter)info["Stop Frequency"];
            _zoomCf = info.SafeGet<IFrequencyParameter>("TraceZoomCF");
            _pdb = (Hashtable)info.SafeGet<Hashtable>("PlatformDatabase");
            _inputPort = info.SafeGet<IEnumParameter>("Input Port");
            // This replaces the field's initial 10.0 with the value taken from the dictionary.
            _nonZeroSpanMin = DepInfoUtility.GetNonZeroSpanMin(info);
        }
        #endregion

        #region Private Methods
        #region Helper Methods

        /// <summary>
        /// Computes each UI value as hardware value plus offset. For example, a 100 MHz hardware
        /// center with a 1 MHz offset shows as 101 MHz.
        /// </summary>
        private void AdjustFreqUIs()
        {
            double offset = (double)_externalObj.Value;
            // If there is no previous value, 1e11 is used instead. Any offset below that then
            // takes the decreasing branches.
            double prevOffsetOrMagicNumber = (double)(_externalObj.PreviousValue ?? (object)1e11);

            // These methods handle calculation of min and max values; call before setting the values.
            double minSpan= _nonZeroSpanMin / 2;
			// When the offset rises, the maximum limits are raised first so that the larger values
			// about to be written are not rejected. The minimum limits are raised only after the
			// values have moved.
			if (offset > prevOffsetOrMagicNumber)
            {
                FreqAdjUtilities.OffsetMaxValueFromDbMax(_cfUI, null, _pdb, -offset + minSpan, _data, true);
                _startUI.MaxValue = _startHW.MaxValue + offset;
                _stopUI.MaxValue = _stopHW.MaxValue + offset;
            }
            else if (offset < prevOffsetOrMagicNumber)
			{
                // When the offset falls, the minimum limits are lowered first. The maximum limits
                // are lowered after the values are written, mirroring the rising case.
                FreqAdjUtilities.OffsetMinValueFromDbMin(_cfUI, _pdb, offset + minSpan, _data, true);
                _startUI.MinValue = _startHW.MinValue + offset;
                _stopUI.MinValue = _stopHW.MinValue + offset;
            }
            
            
            
            // Adjust method determines value,called after code to update min and max values.
			double newCfUi = _cfHW.Value + offset;
            // All three UI values are rewritten on every call, even when the offset is unchanged.
            _cfUI.Value = newCfUi;
            _startUI.Value = _startHW.Value + offset;
            _stopUI.Value = _stopHW.Value + offset;
            
            
            
            // This second pass tightens the limit on the side left loose by the first pass, now
            // that the values have moved.
            if (offset < prevOffsetOrMagicNumber)
            {
                // The center limit is recomputed again only for the MMIMB input port. Start and
                // stop limits are updated for every port.
                if (_inputPort.Value.Equals(SignalInput.MMIMBInput))
                {
                    FreqAdjUtilities.OffsetMaxValueFromDbMax(_cfUI, null, _pdb, -offset + minSpan, _data, true);
                }

                _startUI.MaxValue = _startHW.MaxValue + offset;
                _stopUI.MaxValue = _stopHW.MaxValue + offset;


            }
            else if (offset > prevOffsetOrMagicNumber)
            {
                // Determine the min cf, then adjust the frequencies flanking cf down to the min cf
                if (_inputPort.Value.Equals(SignalInput.MMIMBInput))
                {
                    FreqAdjUtilities.OffsetMinValueFromDbMin(_cfUI, _pdb, offset + minSpan, _data, true);
                }

                _startUI.MinValue = _startHW.MinValue + offset;
                _stopUI.MinValue = _stopHW.MinValue + offset;
                
            }
       
        }

        #endregion
        #endregion

        #region IDependencyInfo Members
        public override void FirstChange()
        {
            // Run the depinfo code of overridden FirstChange
            base.FirstChange();

            // The UI frequencies are updated before the zoom center, because the zoom limits are
            // taken from the new start and stop.
            AdjustFreqUIs();

            double offset = (double)_externalObj.Value;
            double prevOffsetOrMagicNumber = (double)(_externalObj.PreviousValue ?? (object)1e11);

            // The zoom center is moved only when it is enabled and the UI span is positive.
            if (_zoomCf.Enabled && _stopUI.Value > _startUI.Value)
            {
                if (offset > prevOffsetOrMagicNumber)
                {
                    _zoomCf.MaxValue = _stopUI.Value;
                }
                else if (offset < prevOffsetOrMagicNumber)
                {
                    _zoomCf.MinValue = _startUI.Value;
                }

                // this new logic to always adjust min and max values according to start and stop
                // also required fol 2-Tone which calls CreateZoomCf with SA spans
                _zoomCf.MaxValue = _stopUI.Value;
                _zoomCf.MinValue = _startUI.Value;
                // Shifts the zoom center by the change in offset. For example, with a previous
                // offset of 0 and a new offset of 2 MHz, 500 MHz becomes 502 MHz.
                _zoomCf.Value = _zoomCf.Value - prevOffsetOrMagicNumber + offset;
            }
        }

        public override void Adjust()
        {
            // The base adjustment runs before the UI values are recomputed.
            base.Adjust();

            AdjustFreqUIs();

            // in case the post-adjust depinfos really wanna know
            Visited = false;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Half of this value is added to the offset limits, giving the center frequency room for
        /// the minimum non-zero span.
        /// </summary>
        private double _nonZeroSpanMin = 10.0;
        // DepInfos that must adjust before us
        static Type[] _superiors = 
            new Type[]
                {
                typeof(CenterFreqDepInfo),
                typeof(StartDepInfo),
                typeof(StopDepInfo),
                typeof(SpanDepInfo),
            };

        IFrequencyParameter _cfUI;
        IFrequencyParameter _startUI;
        IFrequencyParameter _stopUI;
        IFrequencyParameter _cfHW;
        IFrequencyParameter _startHW;
        IFrequencyParameter _stopHW;
        IFrequencyParameter _zoomCf;
        /// <summary>
        /// This is the platform database used by the helper calls that derive the center frequency
        /// limits.
        /// </summary>
        Hashtable _pdb;
        /// <summary>
        /// Only the MMIMB input selects the extra center frequency limit updates.
        /// </summary>
        IEnumParameter _inputPort;

        #endregion
    }
}
