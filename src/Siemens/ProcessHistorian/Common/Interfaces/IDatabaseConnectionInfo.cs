/*
 * Gives the read-only settings needed to reach a database: server, database name, user, password
 * and SQL provider.
 */
using PhInstaller.DataTypes;

namespace Siemens.ProcessHistorian.Common.Interfaces
{
    public interface IDatabaseConnectionInfo
    {
        string SqlServer { get; }

        string Database { get; }

        string DbUser { get; }

        string Password { get; }

        SqlProvider SqlProvider { get; }
    }
}
