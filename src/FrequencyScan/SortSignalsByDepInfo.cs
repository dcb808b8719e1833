/*
 * Keeps the single combined SortBy choice in step with the separate Sort Signals key and its
 * detector selectors for amplitude and delta sorting, and runs signal sorting.
 * SortSignalsByDepInfo splits a SortBy value into the key and detector, while SortByDepInfo
 * rebuilds SortBy from them. The detector-amplitude and detector-delta classes switch the key when
 * their selector is touched. AutoSortDepInfo lists all the others as superiors and invokes the
 * sorting action's callback. Each class looks up its parameters by name from the shared data
 * dictionary.
 */
using System;
using JetBrains.Annotations;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Sort signal by
    /// Must be called after SortBy
    /// </summary>
    public class SortSignalsByDepInfo : DataObjDepInfo
    {
        #region Dependent members
        private IEnumParameter _sortSignals;
        private IEnumParameter _sortBy;
        private IEnumParameter _sortByDet;
        private IEnumParameter _sortByDetDelta;
        #endregion

        public SortSignalsByDepInfo([NotNull]IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Sort Signals"), data, _superiors)
        {
            ConnectDataTouchedEvent();

            _sortSignals = _data.SafeGet<IEnumParameter>("Sort Signals");
            _sortBy = _data.SafeGet<IEnumParameter>("SortBy");
            _sortByDet = _data.SafeGet<IEnumParameter>("Sort By Detector Amptd");
            _sortByDetDelta = _data.SafeGet<IEnumParameter>("Sort By Detector Delta");
        }

        public override void Adjust()
        {
            // SortBy values not listed here leave Sort Signals and both detector selectors
            // unchanged; for example, DetectorDelta2 sets the key to DetectorDelta and the delta
            // selector to Detector2.
            switch ((SortBy)_sortBy.Value)
            {
                case SortBy.Freq:
                    _sortSignals.Value = SortSignals.Freq;
                    break;
                case SortBy.Time:
                    _sortSignals.Value = SortSignals.Time;
                    break;
                case SortBy.DetectorAmplitude1:
                    _sortSignals.Value = SortSignals.DetectorAmplitude;
                    _sortByDet.Value = SelectDetector.Detector1;
                    break;
                case SortBy.DetectorAmplitude2:
                    _sortSignals.Value = SortSignals.DetectorAmplitude;
                    _sortByDet.Value = SelectDetector.Detector2;
                    break;
                case SortBy.DetectorAmplitude3:
                    _sortSignals.Value = SortSignals.DetectorAmplitude;
                    _sortByDet.Value = SelectDetector.Detector3;
                    break;
                case SortBy.DetectorDelta1:
                    _sortSignals.Value = SortSignals.DetectorDelta;
                    _sortByDetDelta.Value = SelectDetector.Detector1;
                    break;
                case SortBy.DetectorDelta2:
                    _sortSignals.Value = SortSignals.DetectorDelta;
                    _sortByDetDelta.Value = SelectDetector.Detector2;
                    break;
                case SortBy.DetectorDelta3:
                    _sortSignals.Value = SortSignals.DetectorDelta;
                    _sortByDetDelta.Value = SelectDetector.Detector3;
                    break;
            }
        }

        private static Type[] _superiors = { typeof(SortByDepInfo) };
    }

    /// <summary>
    /// When user touches Sort By Detector Amptd,
    /// set Sort Signal By to Detector Amplitude
    /// </summary>
    public class SortByDetectorAmptdDepInfo : DataObjDepInfo
    {
        #region Dependent members
        private IEnumParameter _sortSignals;
        #endregion

        public SortByDetectorAmptdDepInfo([NotNull]IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Sort By Detector Amptd"), data)
        {
            ConnectDataTouchedEvent();

            // The only parameter written; it is forced to DetectorAmplitude whenever it differs.
            _sortSignals = _data.SafeGet<IEnumParameter>("Sort Signals");
        }

        public override void FirstChange()
        {
            // NOTE this dependency is in first change because the controller
            // will have updated Sort Signals with Freq, if it changed to this
            // item.  Having it in FirstChange allows us to change it back
            if ((SortSignals)_sortSignals.Value != SortSignals.DetectorAmplitude)
            {
                _sortSignals.Value = SortSignals.DetectorAmplitude;
            }
        }
    }

    /// <summary>
    /// When user touches Sort By Detector Delta,
    /// set Sort Signal By to Detector Delta
    /// </summary>
    public class SortByDetectorDeltaDepInfo : DataObjDepInfo
    {
        #region Dependent members
        private IEnumParameter _sortSignals;
        #endregion

        public SortByDetectorDeltaDepInfo([NotNull]IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Sort By Detector Delta"), data)
        {
            ConnectDataTouchedEvent();

            // The only parameter written; it is forced to DetectorDelta whenever it differs.
            _sortSignals = _data.SafeGet<IEnumParameter>("Sort Signals");
        }

        public override void FirstChange()
        {
            // NOTE this dependency is in first change because the controller
            // will have updated Sort Signals with Freq, if it changed to this
            // item.  Having it in FirstChange allows us to change it back
            if ((SortSignals)_sortSignals.Value != SortSignals.DetectorDelta)
            {
                _sortSignals.Value = SortSignals.DetectorDelta;
            }
        }
    }

    /// <summary>
    /// When user touches Sort Order,
    /// do nothing because default behavior is fine
    /// </summary>
    public class SortOrderDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Registers for touch events but overrides nothing, so the base behaviour applies.
        /// </summary>
        public SortOrderDepInfo([NotNull]IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Sort Order"), data)
        {
            ConnectDataTouchedEvent();
        }
    }

    /// <summary>
    /// Auto Sort immediate action
    /// </summary>
    public class AutoSortDepInfo : DataObjDepInfo
    {
        #region Dependent members
        private IBooleanParameter m_autoSort;
        private ImmediateAction action;
        #endregion

        public AutoSortDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Auto Sort"), _superiors)
        {
            _data = data;
            m_autoSort = data.SafeGet<IBooleanParameter>("Auto Sort");

            action = _data.SafeGet<ImmediateAction>(NameStrings.PerformSignalSorting);
        }

        public override void FirstChange()
        {
            if (m_autoSort.Value)
            {
                // The callback is invoked with no arguments, so the delegate must take none.
                action.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// Any adjustment turns auto sort on if it is off and then always runs sorting, whereas
        /// FirstChange sorts only when auto sort is already on.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if (!m_autoSort.Value)
            {
                m_autoSort.Value = true;
            }

            action.CallbackDelegate.DynamicInvoke();
        }

        private static Type[] _superiors = { typeof(SortSignalsByDepInfo), typeof(SortByDetectorAmptdDepInfo),
                                             typeof(SortByDetectorDeltaDepInfo), typeof(SortOrderDepInfo),
                                             typeof(SortByDepInfo) };
    }

    /// <summary>
    /// By dependent function.  Updates Sort Signals and Detector Amptd/Delta if neccessary
    /// </summary>
    public class SortByDepInfo : DataObjDepInfo
    {
        #region Dependent members
        private IEnumParameter _sortSignals;
        private IEnumParameter _sortBy;
        private IEnumParameter _sortByDet;
        private IEnumParameter _sortByDetDelta;
        #endregion

        public SortByDepInfo([NotNull]IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("SortBy"), data, _superiors)
        {
            _sortSignals = _data.SafeGet<IEnumParameter>("Sort Signals");
            _sortBy = _data.SafeGet<IEnumParameter>("SortBy");
            _sortByDet = _data.SafeGet<IEnumParameter>("Sort By Detector Amptd");
            _sortByDetDelta = _data.SafeGet<IEnumParameter>("Sort By Detector Delta");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Any key other than Freq, Time or DetectorAmplitude falls to the delta branch, and
            // any detector other than 1 or 2 maps to the third; for example, DetectorAmplitude
            // with Detector2 gives DetectorAmplitude2.
            if ((SortSignals)_sortSignals.Value == SortSignals.Freq)
            {
                _sortBy.Value = SortBy.Freq;
            }
            else if ((SortSignals)_sortSignals.Value == SortSignals.Time)
            {
                _sortBy.Value = SortBy.Time;
            }
            else if ((SortSignals)_sortSignals.Value == SortSignals.DetectorAmplitude)
            {
                if ((SelectDetector) _sortByDet.Value == SelectDetector.Detector1)
                {
                    _sortBy.Value = SortBy.DetectorAmplitude1;
                }
                else if ((SelectDetector) _sortByDet.Value == SelectDetector.Detector2)
                {
                    _sortBy.Value = SortBy.DetectorAmplitude2;
                }
                else
                {
                    _sortBy.Value = SortBy.DetectorAmplitude3;
                }
            }
            else
            {
                if ((SelectDetector) _sortByDetDelta.Value == SelectDetector.Detector1)
                {
                    _sortBy.Value = SortBy.DetectorDelta1;
                }
                else if ((SelectDetector) _sortByDetDelta.Value == SelectDetector.Detector2)
                {
                    _sortBy.Value = SortBy.DetectorDelta2;
                }
                else
                {
                    _sortBy.Value = SortBy.DetectorDelta3;
                }
            }
        }

        private static Type[] _superiors = { typeof(SortSignalsByDepInfo), typeof(SortByDetectorAmptdDepInfo),
                                             typeof(SortByDetectorDeltaDepInfo), typeof(SortOrderDepInfo) };
    }
}
