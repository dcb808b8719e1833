// Stand-in for the host platform's services: ListSweepEngine (BriroDor.GPSA), the engine that
// measures a list of points, each with its own settings. The settings and the per-point lists
// are kept; the list is sized by ListLength.
namespace BriroDor.GPSA
{
    public class ListSweepEngine
    {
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
            public int TrigHoldOff { get; set; }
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
