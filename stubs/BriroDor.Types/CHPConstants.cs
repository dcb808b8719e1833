// Stand-in for the host platform's data model: CHPConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class CHPConstants
    {
        // The keys of the shoulder offsets in the dictionary (as DVBChpCommonStateFactory makes them), of the view, the
        // useful signal bandwidth (as ISDBTChpStateFactory makes them) and of the ISDB-T mode's standard and segment
        // count (as ISDBTModeParamStateFactory makes them); the shoulder offsets' commands (as the other broadcast
        // video channel power measurements give them).
        public const string SHOULDEROFFSETSTARTFREQUENCYKEY = "ShoulderOffsetStartFrequency";
        public const string SHOULDEROFFSETSTOPFREQUENCYKEY = "ShoulderOffsetStopFrequency";
        public const string ISDBTCURRENTVIEW = "View Selection";
        public const string SHOULDEROFFSETSTARTFREQ = "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency:STARt";
        public const string SHOULDEROFFSETSTOPFREQ = "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency:STOP";
        public const string ISDBTUSEFULSIGBW = "ISDBTUsefulSignalBW";
        public const string ISDBTRADIOSTANDARD = "Radio Std";
        public const string ISDBTSEGNUMBER = "Segment Num";
        public const string OVERALLISDBTSHOUALLATENRESULT = "OVERALLISDBTSHOUALLATENRESULT";
        public const string LOWERSHOUALLATENRESULT = "LOWERSHOUALLATENRESULT";
        public const string UPPERSHOUALLATENRESULT = "UPPERSHOUALLATENRESULT";
        public const string LOWERMAXSHOUPOWERRESULT = "LOWERMAXSHOUPOWERRESULT";
        public const string LOWERMAXSHOUFREQRESULT = "LOWERMAXSHOUFREQRESULT";
        public const string UPPERMAXSHOUPOWERRESULT = "UPPERMAXSHOUPOWERRESULT";
        public const string UPPERMAXSHOUFREQRESULT = "UPPERMAXSHOUFREQRESULT";
        public const string LOWEREDGEPOWERRESULT = "LOWEREDGEPOWERRESULT";
        public const string LOWEREDGEFREQRESULT = "LOWEREDGEFREQRESULT";
        public const string UPPEREDGEPOWERRESULT = "UPPEREDGEPOWERRESULT";
        public const string UPPEREDGEFREQRESULT = "UPPEREDGEFREQRESULT";
        public const string LOWERPARALLELLINEBEGINPOWER = "LOWERPARALLELLINEBEGINPOWER";
        public const string LOWERPARALLELLINEBEGINFREQ = "LOWERPARALLELLINEBEGINFREQ";
        public const string LOWERPARALLELLINEENDPOWER = "LOWERPARALLELLINEENDPOWER";
        public const string LOWERPARALLELLINEENDFREQ = "LOWERPARALLELLINEENDFREQ";
        public const string LOWERPARALLELLINEMIDPOWER = "LOWERPARALLELLINEMIDPOWER";
        public const string LOWERPARALLELLINEMIDFREQ = "LOWERPARALLELLINEMIDFREQ";
        public const string UPPERPARALLELLINEBEGINPOWER = "UPPERPARALLELLINEBEGINPOWER";
        public const string UPPERPARALLELLINEBEGINFREQ = "UPPERPARALLELLINEBEGINFREQ";
        public const string UPPERPARALLELLINEENDPOWER = "UPPERPARALLELLINEENDPOWER";
        public const string UPPERPARALLELLINEENDFREQ = "UPPERPARALLELLINEENDFREQ";
        public const string UPPERPARALLELLINEMIDPOWER = "UPPERPARALLELLINEMIDPOWER";
        public const string UPPERPARALLELLINEMIDFREQ = "UPPERPARALLELLINEMIDFREQ";
        public const string ISDBTLEFTSHOULDERTRACEDATA = "ISDBTLeftViewShoulderTrace";
        public const string ISDBTRIGHTSHOULDERTRACEDATA = "ISDBTRightViewShoulderTrace";
    }
}
