namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  /// <summary>
  /// Defines the <see cref="TransactionLogSegmentHeader" />
  /// </summary>
  public class TransactionLogSegmentHeader : ITransactionLogSegmentHeaderInfo
  {
    /// <summary>
    /// Gets or sets the build version.
    /// </summary>
    public string BuildVersion { get; set; }

    /// <summary>
    /// Defines the file version.
    /// </summary>
    public int Version { get; set; }

    /// <summary>
    /// Gets the start virtual address of the transaction log segment
    /// </summary>
    public long VirtualStartAddress { get; }

    /// <summary>
    /// Gets the maximum size of the transaction log segment.
    /// Note: The WAL size can contain compressed or not compressed data!
    /// </summary>
    public long MaxUncompressedSize { get; }

    /// <summary>
    /// Gets the Id if the file.
    /// The ID increments with the creation of a new file.
    /// </summary>
    public int Id { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="TransactionLogSegmentHeader"/> class.
    /// </summary>
    public TransactionLogSegmentHeader()
    {
      // -1 in every field marks a header not yet read or assigned. Valid ids, addresses and sizes
      // are expected to be non-negative.
      this.Version = -1;
      this.Id = -1;
      this.VirtualStartAddress = -1;
      this.MaxUncompressedSize = -1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TransactionLogSegmentHeader"/> class.
    /// </summary>
    /// <param name="id">The Id.</param>
    /// <param name="start">The start.</param>
    /// <param name="size">The size.</param>
    public TransactionLogSegmentHeader(int id, long start, long size)
    {
      // New segments always take the current LogSegmentVersion. Only the parameterless form leaves
      // the version at -1 for a reader to fill.
      this.Version = PhCoreConstants.LogSegmentVersion;
      this.Id = id;
      this.VirtualStartAddress = start;
      this.MaxUncompressedSize = size;
    }
  }
}
