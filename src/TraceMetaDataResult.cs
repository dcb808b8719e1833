/*
 * Compares the metadata imported with a trace against the instrument's metadata definition and
 * keeps the outcome. The result holds the keys the definition lacks, the keys whose values differ
 * at the chosen trace indexes, the imported collection itself, and a SpectrumMetaData built from
 * the imported values. The constructor calls the virtual Initialize before any comparison, so the
 * IgnoredKeys list is in place; those keys are skipped both there and in IsCurrent. IsCurrent
 * later repeats the value check against any collection, and the importer uses it to decide whether
 * markers need to be flagged.
 */
using System.Collections.Generic;
using System.Linq;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TraceMetaDataResult : IMetaDataResult
    {
        /// <summary>
        /// Its TraceResultType array gives the destination trace's type, which is passed to
        /// ToSpectrumMetaData.
        /// </summary>
        protected IDataDictionary _dataDictionary;
        protected IMetaDataCollection _currentUiMetaData;
        protected SpectrumMetaData _currentInternalMetaData;

        /// <summary>
        /// This holds the destination index, not the index the values were read from in the
        /// imported data.
        /// </summary>
        public int TraceIndex { get; private set; }
        public IMetaDataCollection ImportedMetaData { get; private set; }
        public string[] NoMatchKeys { get; private set; }
        public string[] DifferentKeys { get; private set; }
        public string[] IgnoredKeys { get; protected set; }
        public SpectrumMetaData SpectrumMetaData { get; protected set; }

        /// <summary>
        /// Indicates whether the result is current. 
        /// </summary>
        /// <param name="currentMetaData">user interface settings</param>
        /// <param name="destIndex">corresponding value in currentMetaData</param>
        /// <param name="index">comparing value in this object, this value may be 0 if this object contains no array values or contains only 1 value</param>
        /// <returns>true if current state, otherwise return false</returns>
        public virtual bool IsCurrent(IMetaDataCollection currentMetaData, int destIndex, int index = 0)
        {
            bool isCurrent = true;
            MetaData[] importedParams = ImportedMetaData.Values;
            try
            {
                foreach (var itemParam in importedParams)
                {
                    if (!IgnoredKeys.Contains(itemParam.Key))
                    {
                        MetaData itemParamInContainer = currentMetaData[itemParam.Key];
                        // Array parameters are read at the trace index being compared, and scalar
                        // parameters always at 0. The same rule is used on both sides and in the
                        // constructor.
                        object uiVal = itemParamInContainer.IsArray ? itemParamInContainer.GetCurrentValue(destIndex) : itemParamInContainer.GetCurrentValue(0);
                        object beComparedVal = itemParam.IsArray ? itemParam.GetCurrentValue(index) : itemParam.GetCurrentValue(0);

                        isCurrent = uiVal.Equals(beComparedVal);
                        if (!isCurrent)
                        {
                            break;
                        }
                    }
                }

            }
            catch
            {
                isCurrent = false;
            }
            return isCurrent;
        }

        /// <summary>
        /// Initialize runs first because it sets IgnoredKeys, which the comparison loop reads.
        /// Since it is virtual, a subclass override runs before the subclass constructor body.
        /// </summary>
        public TraceMetaDataResult(int srcIndex, int destIndex, IMetaDataCollection srcMetaData, IMetaDataCollection destMetaData, IDataDictionary dataDictionary)
        {
            this.TraceIndex = destIndex;
            _dataDictionary = dataDictionary;
            _currentUiMetaData = destMetaData;
            Initialize();

            MetaData[] srcParams = srcMetaData.Values;
            MetaData[] destParams = destMetaData.Values;

            List<string> noMatchList = new List<string>();
            List<string> differentMatchList = new List<string>();

            foreach (var srcItem in srcParams)
            {                
                if (IgnoredKeys == null || !IgnoredKeys.Contains(srcItem.Key))
                {                    
                    // Keys are matched by exact string equality. A key found in the source but not
                    // in the definition goes into NoMatchKeys, and its value is not compared.
                    var destItem = destParams.FirstOrDefault(item => (item.Key == (srcItem.Key)));
                    if (destItem == null || destItem.Key == string.Empty)
                    {                        
                        noMatchList.Add(srcItem.Key);                        
                    }
                    else
                    {
                        var destValue = destItem.IsArray ? destItem.GetCurrentValue(destIndex) : destItem.GetCurrentValue(0);
                        var srcValue = srcItem.IsArray ? srcItem.GetCurrentValue(srcIndex) : srcItem.GetCurrentValue(0);
                        // Equals is called on the destination value, so both values must box to
                        // the same type and value to count as equal.
                        if (!destValue.Equals(srcValue))
                        {                            
                            differentMatchList.Add(srcItem.Key);                            
                        }
                    }
                }
            }

            NoMatchKeys = noMatchList.ToArray();
            DifferentKeys = differentMatchList.ToArray();

            ImportedMetaData = srcMetaData;
            var resultTypeParams = _dataDictionary.SafeGet<IEnumParameterArray>("TraceResultType");
            // SpectrumMetaData is built only after ImportedMetaData is assigned. The destination
            // trace's result type is read from the data dictionary at destIndex.
            SpectrumMetaData = ToSpectrumMetaData(srcIndex, ImportedMetaData, (TraceResultType)resultTypeParams[destIndex].Value);
        }


        /// <summary>
        /// Trace Name, Detector and Input are excluded from both the mismatch lists and the
        /// IsCurrent check.
        /// </summary>
        protected virtual void Initialize()
        {
            IgnoredKeys = new string[] { "Trace Name", "Detector", "Input" };
        }

        /// <summary>
        /// Every field apart from the detector is read as a scalar at index 0. A missing key or a
        /// type that does not fit the cast throws here and ends the constructor.
        /// </summary>
        protected virtual SpectrumMetaData ToSpectrumMetaData(int index, IMetaDataCollection metaData, TraceResultType traceResultType)
        {
            SpectrumMetaData retVal = default(SpectrumMetaData);

            retVal.startFreq = (double)metaData["Start Frequency"].GetCurrentValue(0);
            retVal.stopFreq = (double)metaData["Stop Frequency"].GetCurrentValue(0);

            retVal.sweepTime = (double)metaData["Sweep Time"].GetCurrentValue(0);
            retVal.sweepType = (AcquisitionTech)metaData["Sweep Type"].GetCurrentValue(0);
            retVal.averType = (AverageType)metaData["Average Type"].GetCurrentValue(0);
            retVal.rbw = (double)metaData["RBW"].GetCurrentValue(0);
            retVal.rbwShape = (RbwShape)metaData["RBW Filter"].GetCurrentValue(0);
            retVal.rbwFilterBW = (RbwFilterBw)metaData["RBW Filter BW"].GetCurrentValue(0);
            retVal.xscaleType = (ScaleType)metaData["X Axis Scale"].GetCurrentValue(0);
            retVal.preampState = (bool)metaData["PreAmp State"].GetCurrentValue(0);
            retVal.preampBand = (PreampBand)metaData["PreAmp Band"].GetCurrentValue(0);
            retVal.triggerSource = (TriggerSource)metaData["Trigger Source"].GetCurrentValue(0);
            retVal.triggerDelay = (double)metaData["Trigger Delay"].GetCurrentValue(0);
            retVal.triggerLevel = (double)metaData["Trigger Level"].GetCurrentValue(0);
            retVal.triggerSlope = (Slope)metaData["Trigger Slope"].GetCurrentValue(0);
            retVal.phaseNoiseOpt = (BriroDor.Types.PhaseNoiseOpt)metaData["Phase Noise Optimization"].GetCurrentValue(0);
            retVal.sweptIfGain = (LowHigh)metaData["Swept If Gain"].GetCurrentValue(0);
            retVal.fftIfGain = (FftIfGainUI)metaData["FFT If Gain"].GetCurrentValue(0);
            retVal.fftWidth = (double)metaData["FFT Width"].GetCurrentValue(0);
            retVal.inputCoupling = (InputCoupling)metaData["RF Coupling"].GetCurrentValue(0);
            retVal.extRefFreq = (double)metaData["Ext Ref"].GetCurrentValue(0);
            retVal.extAmpGain = (double)metaData["External Gain"].GetCurrentValue(0);
            retVal.rflOffset = (double)metaData["Ref Level Offset"].GetCurrentValue(0);
            retVal.signalInput = (RFSignalInput)metaData["RF Calibrator"].GetCurrentValue(0);
            retVal.atten = (double)metaData["Attenuation"].GetCurrentValue(0);
            var detectors =  metaData["Detector"].GetCurrentValues(null);
            // When the detector array has no entry at this index, the detector keeps its default
            // value.
            if (detectors.Length > index)
            {
                retVal.detector = (Types.Detector)detectors.GetValue(index);
            }
            // Equal start and stop frequencies mean zero span. For example, start and stop both at
            // 1e9 set forceTimeDomain to true.
            retVal.forceTimeDomain = (retVal.startFreq == retVal.stopFreq);

            return retVal;
        }
    }        
}
