/*
 * Dependency handlers for a disturbance analyzer measurement that react when particular parameters
 * change. IsStartDepInfo follows a boolean start flag: when it is true, it disables a fixed set of
 * setup parameters and gives them a localized "measurement running" message. When it is false, it
 * enables them again. DirtyMarkerDepInfo raises a questionable-integrity status bit and a dirty
 * flag on each adjustment, and clears the bit when a new chain first changes. CisprLimitDepInfo
 * looks up a quasi-peak limit in a table keyed by frequency range and terminal type, and forces
 * the limit display off while a manual frequency lies outside 150 kHz to 30 MHz. The other two
 * classes only bind a parameter and its superiors to the base class.
 */
using System;
using System.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Common;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using Common.DR;
using Keysight.SA.Data;
using System.Linq;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Watches the start flag taken from NameStrings.m_isStart, and locks or unlocks the
    /// measurement setup parameters to match it.
    /// </summary>
    public class IsStartDepInfo : DataObjDepInfo
    {
        #region Parameters

        /// <summary>
        /// Each parameter below is toggled by SetKeyState, so every one of them must resolve to a
        /// non-null object in the constructor.
        /// </summary>
        private IFrequencyParameter m_freq;
        private IEnumParameter m_freqRange;
        private IEnumParameter m_terminalType;
        private IDoubleParameter m_limit;
        private IBooleanParameter m_limitState;
        private IRelativeAmplitudeParameter m_atten;
        private IBooleanParameter m_attenState;
        private IRelativeAmplitudeParameter m_correction;
        private IIntParameter m_hour;
        private IIntParameter m_minute;
        private IIntParameter m_second;
        private IDoubleParameter m_clickRateLq;
        private IDoubleParameter m_clickLimit;
        private IBooleanParameter m_clickLimitState;
        private IBooleanParameter m_clickRateLqState;
        private IEnumParameter m_factorF;
        private ITimeParameter _xRefLevel;
        private IRelativeAmplitudeParameter _refLevelOffset;
        private IBooleanParameter _refLevelOffsetState;
        private IEnumParameter m_inpZ;
        private IEnumParameter m_inpCoupling;
        private IEnumParameter m_rfInputPort;
        private IBooleanParameter m_rfPresel;
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMS;
        private IRelativeAmplitudeParameter m_extGainBTS;
        private IEnumParameter m_extGainValueSelection;
        private IEnumParameter m_inputAmpRef;
        private INumericParameter m_qExtGainParameter;
        private INumericParameter m_iExtGainParameter;

        private IEnumParameter m_emcStd;
        private IEnumParameter m_lisnCtrl;
        private IEnumParameter m_lisnPhase;
        private IEnumParameter m_lisnUserPortLine;
        private IBooleanParameter m_lisnHighPassFilter;

        private IIntParameter _partialTracePoint;

        #endregion

        /// <summary>
        /// Localized text that is attached to each locked parameter, so that an attempt to change
        /// it reports why it is refused. It is read once, in the constructor.
        /// </summary>
        private string NoFunctionWhileMeasIsRunning;
        private ISAResourceManager m_resources;

        /// <summary>
        /// The start flag is the object this handler watches, and the base class exposes it as
        /// ExternalObject. Most lookups use SafeGet. The lines that use the indexer with 'as' yield
        /// null for an entry of a different type, and SetKeyState would then fail on that field.
        /// </summary>
        public IsStartDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.m_isStart), data)
        {
            m_freq = data.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_freqRange = data.SafeGet<IEnumParameter>(NameStrings.FrequencyRange);
            m_terminalType = data.SafeGet<IEnumParameter>(NameStrings.TerminalType);
            m_limit = data.SafeGet<IDoubleParameter>(NameStrings.Limit);
            m_limitState = data.SafeGet<IBooleanParameter>(NameStrings.LimitState);
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Attenuation);
            m_attenState = data.SafeGet<IBooleanParameter>(NameStrings.AttenuationState);
            m_correction = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Correction);
            m_hour = data.SafeGet<IIntParameter>(NameStrings.Hours);
            m_minute = data.SafeGet<IIntParameter>(NameStrings.Minutes);
            m_second = data.SafeGet<IIntParameter>(NameStrings.Seconds);
            m_clickRateLq = data.SafeGet<IDoubleParameter>(NameStrings.ClickRateLq);
            m_clickRateLqState = data.SafeGet<IBooleanParameter>(NameStrings.ClickRateLqState);
            m_clickLimit = data.SafeGet<IDoubleParameter>(NameStrings.ClickLimit);
            m_clickLimitState = data.SafeGet<IBooleanParameter>(NameStrings.ClickLimitState);
            m_factorF = data.SafeGet<IEnumParameter>(NameStrings.Factorf);
            _xRefLevel = data.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
            _refLevelOffset = data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            _refLevelOffsetState = data.SafeGet<IBooleanParameter>("ReferenceLevelOffsetState");
            m_inpZ = data.SafeGet<IEnumParameter>("InputZCorrection");
            m_inpCoupling = data.SafeGet<IEnumParameter>("Input Coupling");
            m_rfInputPort = data.SafeGet<IEnumParameter>("RF Input Port");
            m_rfPresel = data.SafeGet<IBooleanParameter>("EMIPreselectorState");
            // These seven entries are fetched through the indexer and 'as' rather than SafeGet, so
            // the dictionary must hold them with exactly these interface types.
            m_extGainPreamp = data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMS = data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBTS = data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = data["ExternalGainValueSelection"] as IEnumParameter;
            m_inputAmpRef = data["Input Aref"] as IEnumParameter;
            m_iExtGainParameter = data["BBIQ ExtIGain"] as INumericParameter;
            m_qExtGainParameter = data["BBIQ ExtQGain"] as INumericParameter;

            m_emcStd = data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            m_lisnCtrl = data.SafeGet<IEnumParameter>("LISNType");
            m_lisnPhase = data.SafeGet<IEnumParameter>("LISNPEarth");
            m_lisnUserPortLine = data.SafeGet<IEnumParameter>("UserPortLine");
            m_lisnHighPassFilter = data.SafeGet<IBooleanParameter>("HighPassFilterMode");
            _partialTracePoint = data.SafeGet<IIntParameter>("PartialTracePoint");

            // The "EMIReceiver" resource manager supplies the message text. Only the one message
            // key is read, and it is read here.
            ISAResourceManagerFactory resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = resourceManagerFactory.GetResourceManager("EMIReceiver");
            NoFunctionWhileMeasIsRunning = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
        }

        /// <summary>
        /// Reapplies the lock state from the current value of the start flag, so a later adjustment
        /// always matches the flag rather than an earlier state.
        /// </summary>
        public override void Adjust()
        {
            SetKeyState(((IBooleanParameter)ExternalObject).Value);
        }

        /// <summary>
        /// Applies the same lock state as Adjust when a change chain begins, so the parameters are
        /// locked or unlocked as soon as the flag changes.
        /// </summary>
        public override void FirstChange()
        {
            SetKeyState(((IBooleanParameter)ExternalObject).Value);
        }

        /// <summary>
        /// true disables all of the parameters listed and attaches the running message to them;
        /// false enables the same set again. The two branches must list the same fields, or a
        /// parameter stays locked after the measurement stops.
        /// </summary>
        public void SetKeyState(bool state)
        {
            if (state)
            {
                m_freq.Enabled = false;
                m_freqRange.Enabled = false;
                m_terminalType.Enabled = false;
                m_limit.Enabled = false;
                m_limitState.Enabled = false;
                m_atten.Enabled = false;
                m_attenState.Enabled = false;
                m_correction.Enabled = false;
                m_hour.Enabled = false;
                m_minute.Enabled = false;
                m_second.Enabled = false;
                m_clickRateLq.Enabled = false;
                m_clickRateLqState.Enabled = false;
                m_clickLimit.Enabled = false;
                m_clickLimitState.Enabled = false;
                m_factorF.Enabled = false;
                _xRefLevel.Enabled = false;
                _refLevelOffset.Enabled = false;
                _refLevelOffsetState.Enabled = false;

                m_inpZ.Enabled = false;
                m_inpCoupling.Enabled = false;
                m_rfInputPort.Enabled = false;
                m_rfPresel.Enabled = false;
                m_extGainPreamp.Enabled = false;
                m_extGainMS.Enabled = false;
                m_extGainBTS.Enabled = false;
                m_extGainValueSelection.Enabled = false;
                m_inputAmpRef.Enabled = false;
                m_iExtGainParameter.Enabled = false;
                m_qExtGainParameter.Enabled = false;

                m_emcStd.Enabled = false;
                m_lisnCtrl.Enabled = false;
                m_lisnPhase.Enabled = false;
                m_lisnUserPortLine.Enabled = false;
                m_lisnHighPassFilter.Enabled = false;

                _partialTracePoint.Enabled = false;

                // Each locked parameter gets the same message. The false branch does not clear it,
                // so the message is still set after the parameter is enabled again.
                m_freq.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_freqRange.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_terminalType.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_limit.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_limitState.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_atten.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_attenState.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_correction.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_hour.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_minute.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_second.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_clickRateLq.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_clickRateLqState.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_clickLimit.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_clickLimitState.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_factorF.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                _xRefLevel.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                _refLevelOffset.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                _refLevelOffsetState.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;

                m_inpZ.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_inpCoupling.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_rfInputPort.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_rfPresel.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_extGainPreamp.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_extGainMS.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_extGainBTS.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_extGainValueSelection.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_inputAmpRef.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_iExtGainParameter.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_qExtGainParameter.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;

                m_emcStd.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_lisnCtrl.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_lisnPhase.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_lisnUserPortLine.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;
                m_lisnHighPassFilter.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;

                _partialTracePoint.DisabledErrorMessage = NoFunctionWhileMeasIsRunning;

            }
            else
            {
                // Re-enables exactly the set that was disabled above. _partialTracePoint is
                // included here as well.
                m_freq.Enabled = true;
                m_freqRange.Enabled = true;
                m_terminalType.Enabled = true;
                m_limit.Enabled = true;
                m_limitState.Enabled = true;
                m_atten.Enabled = true;
                m_attenState.Enabled = true;
                m_correction.Enabled = true;
                m_hour.Enabled = true;
                m_minute.Enabled = true;
                m_second.Enabled = true;
                m_clickRateLq.Enabled = true;
                m_clickRateLqState.Enabled = true;
                m_clickLimit.Enabled = true;
                m_clickLimitState.Enabled = true;
                m_factorF.Enabled = true;
                _xRefLevel.Enabled = true;
                _refLevelOffset.Enabled = true;
                _refLevelOffsetState.Enabled = true;

                m_inpZ.Enabled = true;
                m_inpCoupling.Enabled = true;
                m_rfInputPort.Enabled = true;
                m_rfPresel.Enabled = true;
                m_extGainPreamp.Enabled = true;
                m_extGainMS.Enabled = true;
                m_extGainBTS.Enabled = true;
                m_extGainValueSelection.Enabled = true;
                m_inputAmpRef.Enabled = true;
                m_iExtGainParameter.Enabled = true;
                m_qExtGainParameter.Enabled = true;

                m_emcStd.Enabled = true;
                m_lisnCtrl.Enabled = true;
                m_lisnPhase.Enabled = true;
                m_lisnUserPortLine.Enabled = true;
                m_lisnHighPassFilter.Enabled = true;
                _partialTracePoint.Enabled = true;
            }
        }
    }

    /// <summary>
    /// Keeps a "DirtyMarker" boolean in the measurement's data dictionary in step with the
    /// InvalidData bit of the questionable-integrity status.
    /// </summary>
    public class DirtyMarkerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This is the same parameter that the base class watches. It is kept typed here so that
        /// its value can be read and set directly.
        /// </summary>
        private IBooleanParameter m_isDirty;
        private IMessageService m_messageService;

        /// <summary>
        /// meas must also implement IDataContainer, or the casts throw InvalidCastException. The
        /// entry is looked up twice: once for the base class and once for the field.
        /// </summary>
        public DirtyMarkerDepInfo(IMeasurement meas, string[] superiors)
            : base((IBooleanParameter)((IDataContainer)meas).DataDictionary["DirtyMarker"], superiors)
        {
            m_isDirty = (IBooleanParameter)((IDataContainer)meas).DataDictionary["DirtyMarker"];
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// The base class runs first. The status bit is then cleared only if an earlier Adjust left
        /// the marker true. This step does not reset m_isDirty itself.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();

            // When the marker is false, nothing was set, so no clear is issued.
            if (m_isDirty.Value) // clear dirty bit when the dataobj dep info chain is first changing and dirty is true 
            {
                m_messageService.ClearStatusBit(StatusQuestionableIntegrity.InvalidData);
            }
        }

        /// <summary>
        /// Each adjustment marks the data as invalid. It raises the status bit and sets the marker,
        /// so the next FirstChange knows it has a bit to clear.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // Set as dirty
            m_messageService.SetStatusBit(StatusQuestionableIntegrity.InvalidData);

            m_isDirty.Value = true;
        }

    }

    /// <summary>
    /// Derives the CISPR limit value from the frequency range, the terminal type and, in manual
    /// range, the tuned frequency. It also enables or disables the limit-state switch to match.
    /// </summary>
    public class CisprLimitDepInfo : DataObjDepInfo
    {
        ISAResourceManager m_resources;
        /// <summary>
        /// The dependency types on which this handler is declared dependent. It is passed to the
        /// base class as the superiors list.
        /// </summary>
        private static Type[] m_superiors = new Type[] 
        {
            typeof(FrequencyRangeDepInfo), 
            typeof(TerminalTypeDepInfo),
            typeof(FrequencyDepInfo)
        };

        /// <summary>
        /// Lookup table of quasi-peak limits with 20 rows: four frequency ranges times five
        /// terminals. Its string keys are compared with the ToString() of the enum values.
        /// </summary>
        DataTable cisprLimitTable;

        IEnumParameter m_freqRange;
        IEnumParameter m_terminalType;
        IAmplitudeParameter m_cispLimit;
        IFrequencyParameter m_freq;
        IBooleanParameter m_limitState;
        /// <summary>
        /// Holds the user's limit-state choice while the switch is forced off out of range, and is
        /// restored when the frequency comes back into range.
        /// </summary>
        IBooleanParameter m_savedLimitState;
        /// <summary>
        /// True after the last evaluation found a range that has a table entry. It starts false,
        /// and it stops the saved state from being overwritten again and again while the frequency
        /// stays out of range.
        /// </summary>
        bool m_lastCispr14Range;
        /// <summary>
        /// Set in Adjust. While it is true, the saved limit state is neither written nor restored,
        /// so a preset or recall keeps the values it loads.
        /// </summary>
        bool m_presetOrRecall;

        /// <summary>
        /// The limit is the watched object, and it depends on the three superior types above. The
        /// table is filled before GetCisprLimit runs once. At that moment m_lastCispr14Range is
        /// false, so an in-range start enables the switch and copies the saved state into the limit
        /// state.
        /// </summary>
        public CisprLimitDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>(NameStrings.CisprLimit), data, m_superiors)
        {
            ISAResourceManagerFactory resourceManagerFactory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = resourceManagerFactory.GetResourceManager("EMIReceiver");
            m_freqRange = data.SafeGet<IEnumParameter>(NameStrings.FrequencyRange);
            m_terminalType = data.SafeGet<IEnumParameter>(NameStrings.TerminalType);
            m_cispLimit = data.SafeGet<IAmplitudeParameter>(NameStrings.CisprLimit);
            m_freq = data.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_limitState = data.SafeGet<IBooleanParameter>(NameStrings.LimitState);
            m_savedLimitState = data.SafeGet<IBooleanParameter>(NameStrings.SavedLimitState);

            // The column names are the keys that GetCisprLimit queries. QpdLimit is read back with
            // Field<int>, so it must stay an int column.
            cisprLimitTable = new DataTable();
            cisprLimitTable.Columns.Add("FreqRange", typeof(string));
            cisprLimitTable.Columns.Add("Terminal", typeof(string));
            cisprLimitTable.Columns.Add("QpdLimit", typeof(int));

            cisprLimitTable.Rows.Add(new object[] { "F150KHZ", "Mains", 66 });
            cisprLimitTable.Rows.Add(new object[] { "F150KHZ", "Load", 80 });
            cisprLimitTable.Rows.Add(new object[] { "F150KHZ", "Mp1", 66 });
            cisprLimitTable.Rows.Add(new object[] { "F150KHZ", "Mp2", 70 });
            cisprLimitTable.Rows.Add(new object[] { "F150KHZ", "Mp3", 76 });

            cisprLimitTable.Rows.Add(new object[] { "F500KHZ", "Mains", 56 });
            cisprLimitTable.Rows.Add(new object[] { "F500KHZ", "Load", 74 });
            cisprLimitTable.Rows.Add(new object[] { "F500KHZ", "Mp1", 59 });
            cisprLimitTable.Rows.Add(new object[] { "F500KHZ", "Mp2", 63 });
            cisprLimitTable.Rows.Add(new object[] { "F500KHZ", "Mp3", 69 });

            cisprLimitTable.Rows.Add(new object[] { "F1400KHZ", "Mains", 56 });
            cisprLimitTable.Rows.Add(new object[] { "F1400KHZ", "Load", 74 });
            cisprLimitTable.Rows.Add(new object[] { "F1400KHZ", "Mp1", 59 });
            cisprLimitTable.Rows.Add(new object[] { "F1400KHZ", "Mp2", 63 });
            cisprLimitTable.Rows.Add(new object[] { "F1400KHZ", "Mp3", 69 });

            cisprLimitTable.Rows.Add(new object[] { "F30MHZ", "Mains", 60 });
            cisprLimitTable.Rows.Add(new object[] { "F30MHZ", "Load", 74 });
            cisprLimitTable.Rows.Add(new object[] { "F30MHZ", "Mp1", 64 });
            cisprLimitTable.Rows.Add(new object[] { "F30MHZ", "Mp2", 68 });
            cisprLimitTable.Rows.Add(new object[] { "F30MHZ", "Mp3", 74 });

            GetCisprLimit();

        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this reads as (no instigator and Revert) or
        /// DependencyResolveTypeMax. A Revert that some parameter started does not count as preset
        /// or recall.
        /// </summary>
        public override void Adjust()
        {
            m_presetOrRecall = _dependencyResolver.Instigator == null &&
                ResolveType == DependencyResolveType.Revert ||
                ResolveType == DependencyResolveType.DependencyResolveTypeMax;

            GetCisprLimit();
        }

        /// <summary>
        /// Chooses a range key, updates the limit-state switch, then writes the matching table
        /// value. For any range other than MANUAL, the enum's ToString() is used as the key
        /// directly.
        /// </summary>
        private void GetCisprLimit()
        {
            string freqRange = null;

            // In manual range, the range key is derived from m_freq. Otherwise the selected range
            // enum names the table row itself.
            if (m_freqRange.Value.Equals(FrequencyRange.MANUAL))
            {
                // Out of range means above 30 MHz or below 150 kHz. Both bounds are inclusive for
                // the in-range case: exactly 150e3 or 30e6 goes on to the band checks.
                if (m_freq.Value > 30e6 || m_freq.Value < 150e3)
                {
                    // When the last evaluation was already out of range, the early return leaves
                    // the saved state alone. Without it, the forced false value would overwrite
                    // the user's choice. A preset or recall still passes through to reapply the
                    // disabled state.
                    if (m_lastCispr14Range == false && !m_presetOrRecall)
                        return;

                    // Remembers the user's switch setting just before it is forced to false.
                    if (!m_presetOrRecall)
                        m_savedLimitState.Value = m_limitState.Value;

                    // The limit-state switch is turned off and disabled, and the tooltip explains
                    // why. m_cispLimit keeps its previous value.
                    string tooltip = m_resources.GetMessage("EMIReceiver.NoAutoLimit");
                    m_limitState.Value = false;
                    m_limitState.Enabled = false;
                    m_limitState.DisabledErrorMessage = tooltip;
                    m_lastCispr14Range = false;
                    return;
                }

                // Bands, checked from the top down: 5 MHz and above gives F30MHZ, 500 kHz to 5 MHz
                // gives F1400KHZ, 350 to 500 kHz depends on the terminal, and 150 to 350 kHz gives
                // F150KHZ. For example, 2e6 Hz falls through to F1400KHZ.
                if (m_freq.Value >= 5e6)
                {
                    freqRange = "F30MHZ";
                }
                else if (m_freq.Value >= 500e3)
                {
                    freqRange = "F1400KHZ";
                }
                else if (m_freq.Value >= 350e3)
                {
                    // In the 350 to 500 kHz band, Load and Mains use the F150KHZ row and the Mp
                    // terminals use F500KHZ. For example, 400 kHz with Mp2 gives 63, while 400 kHz
                    // with Mains gives 66.
                    if (m_terminalType.Value.Equals(TerminalType.Load) || m_terminalType.Value.Equals(TerminalType.Mains))
                        freqRange = "F150KHZ";
                    else
                        freqRange = "F500KHZ";
                }
                else
                {
                    // Anything from 150 kHz up to but not including 350 kHz.
                    freqRange = "F150KHZ";
                }

            }
            else
                freqRange = m_freqRange.Value.ToString();

            // This runs on re-entry from out of range, and on every preset or recall. The switch
            // is enabled again, and the user's saved value is restored only when the change is not
            // a preset or recall.
            if (!m_lastCispr14Range || m_presetOrRecall)
            {
                m_limitState.Enabled = true;
                if (!m_presetOrRecall)
                    m_limitState.Value = m_savedLimitState.Value;
            }

            // Marks the frequency as in range, so the next out-of-range change saves the state
            // once.
            m_lastCispr14Range = true;

            // Filters on both keys. With F500KHZ and Load, this selects the single row holding 74.
            var row = cisprLimitTable.AsEnumerable().Where(field => field.Field<string>("FreqRange")
                == freqRange && field.Field<string>("Terminal") == m_terminalType.Value.ToString());

            // Each key pair has exactly one row, so at most one write happens. If no row matches,
            // m_cispLimit keeps its previous value. The value is written as text with its unit,
            // for example "74 dBµV".
            foreach (var i in row)
            {
                m_cispLimit.FormattedValue = i.Field<int>("QpdLimit").ToString() + " dBµV";
            }


        }

    }

    /// <summary>
    /// Binds the user limit amplitude parameter to the base class with no superiors list, and adds
    /// no behavior of its own.
    /// </summary>
    public class UserLimitDepInfo : DataObjDepInfo
    {
        public UserLimitDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>(NameStrings.UserLimit), data)
        {
        }
    }

    /// <summary>
    /// Binds the limit-state flag, and declares LimitDepInfo as its only superior.
    /// </summary>
    public class LimitStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The single superior type, passed to the base class.
        /// </summary>
        private static Type[] m_superiors = new Type[] 
        {
            typeof(LimitDepInfo)
        };

        public LimitStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.LimitState), data, m_superiors)
        {
        }
    }

}
