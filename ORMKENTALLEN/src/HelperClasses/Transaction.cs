///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System.Data;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMKENTALLEN.HelperClasses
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
