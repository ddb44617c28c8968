namespace Siemens.ProcessHistorian.Common.Data
{
    /// <summary>
    /// A named data storage of a data source system.
    /// </summary>
    public class DataStorageId
    {
        public DataStorageId(ClientId dataSourceSystemId, string dataStorageName)
        {
            DataSourceSystemId = dataSourceSystemId;
            DataStorageName = dataStorageName;
        }

        public ClientId DataSourceSystemId { get; }

        public string DataStorageName { get; }
    }
}
