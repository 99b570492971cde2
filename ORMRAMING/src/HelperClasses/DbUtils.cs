///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.DQE.SqlServer;

namespace ORMRAMING.HelperClasses
{
	/// <summary>General utility methods used for SqlServer interaction.</summary>
	public static class DbUtils
	{
		#region Class Member Declarations
		private static string _actualConnectionString = string.Empty;
		#endregion

		/// <summary>Creates a new closed SqlCeConnection object based on the connection string in ActualConnectionString.</summary>
		public static SqlCeConnection CreateConnection()
		{
			return new SqlCeConnection(ActualConnectionString);
		}

		/// <summary>Creates a new SqlCeTransaction on the open connection passed in.</summary>
		public static IDbTransaction CreateTransaction(IDbConnection connectionToUse, IsolationLevel isolationLevelToUse, string name)
		{
			return connectionToUse.BeginTransaction(isolationLevelToUse);
		}

		/// <summary>Determines the connection to use: the connection of the transaction passed in, or a new connection.</summary>
		public static IDbConnection DetermineConnectionToUse(ITransaction containingTransaction)
		{
			if((containingTransaction != null) && (containingTransaction.ConnectionToUse != null))
			{
				return containingTransaction.ConnectionToUse;
			}
			return CreateConnection();
		}

		/// <summary>Creates a new SqlCeDataAdapter object</summary>
		public static DbDataAdapter CreateDataAdapter()
		{
			return new SqlCeDataAdapter();
		}

		/// <summary>Sets the compatibility level of the dynamic query engine: after a compaction the file is a SQL Server CE 3.5 file again.</summary>
		public static void SetSqlServerCompatibilityLevel(SqlServerCompatibilityLevel compatibilityLevel)
		{
			DynamicQueryEngine.CompatibilityLevel = compatibilityLevel;
		}

		/// <summary>The connection string of the ramingen data file. DBManagerRamingenFile sets it when a file is linked.</summary>
		public static string ActualConnectionString
		{
			get { return _actualConnectionString; }
			set { _actualConnectionString = value; }
		}
	}
}
