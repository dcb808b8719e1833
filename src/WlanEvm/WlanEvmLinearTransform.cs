/*
 * Holds decoded signal-field values as text for a report, one class per frame format. Each class
 * is a plain container of public string properties. Its constructor presets every string property
 * to Constants.InvalidResult. A report can therefore read any field before the decoding code fills
 * it in and get that marker instead of null. The only non-string member is the IsMu flag on
 * OfdmVhtSigAInfo.
 */
namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Class to hold VHT SigB Info data set for report generation.
    /// </summary>
    public class OfdmVhtSigBInfo
    {
        /// <summary>
        /// Presets all four fields to the shared invalid marker, so a field the decoder never
        /// writes still shows that marker in the report rather than an empty or null value.
        /// </summary>
        public OfdmVhtSigBInfo()
        {
            Length = Constants.InvalidResult;
            Mcs = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
        }

        /// <summary>
        /// Values are kept as formatted strings, not numbers, so any code that compares or computes
        /// with them must parse them first; the setters do no checking, so any string, null
        /// included, is accepted.
        /// </summary>
        public string Length { get; set; }
        public string Mcs { get; set; }
        public string Reserved { get; set; }
        public string Tail { get; set; }
    }

    /// <summary>
    /// Class to hold Ofdm VHT SigA info data set for report generation.
    /// </summary>
    public class OfdmVhtSigAInfo
    {
        /// <summary>
        /// Each of the fourteen string fields starts as the invalid marker; only the IsMu flag has
        /// a non-string default.
        /// </summary>
        public OfdmVhtSigAInfo()
        {
            Bw = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Stbc = Constants.InvalidResult;
            GroupId = Constants.InvalidResult;
            Nsts = Constants.InvalidResult;
            Txop = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            ShortGi = Constants.InvalidResult;
            Coding = Constants.InvalidResult;
            Mcs = Constants.InvalidResult;
            Beamformed = Constants.InvalidResult;
            Reserved3 = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
            // A bool would default to false without this line anyway; setting it here keeps the
            // starting state visible next to the string presets.
            IsMu = false;
        }

        /// <summary>
        /// Reserved, Reserved2 and Reserved3 are three separate slots that hold independent values,
        /// so renaming or merging them changes which value a report picks up.
        /// </summary>
        public string Bw { get; set; }
        public string Reserved { get; set; }
        public string Stbc { get; set; }
        public string GroupId { get; set; }
        public string Nsts { get; set; }
        public string Txop { get; set; }
        public string Reserved2 { get; set; }
        public string ShortGi { get; set; }
        public string Coding { get; set; }
        public string Mcs { get; set; }
        public string Beamformed { get; set; }
        public string Reserved3 { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
        /// <summary>
        /// The only boolean in these classes; it is not preset to the invalid marker, so a consumer
        /// cannot tell an unset flag from an explicit false.
        /// </summary>
        public bool IsMu { get; set; }
    }

    /// <summary>
    /// Same pattern as the classes above: every string field is a report cell that stays at the
    /// invalid marker until the decoding code assigns it.
    /// </summary>
    public class HESigAInfo_SuAndExtendedRangeSu
    {
        /// <summary>
        /// All twenty-three string properties are preset here; a property added later must also get
        /// a line here, or it will read as null instead of the marker.
        /// </summary>
        public HESigAInfo_SuAndExtendedRangeSu()
        {
            Format = Constants.InvalidResult;
            BeamChange = Constants.InvalidResult;
            UlDl = Constants.InvalidResult;
            Mcs = Constants.InvalidResult;
            Dcm = Constants.InvalidResult;
            BssColor = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            SpatialReuse = Constants.InvalidResult;
            Bandwidth = Constants.InvalidResult;
            GILtfSize = Constants.InvalidResult;
            Nsts = Constants.InvalidResult;
            TXOPDuration = Constants.InvalidResult;
            Coding = Constants.InvalidResult;
            LDPCExtraSymbolSegment = Constants.InvalidResult; 
            Stbc = Constants.InvalidResult;
            TxBF = Constants.InvalidResult;
            PreFecPaddingFactor = Constants.InvalidResult;
            PeDisambiguity = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            Doppler = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
            PeDuration = Constants.InvalidResult;
        }
        /// <summary>
        /// Property order here matches the constructor order, but nothing depends on either order;
        /// each assignment is independent.
        /// </summary>
        public string Format { get; set; }
        public string BeamChange { get; set; }
        public string UlDl { get; set; }
        public string Mcs { get; set; }
        public string Dcm { get; set; }
        public string BssColor { get; set; }
        public string Reserved { get; set; }
        public string SpatialReuse { get; set; }
        public string Bandwidth { get; set; }
        public string GILtfSize { get; set; }
        public string Nsts { get; set; }
        public string TXOPDuration { get; set; }
        public string Coding { get; set; }
        public string LDPCExtraSymbolSegment { get; set; }
        public string Stbc { get; set; }
        public string TxBF { get; set; }
        public string PreFecPaddingFactor { get; set; }
        public string PeDisambiguity { get; set; }
        public string Reserved2 { get; set; }
        public string Doppler { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
        public string PeDuration { get; set; }

    }

    /// <summary>
    /// This class has no Format field, unlike the other header classes in this namespace, so a
    /// consumer cannot read the format from an instance of this type alone.
    /// </summary>
    public class HESigAInfo_Mu
    {
        /// <summary>
        /// Presets all twenty string fields to the invalid marker, so an unfilled cell is
        /// distinguishable from a decoded value.
        /// </summary>
        public HESigAInfo_Mu()
        {
            UlDl = Constants.InvalidResult;
            SigbMcs = Constants.InvalidResult;
            SigbDcm = Constants.InvalidResult;
            BssColor = Constants.InvalidResult;
            SpatialReuse = Constants.InvalidResult;
            Bandwidth = Constants.InvalidResult;
            NumOfSigbOrMuUsers = Constants.InvalidResult;
            SigbCompression = Constants.InvalidResult;
            GILtfSize = Constants.InvalidResult;
            Doppler = Constants.InvalidResult;
            TXOPDuration = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            NumofHeLtfSymbols = Constants.InvalidResult;
            LDPCExtraSymbol = Constants.InvalidResult;
            Stbc = Constants.InvalidResult;
            PreFecPaddingFactor = Constants.InvalidResult;
            PeDisambiguity = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
            PeDuration = Constants.InvalidResult;
        }
        /// <summary>
        /// Reserved2 exists without a Reserved field in this class; the numbered name does not
        /// imply a first slot exists here.
        /// </summary>
        public string UlDl { get; set; }
        public string SigbMcs { get; set; }
        public string SigbDcm { get; set; }
        public string BssColor { get; set; }
        public string SpatialReuse { get; set; }
        public string Bandwidth { get; set; }
        public string NumOfSigbOrMuUsers { get; set; }
        public string SigbCompression { get; set; }
        public string GILtfSize { get; set; }
        public string Doppler { get; set; }
        public string TXOPDuration { get; set; }
        public string Reserved2 { get; set; }
        public string NumofHeLtfSymbols { get; set; }
        public string LDPCExtraSymbol { get; set; }
        public string Stbc { get; set; }
        public string PreFecPaddingFactor { get; set; }
        public string PeDisambiguity { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
        public string PeDuration { get; set; }
    }

    /// <summary>
    /// Holds thirteen text fields, all preset to the invalid marker by the constructor below.
    /// </summary>
    public class HESigAInfo_TriggerBased
    {
        /// <summary>
        /// Each assignment is independent, so the order of these lines has no effect on the result.
        /// </summary>
        public HESigAInfo_TriggerBased()
        {
            Format = Constants.InvalidResult;
            BssColor = Constants.InvalidResult;
            // SpatialReuse1 through SpatialReuse4 are four distinct slots; code filling them must
            // assign each one, or the ones it skips keep the invalid marker.
            SpatialReuse1 = Constants.InvalidResult;
            SpatialReuse2 = Constants.InvalidResult;
            SpatialReuse3 = Constants.InvalidResult;
            SpatialReuse4 = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Bandwidth = Constants.InvalidResult;
            TXOPDuration = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
            PeDuration = Constants.InvalidResult;
        }
        public string Format { get; set; }
        public string BssColor { get; set; }
        public string SpatialReuse1 { get; set; }
        public string SpatialReuse2 { get; set; }
        public string SpatialReuse3 { get; set; }
        public string SpatialReuse4 { get; set; }
        public string Reserved { get; set; }
        public string Bandwidth { get; set; }
        public string TXOPDuration { get; set; }
        public string Reserved2 { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
        public string PeDuration { get; set; }

    }

    /// <summary>
    /// Seventeen text fields, each starting at the invalid marker until the decoding code sets it.
    /// </summary>
    public class LongFormatSuSigAInfo
    {
        /// <summary>
        /// Presetting every field means a partially decoded header still produces a complete row of
        /// cells, with unset ones shown as the marker.
        /// </summary>
        public LongFormatSuSigAInfo()
        {
            MuSu = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Stbc = Constants.InvalidResult;
            Bw = Constants.InvalidResult;
            Nsts = Constants.InvalidResult;
            PaId = Constants.InvalidResult;
            ShortGi = Constants.InvalidResult;
            Coding = Constants.InvalidResult;
            BeamChange = Constants.InvalidResult;
            Mcs = Constants.InvalidResult;
            Aggregation = Constants.InvalidResult;
            Length = Constants.InvalidResult;
            Ack = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            Doppler = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
        }

        /// <summary>
        /// MuSu is stored as text like the other fields, so a branch on its value compares strings
        /// rather than bits.
        /// </summary>
        public string MuSu { get; set; }
        public string Reserved { get; set; }
        public string Stbc { get; set; }
        public string Bw { get; set; }
        public string Nsts { get; set; }
        public string PaId { get; set; }
        public string ShortGi { get; set; }
        public string Coding { get; set; }
        public string BeamChange { get; set; }
        public string Mcs { get; set; }
        public string Aggregation { get; set; }
        public string Length { get; set; }
        public string Ack { get; set; }
        public string Reserved2 { get; set; }
        public string Doppler { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }

    /// <summary>
    /// Fifteen text fields, preset the same way as the single-user counterpart above.
    /// </summary>
    public class LongFormatMuSigAInfo
    {
        /// <summary>
        /// The field set differs from LongFormatSuSigAInfo: there is no PaId, BeamChange, Mcs or
        /// Aggregation here, but there is GId and a second coding slot.
        /// </summary>
        public LongFormatMuSigAInfo()
        {
            MuSu = Constants.InvalidResult;
            Stbc = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Nsts = Constants.InvalidResult;
            Bw = Constants.InvalidResult;
            GId = Constants.InvalidResult;
            ShortGi = Constants.InvalidResult;
            // Coding1 and Coding2 are separate values; filling only one leaves the other at the
            // invalid marker.
            Coding1 = Constants.InvalidResult;
            Coding2 = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            Length = Constants.InvalidResult;
            Ack = Constants.InvalidResult;
            Doppler = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
        }

        public string MuSu { get; set; }
        public string Stbc { get; set; }
        public string Reserved { get; set; }
        public string Nsts { get; set; }
        public string Bw { get; set; }
        public string GId { get; set; }
        public string ShortGi { get; set; }
        public string Coding1 { get; set; }
        public string Coding2 { get; set; }
        public string Reserved2 { get; set; }
        public string Length { get; set; }
        public string Ack { get; set; }
        public string Doppler { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }

    /// <summary>
    /// The smallest container here, with four text fields preset to the invalid marker.
    /// </summary>
    public class LongFormatMuSigBInfo
    {
        /// <summary>
        /// Same preset as the other classes, so a report row built from a new instance shows the
        /// marker in all four cells.
        /// </summary>
        public LongFormatMuSigBInfo()
        {
            Mcs = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
        }

        public string Mcs { get; set; }
        public string Reserved { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }

    /// <summary>
    /// Seventeen text fields, all preset to the invalid marker in the constructor.
    /// </summary>
    public class ShortFormatSigInfo
    {
        /// <summary>
        /// Reserved and Reserved2 are independent slots, and each starts at the marker.
        /// </summary>
        public ShortFormatSigInfo()
        {
            Reserved = Constants.InvalidResult;
            Stbc = Constants.InvalidResult;
            Reserved2 = Constants.InvalidResult;
            Bw = Constants.InvalidResult;
            Nsts = Constants.InvalidResult;
            PaId = Constants.InvalidResult;
            ShortGi = Constants.InvalidResult;
            Coding = Constants.InvalidResult;
            Mcs = Constants.InvalidResult;
            Smoothing = Constants.InvalidResult;
            Aggregation = Constants.InvalidResult;
            Length = Constants.InvalidResult;
            Ack = Constants.InvalidResult;
            Doppler = Constants.InvalidResult;
            Ndp = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
        }

        public string Reserved { get; set; }
        public string Stbc { get; set; }
        public string Reserved2 { get; set; }
        public string Bw { get; set; }
        public string Nsts { get; set; }
        public string PaId { get; set; }
        public string ShortGi { get; set; }
        public string Coding { get; set; }
        public string Mcs { get; set; }
        public string Smoothing { get; set; }
        public string Aggregation { get; set; }
        public string Length { get; set; }
        public string Ack { get; set; }
        public string Doppler { get; set; }
        public string Ndp { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }
    
    /// <summary>
    /// Fourteen text fields; unlike most classes here, the constructor assigns them in a different
    /// order from the property declarations.
    /// </summary>
    public class Hz1MFormatSigInfo
    {
        /// <summary>
        /// Presets every string field to the invalid marker; because each line is independent, the
        /// differing order has no effect.
        /// </summary>
        public Hz1MFormatSigInfo()
        {
            Nsts = Constants.InvalidResult;
            ShortGi = Constants.InvalidResult;
            Stbc = Constants.InvalidResult;
            Reserved = Constants.InvalidResult;
            Mcs = Constants.InvalidResult;
            Aggregation = Constants.InvalidResult;
            Length = Constants.InvalidResult;
            // Coding is declared third among the properties but assigned eighth here; it is still
            // preset like the others.
            Coding = Constants.InvalidResult;
            Ack = Constants.InvalidResult;
            Smoothing = Constants.InvalidResult;
            Doppler = Constants.InvalidResult;
            Ndp = Constants.InvalidResult;
            Crc = Constants.InvalidResult;
            Tail = Constants.InvalidResult;
        }

        public string Nsts { get; set; }
        public string ShortGi { get; set; }
        public string Coding { get; set; }
        public string Stbc { get; set; }
        public string Reserved { get; set; }
        public string Mcs { get; set; }
        public string Aggregation { get; set; }
        public string Length { get; set; }
        public string Ack { get; set; }
        public string Smoothing { get; set; }
        public string Doppler { get; set; }
        public string Ndp { get; set; }
        public string Crc { get; set; }
        public string Tail { get; set; }
    }
}
