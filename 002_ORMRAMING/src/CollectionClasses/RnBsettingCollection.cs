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
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.DaoClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.CollectionClasses
{
	/// <summary>Collection class for storing and retrieving <see cref="RnBsettingEntity"/> objects.</summary>
	[Serializable]
	// __LLBLGENPRO_USER_CODE_REGION_START AdditionalInterfaces
	public class RnBsettingCollection : EntityCollectionBase<RnBsettingEntity>
	// __LLBLGENPRO_USER_CODE_REGION_END
	{
		/// <summary>CTor</summary>
		public RnBsettingCollection() : base(new RnBsettingEntityFactory())
		{
		}

		/// <summary>CTor</summary>
		public RnBsettingCollection(IEntityFactory entityFactoryToUse) : base(entityFactoryToUse)
		{
		}

		#region Custom EntityCollection code
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCollectionCode
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		#region Included Code

		/// <summary>Creates a new DAO instance so code which is in the base class can still use the proper DAO object.</summary>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateRnBsettingDAO();
		}

		/// <summary>Creates a new transaction object</summary>
		protected override ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}
		#endregion
	}
}
