using System;
using BriroDor.LogicalLicenseInterfaces;

namespace BriroDor.Measurements.Pulse {
  /// <summary>
  /// Implementation of IScanCollectionType that uses fixed-size storage and
  /// allows fast-indexing by scan id or position in file.
  /// </summary>
  internal class ScanCollection : IScanCollection {

    /// <summary>
    /// Ring buffers of Capacity slots; slot positions are offset by _firstDataIndex once the buffer
    /// wraps.
    /// </summary>
    private float[][] _scanData;
    private double[] _timeData;

    /// <summary>
    /// -1 means empty; it is advanced only while filling and then stays at Capacity - 1.
    /// </summary>
    private int _currentScanIndex;  // index in scan data array, NOT in file
    private int _numberOfScans;
    private int _firstScanId;
    private int _firstDataIndex;

    public int Capacity { get; private set; }

    /// <summary>
    /// PrepareResources must be called before Add, because Clear does not allocate the arrays.
    /// </summary>
    public ScanCollection(int capacity) {
      Capacity = capacity;
      Clear();
    }

    /// <summary>
    /// Append the new scan at the end of the file
    /// </summary>
    /// <param name="scan">the new scan to append</param>
    public void Add(float[] data, double time) {
      // Make room if we're out of it...
      if (_numberOfScans < Capacity) {
        _numberOfScans++;
        _currentScanIndex++;
      }
      else {
        // We're at capacity: move index by one to the next scan, making the first point in
        // the data buffer the next appended data point.
        _firstScanId++;
        // Once full, the oldest slot is overwritten. For example, with Capacity 4 after 5 adds,
        // _firstDataIndex is 1 and scan index 3 maps to slot (3+1)%4 = 0.
        _firstDataIndex = (_firstDataIndex + 1) % Capacity;
      }

      // Add current scan to storage at the current scan's index
      var dataIndex = GetDataIndex(_currentScanIndex);
      _scanData[dataIndex] = data;
      _timeData[dataIndex] = time;
    }

    /// <summary>
    /// Only the counters are reset; the stored arrays stay allocated until ReleaseResources.
    /// </summary>
    public void Clear() {
      _currentScanIndex = -1;
      _numberOfScans = 0;
      _firstScanId = 0;
      _firstDataIndex = 0;
      Cleared = true;
    }

    public void PrepareResources() {
      _scanData = new float[Capacity][];
      _timeData = new double[Capacity];
    }

    public void ReleaseResources() {
      _scanData = null;
      _timeData = null;
    }

    public int CurrentScanIndex {
      get { return _currentScanIndex; }
    }

    public int CurrentScanId {
      // This gives the absolute id of the newest scan; _firstScanId grows by one for each scan
      // dropped.
      get { return _firstScanId + _currentScanIndex; }
    }

    public int NumberOfScans {
      get { return _numberOfScans; }
    }

    public double XFirst { get; internal set; }

    public double XDelta { get; internal set; }

    public bool Cleared { get; set; }

    public float[] GetData(int scanIndex) {
      var scanData = _scanData;
      if (scanData == null) {
        // A single zero point is returned when there is no storage or the index is invalid, never
        // null.
        return new float[1] {0};
      }
      var dataIndex = GetDataIndex(scanIndex);
      // IsValidDataIndex compares a slot against the count, which is only equivalent while the
      // buffer is not full.
      if (IsValidDataIndex(dataIndex)) {
        return scanData[GetDataIndex(scanIndex)];
      }
      return new float[1] {0};
    }

    /// <summary>
    /// A negative maxNumberOfScans searches backward from scanIndex. On return, duration holds the
    /// actual time span to the chosen scan.
    /// </summary>
    public int GetScanIndexAtDuration(ref double duration, int scanIndex, int maxNumberOfScans) {
      int firstScanIndex;
      int lastScanIndex;
      if (maxNumberOfScans > 0) {
        firstScanIndex = Math.Max(scanIndex, 0);
        lastScanIndex = Math.Min(scanIndex + maxNumberOfScans, _numberOfScans - 1);
      } else {
        firstScanIndex = Math.Max(scanIndex + maxNumberOfScans, 0);
        lastScanIndex = Math.Min(scanIndex, _numberOfScans - 1);
      }
      var durationTime = GetTime(scanIndex) + duration;
      var result = GetScanIndexAtTimeNear(durationTime, firstScanIndex, lastScanIndex, _numberOfScans);
      duration = GetTime(result) - GetTime(scanIndex);
      return result;
    }

    public int GetScanIndexAtId(int scanId) {
      var index = scanId - _firstScanId;
      return (index < 0 || index >= _numberOfScans) ? -1 : index; //Calculation does not consider the wrap around.
    }

    public int GetScanIndexAtTime(double time) {
      return GetScanIndexAtTimeNear(time, 0, _numberOfScans - 1, _numberOfScans);
    }

    public int GetScanIndexAtTimeNear(double time, int firstScanIndex, int lastScanIndex, int nearScanIndex) {
      var timeData = _timeData;
      if (timeData == null) {
        return -1;
      }
      var beginRangeIndex = Math.Max(firstScanIndex, 0);
      var endRangeIndex = Math.Min(lastScanIndex, _numberOfScans - 1);
      // An empty range returns 0, not -1.
      var bestIndex = 0;
      var bestDifference = Double.MaxValue;
      for (var i = beginRangeIndex; i <= endRangeIndex; i++) {
        var dataIndex = GetDataIndex(i);
        // The loop stops at the first slot that fails the check instead of skipping it.
        if (!IsValidDataIndex(dataIndex)) break;
        var difference = Math.Abs(time - timeData[dataIndex]);
        if (difference < bestDifference) {
          bestDifference = difference;
          bestIndex = i;
          continue;
        }
        //If two scans have equal timestamps we choose one closer to nearIndex.
        if (difference == bestDifference) {
          if (Math.Abs(bestIndex - nearScanIndex) > Math.Abs(i - nearScanIndex)) {
            bestIndex = i;
          }
        }
      }
      return bestIndex;
    }

    public double GetTime(int scanIndex) {
      var timeData = _timeData;
      if (timeData == null) {
        return 0;
      }
      var dataIndex = GetDataIndex(scanIndex);
      if (IsValidDataIndex(dataIndex)) {
        return timeData[dataIndex];
      }
      return 0;
    }

    private int GetDataIndex(int scanIndex) {
      // Out-of-range indices are clamped to the first or last stored position instead of throwing.
      if (scanIndex < 0) return 0;
      if (scanIndex >= _numberOfScans) return _numberOfScans - 1;
      return (scanIndex + _firstDataIndex) % Capacity;
    }

    private bool IsValidDataIndex(int dataIndex) {
      return 0 <= dataIndex && dataIndex < _numberOfScans;
    }
  }
}
