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
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING;
using ORMRAMING.FactoryClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.DaoClasses
{
	/// <summary>DAO class for the table RnBsetting. It will perform database specific access operations for instances of the RnBsettingEntity class.</summary>
	public class RnBsettingDAO : DaoBase
	{
		/// <summary>CTor</summary>
		public RnBsettingDAO() : base (ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance(), new SD.LLBLGen.Pro.DQE.SqlServer.DynamicQueryEngine(), InheritanceHierarchyType.None, "RnBsettingEntity", new ORMRAMING.FactoryClasses.RnBsettingEntityFactory())
		{
		}

		/// <summary>Determines the connection to use. If transactionToUse is null, a new connection is created, otherwise the connection of the transaction is used.</summary>
		protected override IDbConnection DetermineConnectionToUse(ITransaction transactionToUse)
		{
			return DbUtils.DetermineConnectionToUse(transactionToUse);
		}
	}
}
