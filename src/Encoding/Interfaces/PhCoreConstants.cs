/*
 * Holds fixed byte sizes, a header offset and the log segment version as static get-only
 * properties; the id-based TransactionLogSegmentHeader constructor copies LogSegmentVersion into
 * Version.
 */
namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  using System.Text;

  public class PhCoreConstants
  {
    private const int UncompressedTimeStamp = 10;

    public static int LogSegmentHeaderReservedBytes { get; } = 256;

    public static int LogSegmentVersion { get; } = 6;

    public static int ArchiveRequestHeaderReservedBytes { get; } = 36;

    public static int PhCoreStorageFileHeaderOffset { get; } = 0;

    public static int PhCoreStorageFileHeaderSize { get; } = 256;

    public static int DvsIndexEntrySize { get; } = 122;
  }
}
