using System;
using System.IO;
using System.Linq;

namespace BriroDor.Measurements.Pulse {
  
  /// <summary>
  /// Reader/writer for Scan Data Format (version 2.0) binary format.
  /// This type represents base class for common members.
  /// </summary>
  internal abstract class SdfRecord {
    
    public virtual RecordType RecordType {
      get { return RecordType.None; }
    }
    
    public virtual int RecordSize { get; set; }
    
    #region Reader

    protected virtual void ReadValues(BinaryReader reader) {
      // empty, re-implemented in sub-types
    }
    
    /// <summary>
    /// Read record from specified binary reader.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>deserialized record</returns>
    public static SdfRecord Read(BinaryReader reader) {
      // The record start is remembered so the stream can be positioned at start plus the size
      // field, whatever the sub-type actually read.
      var startPos = reader.BaseStream.Position;
      SdfRecord record;
      switch (ReadEnum<RecordType>(reader)) {
      case RecordType.FileHeader:
        record = new SdfFileHeader();
        break;
      case RecordType.MeasurementHeader:
        record = new SdfMeasurementHeader();
        break;
      case RecordType.DataHeader:
        record = new SdfDataHeader();
        break;
      case RecordType.VectorHeader:
        record = new SdfVectorHeader();
        break;
      case RecordType.ChannelHeader:
        record = new SdfChannelHeader();
        break;
      case RecordType.ScanStruct:
        record = new SdfScanStruct();
        break;
      case RecordType.XData:
        record = new SdfXData();
        break;
      case RecordType.YData:
        record = new SdfYData();
        break;
      case RecordType.ScanBig:
        record = new SdfScanBig();
        break;
      case RecordType.ScanVariable:
        record = new SdfScanVariable();
        break;
      case RecordType.Comment:
        record = new SdfComment();
        break;
      // Unknown types return null but still skip their bytes by the size field, so callers must
      // tolerate null records in the sequence.
      default:
        // unknown record, not much to be done here
        record = null;
        break;
      }
      // The size counts from the start of the type field, so a record of size 172 ends 172 bytes
      // after startPos.
      var size = ReadInt32(reader);
      if (record != null) {
        record.RecordSize = size;
        record.ReadValues(reader);
      }
      // This realigns after sub-types that read fewer or more bytes than declared, or after
      // unknown records, so the next record starts at the right offset.
      if (reader.BaseStream.Position != (startPos + size)) {
        reader.BaseStream.Seek(startPos + size, SeekOrigin.Begin);
      }
      return record;
    }
    
    protected static sbyte ReadSByte(BinaryReader reader) {
      return reader.ReadSByte();
    }
    
    /// <summary>
    /// Read 2-byte signed integer from specified source.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>the read value</returns>
    protected static Int16 ReadInt16(BinaryReader reader) {
      // The file is big-endian while BitConverter uses machine order; reversing assumes a
      // little-endian host. For example, bytes 0x01 0x02 become 0x0201 reversed, which reads as
      // 258.
      return BitConverter.ToInt16(ReadBytesReversed(reader, 2), 0);
    }
    
    /// <summary>
    /// Read 4-byte signed integer from specified source.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>the read value</returns>
    protected static Int32 ReadInt32(BinaryReader reader) {
      return BitConverter.ToInt32(ReadBytesReversed(reader, 4), 0);
    }

    /// <summary>
    /// Read 8-byte signed integer from specified source.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>the read value</returns>
    protected static Int64 ReadInt64(BinaryReader reader) {
      return BitConverter.ToInt64(ReadBytesReversed(reader, 8), 0);
    }

    /// <summary>
    /// Read 4-byte floating point number from specified source.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>the read value</returns>
	protected static Single ReadSingle(BinaryReader reader) {
	  return BitConverter.ToSingle(ReadBytesReversed(reader, 4), 0);
	}

    /// <summary>
    /// Read 8-byte floating point number from specified source.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>the read value</returns>
    protected static Double ReadDouble(BinaryReader reader) {
      return BitConverter.ToDouble(ReadBytesReversed(reader, 8), 0);
    }

    /// <summary>
    /// Read boolean from two bytes (specified bytes considered both as one, high to low).
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <returns>the read value</returns>
    protected static Boolean ReadBoolean(BinaryReader reader) {
      // Any nonzero 16-bit value reads as true.
      return Convert.ToBoolean(ReadInt16(reader));
    }

    /// <summary>
    /// Read string of specified length from specified source.
    /// Reversed bytes order specification is ignored.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <param name="length">of the read string</param>
    /// <returns>the read value</returns>
    protected static String ReadString(BinaryReader reader, Int32 length) {
      // ReadChars consumes bytes according to the reader's encoding, so the byte count equals
      // length only for single-byte encodings; trailing '\0' padding is removed.
      return new string(reader.ReadChars(length)).TrimEnd(new[] { '\0' });
    }

    /// <summary>
    /// Read an enumeration value from its 2-byte integer value, high-byte order.
    /// </summary>
    /// <typeparam name="T">the enum type</typeparam>
    /// <param name="reader">to read from</param>
    /// <returns>the enum value</returns>
    protected static T ReadEnum<T>(BinaryReader reader) {
      // Values not defined in T are still produced without error, which lets Read fall to its
      // default branch.
      return (T) Enum.ToObject(typeof (T), ReadInt16(reader));
    }

    /// <summary>
    /// Read array of given number of bytes from specified reader.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <param name="count">of bytes to read</param>
    /// <returns>read array</returns>
	protected static Byte[] ReadBytesReversed(BinaryReader reader, Int32 count) {
	  // If the stream ends early, ReadBytes returns fewer bytes than count, and the BitConverter
	  // calls then throw.
	  return reader.ReadBytes(count).Reverse().ToArray();
	}

    /// <summary>
    /// Read arbitrary array.
    /// </summary>
    /// <param name="reader">to read from</param>
    /// <param name="numberType">to read</param>
    /// <param name="length">of array</param>
    /// <returns>array with data</returns>
    protected static Array ReadArray(BinaryReader reader, NumberType numberType, Int32 length) {
      // Only Single arrays are supported; any other number type yields null.
      if (numberType == NumberType.Single) {
        var values = new Single[length];
        for (var i = 0; i < length; i++) {
          values[i] = ReadSingle(reader);
        }
        return values;
      }
      return null;
    }

    #endregion
    
    #region Writer
    
    /// <summary>
    /// Writes values of this record to the specified binary writer.
    /// It writes values of inherited classed, too.
    /// </summary>
    /// <param name="writer">to write to</param>
    public void Write(BinaryWriter writer) {
      // Sub-types override WriteValues and call the base first, so the type and size always
      // precede the fields.
      WriteValues(writer);
    }
    
    protected virtual void WriteValues(BinaryWriter writer) {
      WriteType(writer);
      // RecordSize is written as stored; sub-types with a fixed size report their constant here.
      WriteValue(writer, RecordSize);
    }
    
    protected void WriteType(BinaryWriter writer) {
      WriteValue(writer, (Int16) RecordType);
    }

    /// <summary>
    /// Write given 1-byte signed integer to specified target.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, SByte value) {
      writer.Write(value);
    }

    /// <summary>
    /// Write given 2-byte signed integer to specified target.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Int16 value) {
      WriteBytesReversed(writer, BitConverter.GetBytes(value));
    }

    /// <summary>
    /// Write given 4-byte signed integer to specified target.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Int32 value) {
      WriteBytesReversed(writer, BitConverter.GetBytes(value));
    }

    /// <summary>
    /// Write given 8-byte signed integer to specified target.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Int64 value) {
      WriteBytesReversed(writer, BitConverter.GetBytes(value));
    }

    /// <summary>
    /// Write given 4-byte floating point number to specified target.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Single value) {
      WriteBytesReversed(writer, BitConverter.GetBytes(value));
    }
    
    /// <summary>
    /// Write given 8-byte floating point number to specified target.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Double value) {
      WriteBytesReversed(writer, BitConverter.GetBytes(value));
    }
    
    /// <summary>
    /// Write to two bytes. High byte on the first position, low on the second.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Boolean value) {
      WriteValue(writer, Convert.ToInt16(value));
    }

    /// <summary>
    /// Write string to specified target. Given length is the target string length,
    /// number of written bytes will be the same. If given string is shorter,
    /// it will be padded with NULL terminating characters ('\0'). If it is longer
    /// than given length, the string will be truncated.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    /// <param name="count">target string length</param>
    protected static void WriteValue(BinaryWriter writer, String value, Int32 count) {
      // Unfilled slots stay '\0', which gives the padding that ReadString trims off. A null value
      // throws here.
      var characters = new char[count];
      var toCopy = Math.Min(value.Length, count);
      for (var i = 0; i < toCopy; i++) {
        characters[i] = value[i];
      }
      // The number of bytes written per char depends on the writer's encoding, the same as for
      // ReadString.
      writer.Write(characters);
    }

    /// <summary>
    /// Write enum value to its 2-byte signed integer representation.
    /// In the SDF file format, all numeric values are high-byte first.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="value">to write</param>
    protected static void WriteValue(BinaryWriter writer, Enum value) {
      WriteValue(writer, Convert.ToInt16(value));
    }
    
    /// <summary>
    /// Write given bytes to specified target in reversed order.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="bytes">to write</param>
    protected static void WriteBytesReversed(BinaryWriter writer, Byte[] bytes) {
      writer.Write(bytes.Reverse().ToArray());
    }

    /// <summary>
    /// Write given arbitrary array to specified writer.
    /// </summary>
    /// <param name="writer">to write to</param>
    /// <param name="array">to write</param>
    protected static void WriteArray(BinaryWriter writer, Array array) {
      // Arrays that are not float[] write nothing, mirroring ReadArray.
      var floats = array as float[];
      if (floats != null) {
        foreach (var value in floats) {
          WriteValue(writer, value);
        }
      }
    }
    
    #endregion
  }
}
