// Stand-in for the host platform's services: ListSweepEngine (BriroDor.GPSA), the engine that
// measures a list of points, each with its own settings. The settings and the per-point lists
// are kept; the list is sized by ListLength. Each point reads the simulated input (SimulatedInput) at its
// frequency through its resolution filter.
namespace BriroDor.GPSA
{
    public class ListSweepEngine
    {
        private bool _abort;

        public ListSweepEngine() { }

        public ListSweepEngine(global::Agilent.Physics.PhysicsRequestFactory acqSource, global::System.Collections.Hashtable platformConfig, global::BriroDor.MAC.ArrayManagerObserver arrayManagerObserver)
        {
            AcqSource = acqSource;
        }

        public global::Agilent.Physics.PhysicsRequestFactory AcqSource { get; private set; }
        public int CurrentIndex { get; set; }

        // One value per list point; a point not measured holds NaN.
        public double[] Result { get; private set; } = new double[0];

        public event global::System.EventHandler Completed;
        public event global::System.EventHandler ListCompleted;
        public event global::System.EventHandler ListRunPreselectorCenter;
        public event global::System.EventHandler Triggered;
        public event global::System.EventHandler WaitForTrigger;

        public void Setup()
        {
            _abort = false;
            CurrentIndex = 0;
            Result = new double[ListLength];
            for (int i = 0; i < Result.Length; i++) Result[i] = double.NaN;
        }

        /// <summary>
        /// Steps through the list: each point waits for its trigger (bus triggered points say so
        /// first), centers the preselector when asked, and is reported done; then the list is.
        /// </summary>
        public void Execute()
        {
            for (CurrentIndex = 0; CurrentIndex < ListLength && !_abort; CurrentIndex++)
            {
                if (BusTrigger[CurrentIndex]) WaitForTrigger?.Invoke(this, global::System.EventArgs.Empty);
                Triggered?.Invoke(this, global::System.EventArgs.Empty);
                if (ParamList[CurrentIndex].PreselectorCenter)
                    ListRunPreselectorCenter?.Invoke(this, new ListPreselectorCenterEventArgs { CenterFrequency = ParamList[CurrentIndex].Freq });
                // The point's power: the simulated input seen at its frequency through its resolution filter.
                Result[CurrentIndex] = global::BriroDor.MAC.SimulatedInput.SpectrumDbm(ParamList[CurrentIndex].Freq, 0, ParamList[CurrentIndex].Rbw, 2)[0];
            }
            if (_abort) return;
            CurrentIndex = global::System.Math.Max(0, ListLength - 1);
            Completed?.Invoke(this, global::System.EventArgs.Empty);
            ListCompleted?.Invoke(this, global::System.EventArgs.Empty);
        }

        public void Abort() { _abort = true; }

        public void Dispose() { Abort(); }
        private int _listLength;

        public SweepParms Inputs { get; set; } = new SweepParms();

        public bool IsBatchMode { get; set; }

        public InputParam[] ParamList { get; private set; } = new InputParam[0];

        public bool[] BusTrigger { get; private set; } = new bool[0];

        public int ListLength
        {
            get { return _listLength; }
            set
            {
                _listLength = value;
                var list = new InputParam[value];
                var bus = new bool[value];
                for (int i = 0; i < value; i++)
                {
                    list[i] = i < ParamList.Length ? ParamList[i] : new InputParam();
                    bus[i] = i < BusTrigger.Length && BusTrigger[i];
                }
                ParamList = list;
                BusTrigger = bus;
            }
        }

        public class InputParam
        {
            public BriroDor.Types.AverageType AvgType1 { get; set; }
            public BriroDor.Types.AverageType AvgType2 { get; set; }
            public BriroDor.Types.Detector Detector1 { get; set; }
            public BriroDor.Types.Detector Detector2 { get; set; }
            public double ElecAtten { get; set; }
            public bool ElecAttenBypass { get; set; }
            public double Freq { get; set; }
            public double MechAtten { get; set; }
            public int NumOfDetectors { get; set; }
            public double PreselectorAdjust { get; set; }
            public bool PreselectorCenter { get; set; }
            public int PxiBackplaneTrigInLine { get; set; }
            public BriroDor.GPSA.RbwShape RBWType { get; set; }
            public double Rbw { get; set; }
            public double SweepTime { get; set; }
            public double TrigDelay { get; set; }
            public double TrigHoldOff { get; set; }
            public double TrigLevel { get; set; }
            public BriroDor.Types.Slope TrigSlope { get; set; }
            public BriroDor.Types.TriggerSource TrigSource { get; set; }
            public double Vbw { get; set; }
        }

        public class ListPreselectorCenterEventArgs : System.EventArgs
        {
            public double CenterFrequency { get; set; }
        }
    }
}
