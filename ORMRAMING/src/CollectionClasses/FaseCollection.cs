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
	/// <summary>Collection class for storing and retrieving <see cref="FaseEntity"/> objects.</summary>
	[Serializable]
	// __LLBLGENPRO_USER_CODE_REGION_START AdditionalInterfaces
	public class FaseCollection : EntityCollectionBase<FaseEntity>, RnBCommon.ISortNrCollection
	// __LLBLGENPRO_USER_CODE_REGION_END
	{
		/// <summary>CTor</summary>
		public FaseCollection() : base(new FaseEntityFactory())
		{
		}

		/// <summary>CTor</summary>
		public FaseCollection(IEntityFactory entityFactoryToUse) : base(entityFactoryToUse)
		{
		}

		/// <summary>Retrieves in this FaseCollection object all FaseEntity objects which have data in common with the specified related Entities.</summary>
		public bool GetMultiManyToOne(IEntity settingFaseringInstance)
		{
			return GetMultiManyToOne(settingFaseringInstance, this.MaxNumberOfItemsToReturn, this.SortClauses, null, 0, 0);
		}

		/// <summary>Retrieves in this FaseCollection object all FaseEntity objects which have data in common with the specified related Entities.</summary>
		public bool GetMultiManyToOne(IEntity settingFaseringInstance, IPredicateExpression filter)
		{
			return GetMultiManyToOne(settingFaseringInstance, this.MaxNumberOfItemsToReturn, this.SortClauses, filter, 0, 0);
		}

		/// <summary>Retrieves in this FaseCollection object all FaseEntity objects which have data in common with the specified related Entities.</summary>
		public virtual bool GetMultiManyToOne(IEntity settingFaseringInstance, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IPredicateExpression filter, int pageNumber, int pageSize)
		{
			bool validParameters = false;
			validParameters |= (settingFaseringInstance != null);
			if(!validParameters)
			{
				return GetMulti(filter, maxNumberOfItemsToReturn, sortClauses, null, pageNumber, pageSize);
			}
			if(!this.SuppressClearInGetMulti)
			{
				this.Clear();
			}
			return DAOFactory.CreateFaseDAO().GetMulti(this.Transaction, this, maxNumberOfItemsToReturn, sortClauses, this.EntityFactoryToUse, filter, settingFaseringInstance, pageNumber, pageSize);
		}

		#region Custom EntityCollection code
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCollectionCode

		/// <summary>Sorteert de collectie op SortNr (oplopend).</summary>
		public bool SortOnSortNr()
		{
			base.Sort((int)FaseFieldIndex.SortNr, System.ComponentModel.ListSortDirection.Ascending);
			return true;
		}

		/// <summary>Zoekt de fase met de opgegeven id op.</summary>
		public FaseEntity GetById(Guid faseId)
		{
			foreach (FaseEntity fase in this)
			{
				if (fase.FaseId == faseId)
				{
					return fase;
				}
			}
			return null;
		}
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		#region Included Code

		/// <summary>Creates a new DAO instance so code which is in the base class can still use the proper DAO object.</summary>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateFaseDAO();
		}

		/// <summary>Creates a new transaction object</summary>
		protected override ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}
		#endregion
	}
}
