namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  using System;
  using Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces.Enumeration;
  using Siemens.ProcessHistorian.Common.Data;

  /// <summary>
  ///   Defines the DvsIndexEntry class.
  /// </summary>
  public class DvsIndexEntry : IDvsIndexEntry
  {
    /// <summary>
    /// Parameterless form for readers that fill every property afterwards. All fields start at
    /// their defaults.
    /// </summary>
    public DvsIndexEntry()
    {
    }

    /// <summary>
    /// Sets only the encoder version and series. Times, locations and counts stay zero until the
    /// segment is written.
    /// </summary>
    public DvsIndexEntry(byte tvsEncoderVersion, ClientId valueSeriesId)
    {
      this.TvsEncoderVersion = tvsEncoderVersion;
      this.ValueSeriesId = valueSeriesId;
    }

    /// <summary>
    /// Gets or sets the segment`s unique identifier.
    /// </summary>
    public int SegmentId { get; set; }
    
    /// <summary>
    /// Gets or sets the tvs encoder version.
    /// </summary>
    public byte TvsEncoderVersion { get; set; }
    
    /// <summary>
    /// Gets or sets the value series id.
    /// </summary>
    public ClientId ValueSeriesId { get; set; }
    
    /// <summary>
    /// Gets or sets the begin time.
    /// </summary>
    public DateTimeOffset BeginTime { get; set; }
    
    /// <summary>
    /// Gets or sets the end time.
    /// </summary>
    public DateTimeOffset EndTime { get; set; }
    
    /// <summary>
    /// Gets or sets the start location, in bytes, relative to the beginning of the segment file.
    /// </summary>
    public long StartLocation { get; set; }
    
    /// <summary>
    /// Gets or sets the end location, in bytes, relative to the beginning of the segment file.
    /// </summary>
    public long EndLocation { get; set; }
    
    /// <summary>
    /// Gets or sets the number of values in the segment
    /// </summary>
    public long SampleCount { get; set; }

    /// <summary>
    /// Gets or sets the dvs completion span.
    /// </summary>
    public double DvsCompletionSpan { get; set; }
    
    /// <summary>
    /// Gets or sets the dvs completion time.
    /// </summary>
    public DateTimeOffset DvsCompletionTime { get; set; }
    
    /// <summary>
    /// Gets or sets the start write request id.
    /// </summary>
    public long StartWriteRequestId { get; set; }
    
    /// <summary>
    /// Gets or sets the end write request id.
    /// </summary>
    public long EndWriteRequestId { get; set; }

    /// <summary>
    /// Gets or sets the dvs type.
    /// </summary>
    public DeltaValueSeriesType DvsType { get; set; }

    /// <summary>
    /// Gets or sets the amount of actual space taken up in the segment by the values.
    /// </summary>
    public long SizeCompressedBytes { get; set; }

    /// <summary>
    /// Gets or sets the total size of the original values written to the segment.
    /// </summary>
    public long SizeUncompressedBytes { get; set; }
  }
}
