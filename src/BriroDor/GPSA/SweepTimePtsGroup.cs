/*
 * Fetches sweep-time and sweep-point parameters from a shared state dictionary by fixed string
 * keys and holds them as fields exposed through properties. The keys are the same strings the
 * parameter factory assigns as each parameter's Key, so those parameters must already be in the
 * state before this constructor runs. Most properties can be reassigned, which only swaps the
 * reference held here.
 */
namespace BriroDor.GPSA
{
    using System.Collections;
    using BriroDor.AppCommon;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Keysight.SA.Data;

    public class SweepTimePtsGroup
    {
        ITimeParameter _sweepTime;
        ITimeParameter _sweepTimeFft;
        IBooleanParameter _sweepTimeAuto;
        IBooleanParameter _savedSweepTimeAuto;
        SweepTimeAutoRuleEnumParam _sweepTimeAutoRule;
        IBooleanParameter _sweepTimeAutoRuleAuto;
        IIntParameter _sweepPoints;
        IIntParameter _traceZoomPoints;
        IIntParameter _savedSweepPoints;        

        Hashtable _platform;
        IDataDictionary _state;

        IStringParameter _sweepTimeAnnot;
        IBooleanParameter _recall;
        //--------------------------------------------------------------
        public SweepTimePtsGroup(IDataDictionary state)
        {
            _state = state;
            //using state Platform table as Constructors
            _platform = state.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing cast: a null entry, or one that is not a boxed int, throws here before any
            // parameter is fetched.
            int maxPoints = (int)_state["MaxPoints"];
            object defaultPoints = _state["DefaultPoints"];

            _sweepTime = _state.SafeGet<ITimeParameter>("Sweep Time");
            _recall = _state.SafeGet<IBooleanParameter>("Recall");
            _sweepTimeFft = _state.SafeGet<ITimeParameter>("SweepTimeFft");

            _sweepTimeAuto = _state.SafeGet<IBooleanParameter>("Sweep Time Auto");
            _savedSweepTimeAuto = _state.SafeGet<IBooleanParameter>("SavedSweepTimeAuto");
            // Keys must match the factory's Key strings exactly, including spaces and short forms
            // such as "SwpTimeAutoRuleAuto" and "SavedPoints".
            _sweepTimeAutoRule = _state.SafeGet<SweepTimeAutoRuleEnumParam>("Sweep Time Auto Rule");
            _sweepTimeAutoRuleAuto = _state.SafeGet<IBooleanParameter>("SwpTimeAutoRuleAuto");

            _sweepPoints = _state.SafeGet<IIntParameter>("Sweep Points");

            _traceZoomPoints = _state.SafeGet<IIntParameter>("TraceZoomPoints");

            _savedSweepPoints = _state.SafeGet<IIntParameter>("SavedPoints");
        }

        /// <summary>
        /// The setters assign only the field here; the entry in the state dictionary still refers
        /// to the old object.
        /// </summary>
        public ITimeParameter SweepTime
        {
            get { return _sweepTime; }
            set { _sweepTime = value; }
        }

        /// <summary>
        /// Read-only, unlike the neighbouring properties.
        /// </summary>
        public ITimeParameter SweepTimeFft
        {
            get { return _sweepTimeFft; }
        }

        public IStringParameter SweepTimeAnnot
        {
            get { return _sweepTimeAnnot; }
            set { _sweepTimeAnnot = value; }
        }

        public IBooleanParameter SweepTimeAuto
        {
            get { return _sweepTimeAuto; }
            set { _sweepTimeAuto = value; }
        }

        public SweepTimeAutoRuleEnumParam SweepTimeAutoRule
        {
            get { return _sweepTimeAutoRule; }
            set { _sweepTimeAutoRule = value; }
        }

        public IBooleanParameter SweepTimeAutoRuleAuto
        {
            get { return _sweepTimeAutoRuleAuto; }
            set { _sweepTimeAutoRuleAuto = value; }
        }

        public IIntParameter SweepPoints
        {
            get { return _sweepPoints; }
            set { _sweepPoints = value; }
        }
    }
}
