/*
 * Reads and writes the SDF measurement header record as a fixed sequence of big-endian fields,
 * using the SdfRecord helpers. SdfRecord.Read consumes the 2-byte type and 4-byte size, then calls
 * ReadValues. WriteValues emits the same prefix through the base class before the fields. The
 * field order in ReadValues and WriteValues must match each other and the file layout, or every
 * later field is misread.
 */
namespace BriroDor.Measurements.Pulse {
  
  /// <summary>
  /// Reader for Scan Data Format (version 2.0) measurement header record.
  /// Only the Pulse Measurement uses this record type, but all the types are read/write valid.
  /// </summary>
  internal class SdfMeasurementHeader : SdfRecord {
    
    /// <summary>
    /// The title always takes this many characters. Reading trims trailing '\0'. Writing pads with
    /// '\0' or truncates, so a 10-character title is followed by 50 NULs.
    /// </summary>
    private const int MeasurementTitleLength = 60;

    public override RecordType RecordType {
      get { return RecordType.MeasurementHeader; }
    }
    
    /// <summary>
    /// The size counts the 6-byte prefix. With each title character encoded as one byte: 6 + 16
    /// (int, two floats, int) + 2 (bool) + 6 (three shorts) + 4 + 4 + 60 + 4 + 24 (three doubles) +
    /// 2 + 2 + 2 + 8 + 8 (two ints) + 24 = 172. The setter ignores the size read from the file, but
    /// SdfRecord.Read still seeks by that file size.
    /// </summary>
    public override int RecordSize {
      get { return 172; }
      set { /* ignore, does not change */ }
    }
    
    public int UniqueRecordPointer { get; set; }
    public float CenterFrequencyOld { get; set; }
    public float SpanOld { get; set; }
    public int BlockSize { get; set; }
    /// <summary>
    /// Booleans are stored as 2-byte big-endian integers. Reading treats any nonzero value as true,
    /// and writing emits 1 or 0.
    /// </summary>
    public bool IsZoomModeEnabled { get; set; }
    public short StartFrequencyIndexOld { get; set; }
    public short StopFrequencyIndexOld { get; set; }
    public short AverageType { get; set; }
    public int AverageNumber { get; set; }
    public float OverlapPercentage { get; set; }
    public string MeasurementTitle { get; set; }
    public float VideoBandwidth { get; set; }
    public double CenterFrequency { get; set; }
    public double Span { get; set; }
    public double SweepFrequency { get; set; }
    public short MeasurementType { get; set; }
    public bool IsRealTime { get; set; }
    public short Detection { get; set; }
    public double SweepTime { get; set; }
    public int StartFrequencyIndex { get; set; }
    public int StopFrequencyIndex { get; set; }
    public double ExponentialAverageNummber { get; set; }
    public double UserSpan { get; set; }
    public double ResolutionBandwidth { get; set; }

    /// <summary>
    /// The reader is already past the type and size here, so reading starts at the first field.
    /// </summary>
    protected override void ReadValues(System.IO.BinaryReader reader) {
      UniqueRecordPointer = ReadInt32(reader);
      CenterFrequencyOld = ReadSingle(reader);
      SpanOld = ReadSingle(reader);
      BlockSize = ReadInt32(reader);
      IsZoomModeEnabled = ReadBoolean(reader);
      StartFrequencyIndexOld = ReadInt16(reader);
      StopFrequencyIndexOld = ReadInt16(reader);
      AverageType = ReadInt16(reader);
      AverageNumber = ReadInt32(reader);
      OverlapPercentage = ReadSingle(reader);
      MeasurementTitle = ReadString(reader, MeasurementTitleLength);
      VideoBandwidth = ReadSingle(reader);
      CenterFrequency = ReadDouble(reader);
      Span = ReadDouble(reader);
      SweepFrequency = ReadDouble(reader);
      MeasurementType = ReadInt16(reader);
      IsRealTime = ReadBoolean(reader);
      Detection = ReadInt16(reader);
      SweepTime = ReadDouble(reader);
      StartFrequencyIndex = ReadInt32(reader);
      StopFrequencyIndex = ReadInt32(reader);
      ExponentialAverageNummber = ReadDouble(reader);
      UserSpan = ReadDouble(reader);
      ResolutionBandwidth = ReadDouble(reader);
    }

    protected override void WriteValues(System.IO.BinaryWriter writer) {
      // The base call writes the type and RecordSize, which is always 172 here, ahead of the
      // fields.
      base.WriteValues(writer);
      WriteValue(writer, UniqueRecordPointer);
      WriteValue(writer, CenterFrequencyOld);
      WriteValue(writer, SpanOld);
      WriteValue(writer, BlockSize);
      WriteValue(writer, IsZoomModeEnabled);
      WriteValue(writer, StartFrequencyIndexOld);
      WriteValue(writer, StopFrequencyIndexOld);
      WriteValue(writer, AverageType);
      WriteValue(writer, AverageNumber);
      WriteValue(writer, OverlapPercentage);
      WriteValue(writer, MeasurementTitle, MeasurementTitleLength);
      WriteValue(writer, VideoBandwidth);
      WriteValue(writer, CenterFrequency);
      WriteValue(writer, Span);
      WriteValue(writer, SweepFrequency);
      WriteValue(writer, MeasurementType);
      WriteValue(writer, IsRealTime);
      WriteValue(writer, Detection);
      WriteValue(writer, SweepTime);
      WriteValue(writer, StartFrequencyIndex);
      WriteValue(writer, StopFrequencyIndex);
      WriteValue(writer, ExponentialAverageNummber);
      WriteValue(writer, UserSpan);
      WriteValue(writer, ResolutionBandwidth);
    }
  }
}
