namespace Siemens.ProcessHistorian.Common.Data.Encoding.Interfaces
{
  using System;

  /// <inheritdoc />
  public class WalHeaderData : IWalHeaderData
  {
    /// <inheritdoc />
    public string WalBuildVersion { get; set; }

    /// <inheritdoc />
    public int WalFileVersion { get; set; }

    /// <inheritdoc />
    public int SequenceId { get; set; }

    /// <inheritdoc />
    public long WalVirtualStartAddress { get; set; }

    /// <inheritdoc />
    public DateTimeOffset CreationTime { get; set; }

    /// <inheritdoc />
    public ClientId DataSourceSystemId { get; set; }

    /// <inheritdoc />
    public ClientId DataSourceNodeId { get; set; }

    /// <inheritdoc />
    public long Size { get; set; }
  }
}
