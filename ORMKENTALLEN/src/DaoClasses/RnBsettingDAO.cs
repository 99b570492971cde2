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
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.HelperClasses;

namespace ORMKENTALLEN.DaoClasses
{
	/// <summary>DAO class for the table RnBSetting. It will perform database specific access operations for instances of the RnBsettingEntity class.</summary>
	public class RnBsettingDAO : DaoBase
	{
		/// <summary>CTor</summary>
		public RnBsettingDAO() : base (ORMKENTALLEN.HelperClasses.InheritanceInfoProviderSingleton.GetInstance(), new SD.LLBLGen.Pro.DQE.SqlServer.DynamicQueryEngine(), InheritanceHierarchyType.None, "RnBsettingEntity", new ORMKENTALLEN.FactoryClasses.RnBsettingEntityFactory())
		{
		}

		/// <summary>Determines the connection to use. If transactionToUse is null, a new connection is created, otherwise the connection of the transaction is used.</summary>
		/// <param name="transactionToUse">The transaction to use, if any.</param>
		/// <returns>the connection to use</returns>
		protected override IDbConnection DetermineConnectionToUse(ITransaction transactionToUse)
		{
			return DbUtils.DetermineConnectionToUse(transactionToUse);
		}
	}
}
