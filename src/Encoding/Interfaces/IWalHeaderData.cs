namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  using System;

  /// <summary>
  /// Defines the header of a write-ahead log file.
  /// </summary>
  public interface IWalHeaderData
  {
    /// <summary>
    /// Gets or sets the build version that wrote the file.
    /// </summary>
    string WalBuildVersion { get; set; }

    /// <summary>
    /// Gets or sets the file format version.
    /// </summary>
    int WalFileVersion { get; set; }

    /// <summary>
    /// Gets or sets the sequence id of the file.
    /// </summary>
    int SequenceId { get; set; }

    /// <summary>
    /// Gets or sets the virtual address the file starts at.
    /// </summary>
    long WalVirtualStartAddress { get; set; }

    /// <summary>
    /// Gets or sets the creation time.
    /// </summary>
    DateTimeOffset CreationTime { get; set; }

    /// <summary>
    /// Gets or sets the data source system id.
    /// </summary>
    ClientId DataSourceSystemId { get; set; }

    /// <summary>
    /// Gets or sets the data source node id.
    /// </summary>
    ClientId DataSourceNodeId { get; set; }

    /// <summary>
    /// Gets or sets the size in bytes.
    /// </summary>
    long Size { get; set; }
  }
}
