using BriroDor.Measurements.Msr;
namespace BriroDor.Msr
{
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Annotations = System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interface for serializing parameter set in MSR import and export
    /// </summary>
    public interface IMsrFormatParameterSetSerializer
    {
        /// <summary>
        /// Filter string that will be used in construction of MSR file OpenFileDialog and SaveFileDialog.
        /// </summary>
        string FileNameFilter { get; }

        /// <summary>
        /// Sets configuration using format information from the specified radio format.
        /// </summary>
        void SetConfiguration(MsrRadioFormat radioFormat, bool isImportMode);
    }

    /// <summary>
    /// Adds support for a Format Parameter Set Serializer on export
    /// </summary>
    public interface IHaveMsrFormatParameterSetSerializer
    {
        /// <summary>
        /// MSR file serialize for parameter sets
        /// </summary>
        IMsrFormatParameterSetSerializer FormatParameterSetSerializer { get; }
    }

    /// <summary>
    /// Derives the limit and mask file names and the spur range adjustments from the mode
    /// dictionary. The spur methods change the dictionaries they are given.
    /// SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq must run after the ranges have been blotted
    /// from the mode dictionary. The outer-offset SEM name comes back empty when the mask is the
    /// same as the inner one, and the spur name comes back empty outside its mode. Callers must
    /// therefore treat an empty string as "no separate file" and not as a file path.
    /// </summary>
    public interface IMeasLimitPresetUtilWrapper
    {
        /// <summary>
        /// Computes the proper value for the acp mask file name base on the signal bandwidth
        /// </summary>
        /// <param name="modeDic">Data in the dictionary are expected be in right units</param>
        string GetAcpMaskFileName(IDataDictionary modeDic);
        /// <summary>
        /// Computes the proper value for the acp mask file name base on the inner offsets bandwidth
        /// </summary>
        string GetAcpMaskFileNameForInnerOffsets(IDataDictionary modeDic);

        /// <summary>
        /// If in 2016 up to 2017 mode we need to use another SEM mask file for 
        /// outer offsets.  This method will be used to determine, if the measurement
        /// is in the correct mode, and if so, which file should be used.  It will
        /// return an empty string if the mask is the same as the inner offsets.
        /// </summary>
        string GetSemMaskFileNameForOuterOffsets(IDataDictionary modeDic);
        /// <summary>
        /// If in 2016 up to 2017 mode we need to use another SEM mask file for 
        /// inner offsets. This method will be used to determine, if the measurement
        /// is in the correct mode, and if so, which file should be used.  It will
        /// return the default SEM mask file if the mask is the same for 
        /// inner and outer offsets.
        /// </summary>
        string GetSemMaskFileNameForInnerOffsets(IDataDictionary modeDic);
        
        /// <summary>
        /// Compute the file name for the '17-18 spur limit.  If we are in this mode then this method 
        /// returns a valid file name.  Otherwise, returns an empty string.
        /// </summary>
        /// <param name="modeDic">The data should in units and have all the data needed by IPhysicsVendorSpecificTxModulationFacade.GetTestModeList</param>
        string GetSpurMaskFileName(IDataDictionary modeDic);

        /// <summary>
        /// For limits before RelMSR18.02.
        /// For 36.521.1/2 if the center is greater than or equal to 1Ghz, blot off offsets
        ///  higher than 2Ghz.
        /// NOTE:  modeDic is acceptable for this method.
        /// </summary>
        void SpurTurnOffBc2OffsetRangesAbove1GHz(IDataDictionary modeDic);
        /// <summary>
        /// Before modifing the limit table based on the presing of the 37 limits button.
        /// For 36.521.1/2, we need to scale the limit by 5 if the center is greater than
        /// or equal to 44Ghz and less than 55 GHz.  And then for 36.521.3, we need to
        /// blot off limits greater than 5 GHz.
        /// </summary>
        /// <remarks>This is 2018 Limit Effort for SA Multi-guard, blotting off offsetStart over Fc-6Dbw.</remarks>
        void SpurAdjustRagnesToThe5thHarmonic(IDataDictionary modeDic);

        /// <summary>
        /// Spur test mask is dependent on the CenterFrequency.  So after
        /// the caller calls BlotMeasDic to blot of the ranges based on the modeDic,
        /// then it should call this method to only tests ranges that contain frequencies &lt;= CenterFrequency + IBW/2. 
        /// </summary>
        /// <param name="spurMeasDic">Measurement Test Dictionary that is in an SMA Units Dictioanry</param>
        /// <param name="modeDic">modeDic contains the CenterFrequency parameters in the dictionary to calculate frequency limits.
        /// The units of the frequencies in modeDic will be converted to the units in spurMeasDic</param>
        void SpurTurnOffRangesInDicWhoseStartIsAboveMaxFreq(IDictionary spurMeasDic, IDataDictionary modeDic);
    }
}
