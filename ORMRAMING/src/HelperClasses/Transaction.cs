///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using System.Data;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Specific implementation of the TransactionBase class: it uses the connection DbUtils makes.</summary>
	public class Transaction : TransactionBase
	{
		/// <summary>CTor. Will create a new connection and start a transaction on it.</summary>
		public Transaction(IsolationLevel transactionIsolationLevel, string name) : base(transactionIsolationLevel, name)
		{
		}

		/// <summary>Creates a new IDbConnection instance which will be used by all elements using this ITransaction instance.</summary>
		protected override IDbConnection CreateConnection()
		{
			return DbUtils.CreateConnection();
		}

		/// <summary>Creates a new physical transaction object over the created connection.</summary>
		protected override IDbTransaction CreatePhysicalTransaction()
		{
			return DbUtils.CreateTransaction(base.ConnectionToUse, base.TransactionIsolationLevel, base.Name);
		}
	}
}
