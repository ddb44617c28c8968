/*
 * Holds SQL Server connection settings and renders them as a connection string. A "host\instance"
 * server string is split to supply Hostname and Instance, and when no server string is set,
 * SqlServer is rebuilt from Hostname and Instance. User and password reach their fields only
 * through the conditional setters in DEBUG builds, because the public setters discard values.
 * ToString hands these values to SqlConnectionStringBuilder.
 */
using System.Data.SqlClient;
using System.Diagnostics;
using Siemens.ProcessHistorian.Common.Interfaces;
using PhInstaller.DataTypes;

namespace Siemens.ProcessHistorian.Common.Data
{
    public class DatabaseConnectionInfo : IDatabaseConnectionInfo
	{
		private string _SqlServer = null;
		private string _DbUser = null;
		private string _Password = null;
		private string _Observer = null;
		private string _Hostname = null;
		private string _Database = null;

		/// <summary>
		/// Copies only server, database, user, password and provider; Pooling, the timeouts,
		/// Observer, ApplicationInfo and any separately set Hostname are not carried over.
		/// </summary>
		public DatabaseConnectionInfo(IDatabaseConnectionInfo databaseConnectionInfo) :
			this(databaseConnectionInfo.SqlServer, databaseConnectionInfo.Database, databaseConnectionInfo.DbUser,
					databaseConnectionInfo.Password, databaseConnectionInfo.SqlProvider)
		{
		}

		public DatabaseConnectionInfo(string sqlServer, string database, string dbUser, string password) :
			this(sqlServer, database, dbUser, password, SqlProvider.UndefinedDb)
		{
		}

		public DatabaseConnectionInfo(string sqlServer, string database,
			string dbUser, string password, SqlProvider sqlProvider) :
				this(sqlServer, database, sqlProvider)
		{
			SetDbUser(dbUser);
			SetPassword(password);
		}

		public DatabaseConnectionInfo(string sqlServer, string database) :
			this(sqlServer, SqlProvider.UndefinedDb)
		{
			Database = database;
		}

		public DatabaseConnectionInfo(string sqlServer, string database, SqlProvider sqlProvider) :
			this(sqlServer, sqlProvider)
		{
			Database = database;
		}

		public DatabaseConnectionInfo(string sqlServer) :
			this(sqlServer, SqlProvider.UndefinedDb)
		{
		}

		public DatabaseConnectionInfo(string sqlServer, SqlProvider sqlProvider)
		{
			_SqlServer = sqlServer;
			// For "HOST\SQLEXPRESS", Instance becomes "SQLEXPRESS"; with no backslash, Instance is
			// null.
			Instance = sqlServer != null && sqlServer.Contains(@"\") ? sqlServer.Split('\\')[1] : null;
			SqlProvider = sqlProvider;
		}

		/// <summary>
		/// Leaves _SqlServer null, so SqlServer is later composed from hostname and instance, and
		/// SqlProvider keeps its default.
		/// </summary>
		public DatabaseConnectionInfo(string hostname, string instance, string database)
		{
			Hostname = hostname;
			Instance = instance;
			Database = database;
		}

		/// <summary>
		/// The calls to this method are dropped in non-DEBUG builds, so _Password and _DbUser stay
		/// null there.
		/// </summary>
		[Conditional("DEBUG")]
		private void SetPassword(string password)
		{
			_Password = password;
		}

		[Conditional("DEBUG")]
		private void SetDbUser(string dbUser)
		{
			_DbUser = dbUser;
		}

		public SqlProvider SqlProvider { get; set; }

		public bool Pooling { get; set; }

		public string SqlServer
		{
			get
			{
				// With Hostname "HOST" and Instance "INST" this gives "HOST\INST", and with no
				// instance just "HOST".
				if (!string.IsNullOrEmpty(_SqlServer))
				{ return _SqlServer; }
				else
				{ return string.Format("{0}{1}", Hostname, string.IsNullOrEmpty(Instance) ? string.Empty : string.Format("\\{0}", Instance)); }
			}
			set
			{
				_SqlServer = value;
			}
		}

		public string Database
		{
			get
			{
				// Only null falls back to "master"; an empty string is returned as is.
				return _Database ?? "master";
			}
			set
			{
				_Database = value;
			}
		}

		public string DbUser
		{
			get
			{
				return _DbUser;
			}
			// The value is discarded, so user and password can only be set through constructors.
			set
			{
				// ignore
			}
		}

		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				// ignore
			}
		}

		public string Observer
		{
			get
			{
				// Without an explicit observer, the host name is used.
				return _Observer ?? Hostname;
			}
			set
			{
				_Observer = value;
			}
		}

		public string ApplicationInfo { get; set; }

		public string Hostname
		{
			get
			{
				// No loop arises: SqlServer asks Hostname only when _SqlServer is empty, and then
				// GetSqlServerHost returns that empty value.
				if (!string.IsNullOrEmpty(_Hostname))
				{ return _Hostname; }
				else
				{ return GetSqlServerHost(); }
			}
			set
			{
				_Hostname = value;
			}
		}

		private string GetSqlServerHost()
		{
			if (_SqlServer != null && _SqlServer.Contains(@"\"))
			{
				return _SqlServer.Split('\\')[0];
			}
			else
			{ return _SqlServer; }
		}

		public string Instance { get; set; }

		public int ConnectionTimeout { get; set; }

		public int? CommandTimeout { get; set; }

		public int LoadBalanceTimeout { get; set; }

		// SERVERNAME\INSTANCE
		public string DataSource
		{
			get
			{
				if (!string.IsNullOrEmpty(Instance))
				{ return string.Format(@"{0}\{1}", Hostname, Instance); }
				else
				{ return Hostname; }
			}
		}

		public override string ToString() 
		{
			// Null user and password are passed as empty strings; the server comes from
			// DataSource, not from SqlServer.
			var sb = new SqlConnectionStringBuilder
			{
				UserID = DbUser ?? string.Empty,
				Password = Password ?? string.Empty,
				DataSource = DataSource,
				InitialCatalog = Database
			};
			return sb.ToString();
		}
    }
}
