/*
 * Builds a state factory named DisplayLines that holds the parameter objects for defined,
 * frequency and time lines, peak search limits, phase noise lines, harmonics channel lines and a
 * marker noise line. The constructor first stores the given data dictionary, then creates each
 * parameter with its key and keeps it in a private field. Line values and their boolean states are
 * created as separate array objects for each group.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using BriroDor.Physics;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Parameter = Keysight.SA.Data.Parameter;
using Enum_BOOL = Keysight.SA.Data.Enum_BOOL;
using RltvAmpl = Keysight.SA.Data.RltvAmpl;

namespace BriroDor.GPSA
{
    ///<summary>
    /// Holds the display line, peak search limit, phase noise, harmonics and marker noise line parameters.
    ///</summary>
    [System.ComponentModel.DesignerCategory("")]
    public class DisplayLinesStateFactory : BriroDor.Application.StateFactoryBase
    {
        #region Properties

        #region Display Lines
        /// <summary>
        /// One flag for the whole display lines group, separate from the per-group state arrays
        /// below.
        /// </summary>
        private IBooleanParameter _displayLinesEnabled;

        /// <summary>
        /// Created with Size 1, unlike the frequency and time line arrays, which keep their array
        /// type's default size.
        /// </summary>
        private IAmplitudeParameterArray _dLinesArray;

        private IBooleanParameterArray _dLinesStateArray;

        /// <summary>
        /// The three selection parameters use literal keys containing spaces rather than
        /// DisplayLinesNameStrings constants, so changing those constants does not change these
        /// keys.
        /// </summary>
        private IIntParameter _dLinesSelection;

        private IFrequencyParameterArray _fLinesArray;

        private IBooleanParameterArray _fLinesStateArray;

        private IIntParameter _fLinesSelection;

        private ITimeParameterArray _tLinesArray;

        private IBooleanParameterArray _tLinesStateArray;

        private IIntParameter _tLinesSelection;
        #endregion

        #region Peak Search
        private IBooleanParameter _peakSearchLimitState;

        /// <summary>
        /// Both limits share the TimeFreqParameter type, whereas the phase noise vertical line
        /// below uses FrequencyParameter.
        /// </summary>
        private ITimeFreqParameter _peakSearchLimitLeft;

        private ITimeFreqParameter _peakSearchLimitRight;
        #endregion

        #region Phase Noise
        private IFrequencyParameter _pnoiseVertLine;

        private IAmplitudeParameter _pnoiseHorzLine;

        /// <summary>
        /// One boolean array, keyed PnoiseHorzVertStates, holds the states for both phase noise
        /// lines, whose values are two separate scalar parameters.
        /// </summary>
        private IBooleanParameterArray _pnoiseHorzVertStateArray;
        #endregion

        #region Harmonics
        /// <summary>
        /// Harmonics line positions are plain double arrays rather than FrequencyParameterArray;
        /// the main and sub channel each get a value array and a state array.
        /// </summary>
        private IDoubleParameterArray _mainChVertDLFreqsArray;

        private IBooleanParameterArray _mainChVertDLStatesArray;

        private IDoubleParameterArray _subChVertDLFreqsArray;

        private IBooleanParameterArray _subChVertDLStatesArray;
        #endregion
        #region Marker Noise
        /// <summary>
        /// The marker noise line is a single amplitude value with one on/off flag rather than an
        /// array pair.
        /// </summary>
        private IAmplitudeParameter _displayLineVal;

        private IBooleanParameter _displayLineState;
        #endregion

        #endregion

        /// <summary>
        /// Creates the display line parameters under the DisplayLinesNameStrings keys; the marker
        /// noise line uses the DisplayLineValue and DisplayLineState keys its readers look up. No
        /// remote commands are settled for these parameters, so allScpi registers none.
        /// </summary>
        public DisplayLinesStateFactory(IDataDictionary data, bool allScpi)
            : base("DisplayLines")
        {
            // The dictionary is set on the base before any parameter is built.
            DataDictionary = data;

            _displayLinesEnabled = new BooleanParameter { Key = DisplayLinesNameStrings.DisplayLinesEnabled };

            _dLinesArray = new AmplitudeParameterArray { Key = DisplayLinesNameStrings.DefinedLineArray, Size = 1 };
            _dLinesStateArray = new BooleanParameterArray { Key = DisplayLinesNameStrings.DefinedLineStateArray, Size = 1 };
            _dLinesSelection = new IntParameter { Key = "Defined Line Selection" };

            _fLinesArray = new FrequencyParameterArray { Key = DisplayLinesNameStrings.FrequencyLineArray };
            _fLinesStateArray = new BooleanParameterArray { Key = DisplayLinesNameStrings.FrequencyLineStateArray };
            _fLinesSelection = new IntParameter { Key = "Frequency Line Selection" };

            _tLinesArray = new TimeParameterArray { Key = DisplayLinesNameStrings.TimeLineArray };
            _tLinesStateArray = new BooleanParameterArray { Key = DisplayLinesNameStrings.TimeLineStateArray };
            _tLinesSelection = new IntParameter { Key = "Time Line Selection" };

            _peakSearchLimitState = new BooleanParameter { Key = DisplayLinesNameStrings.PeakSearchLimitState };
            _peakSearchLimitLeft = new TimeFreqParameter { Key = DisplayLinesNameStrings.PeakSearchLimitLeft };
            _peakSearchLimitRight = new TimeFreqParameter { Key = DisplayLinesNameStrings.PeakSearchLimitRight };

            _pnoiseVertLine = new FrequencyParameter { Key = DisplayLinesNameStrings.PnoiseVertLine };
            _pnoiseHorzLine = new AmplitudeParameter { Key = DisplayLinesNameStrings.PnoiseHorzLine };
            _pnoiseHorzVertStateArray = new BooleanParameterArray { Key = DisplayLinesNameStrings.PnoiseHorzVertStates };

            _mainChVertDLFreqsArray = new DoubleParameterArray { Key = DisplayLinesNameStrings.MainChVertDLFreqs };
            _mainChVertDLStatesArray = new BooleanParameterArray { Key = DisplayLinesNameStrings.MainChVertDLStates };
            _subChVertDLFreqsArray = new DoubleParameterArray { Key = DisplayLinesNameStrings.SubChVertDLFreqs };
            _subChVertDLStatesArray = new BooleanParameterArray { Key = DisplayLinesNameStrings.SubChVertDLStates };

            _displayLineVal = new AmplitudeParameter { Key = "DisplayLineValue" };
            _displayLineState = new BooleanParameter { Key = "DisplayLineState" };
        }
    }
}
