///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using SD.LLBLGen.Pro.ORMSupportClasses;
using SD.LLBLGen.Pro.DQE.SqlServer;

namespace ORMKENTALLEN.HelperClasses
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

		/// <summary>Sets the compatibility level of the dynamic query engine (DBManagerKentallenFile sets SqlServerCE35 after a compaction).</summary>
		public static void SetSqlServerCompatibilityLevel(SqlServerCompatibilityLevel compatibilityLevel)
		{
			DynamicQueryEngine.CompatibilityLevel = compatibilityLevel;
		}

		/// <summary>The connection string of the kentallen data file. DBManagerKentallenFile sets it when a file is linked.</summary>
		public static string ActualConnectionString
		{
			get { return _actualConnectionString; }
			set { _actualConnectionString = value; }
		}
	}
}
