///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.HelperClasses;
using ORMKENTALLEN.RelationClasses;
using ORMKENTALLEN.CollectionClasses;

using RnBCommon;

namespace ORMKENTALLEN.EntityClasses
{
	/// <summary>Entity class which represents the entity 'KentalGroep'.<br/><br/></summary>
	[Serializable]
	public class KentalGroepEntity : CommonEntityBase, ISerializable, IKentalgroepChild, IGroupChild, ISortNr, ISaved, IVergrendelbaar
	{
		private KentalCollection	_kental;
		private bool	_alwaysFetchKental, _alreadyFetchedKental;
		private KentalGroepCollection	_kentalGroepChildren;
		private bool	_alwaysFetchKentalGroepChildren, _alreadyFetchedKentalGroepChildren;
		private KentalGroepEntity _kentalGroepParent;
		private bool	_alwaysFetchKentalGroepParent, _alreadyFetchedKentalGroepParent, _kentalGroepParentReturnsNewIfNotFound;

		#region
		private bool m_sessieOntgrendeld = false;
		private bool m_isAlGeladen = false;
		#endregion

		/// <summary> Default constructor. </summary>
		public KentalGroepEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary> Constructor which takes the field 'KentalGroep.KentalGroepId'.</summary>
		/// <param name="kentalGroepId">PK value for KentalGroep which data should be fetched into this KentalGroep object</param>
		public KentalGroepEntity(System.Guid kentalGroepId)
		{
			InitClassFetch(kentalGroepId, null, null);
		}

		/// <summary>Performs the desync setup when a FK field has been set.</summary>
		/// <param name="fieldIndex">Index of the fieldIndex enum for which the PerformDesyncSetup has to be executed.</param>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((KentalGroepFieldIndex)fieldIndex)
			{
				case KentalGroepFieldIndex.KentalGroepParentId:
					DesetupSyncKentalGroepParent(true, false);
					_alreadyFetchedKentalGroepParent = false;
					break;
				default:
					base.PerformDesyncSetupFKFieldChange(fieldIndex);
					break;
			}
		}

		/// <summary>Sets the internal parameter related to the fieldname passed to the instance relatedEntity. </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
				case "KentalGroepParent":
					SetupSyncKentalGroepParent(relatedEntity);
					break;
				case "Kental":
					_kental.Add((KentalEntity)relatedEntity);
					break;
				case "KentalGroepChildren":
					_kentalGroepChildren.Add((KentalGroepEntity)relatedEntity);
					break;
				default:
					break;
			}
		}

		/// <summary>Unsets the internal parameter related to the fieldname passed to the instance relatedEntity. Reverses the actions taken by SetRelatedEntity() </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne)
		{
			switch(fieldName)
			{
				case "KentalGroepParent":
					DesetupSyncKentalGroepParent(false, true);
					break;
				case "Kental":
					base.PerformRelatedEntityRemoval(_kental, relatedEntity, signalRelatedEntityManyToOne);
					break;
				case "KentalGroepChildren":
					base.PerformRelatedEntityRemoval(_kentalGroepChildren, relatedEntity, signalRelatedEntityManyToOne);
					break;
				default:
					break;
			}
		}

		/// <summary> Returns a list with related entities of this entity, which should be persisted after this entity. </summary>
		public override List<IEntity> GetDependingRelatedEntities()
		{
			return new List<IEntity>();
		}

		/// <summary> Returns a list with related entities of this entity, which should be persisted before this entity. </summary>
		public override List<IEntity> GetDependentRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			if(_kentalGroepParent!=null)
			{
				toReturn.Add(_kentalGroepParent);
			}
			return toReturn;
		}

		/// <summary>Gets a list of all entity collections stored as member variables in this entity. </summary>
		public override List<IEntityCollection> GetMemberEntityCollections()
		{
			List<IEntityCollection> toReturn = new List<IEntityCollection>();
			toReturn.Add(_kental);
			toReturn.Add(_kentalGroepChildren);
			return toReturn;
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kentalGroepId">PK value for KentalGroep which data should be fetched into this KentalGroep object</param>
		/// <returns>True if the fetch succeeded, false otherwise</returns>
		public bool FetchUsingPK(System.Guid kentalGroepId)
		{
			return Fetch(kentalGroepId, null, null, null);
		}

		/// <summary>Refetches this entity instance from the persistent storage.</summary>
		/// <returns>true if succeeded, false otherwise</returns>
		public override bool Refetch()
		{
			return Fetch(this.KentalGroepId, null, null, null);
		}

		/// <summary>Gets all relations of the KentalGroepEntity as a list of IEntityRelation objects.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new KentalGroepRelations().GetAllRelations();
		}

		/// <summary> Retrieves all related entities of type 'KentalEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the collection and will refetch the entities from the persistent storage</param>
		public KentalCollection GetMultiKental(bool forceFetch)
		{
			return GetMultiKental(forceFetch, _kental.EntityFactoryToUse, null);
		}

		/// <summary> Retrieves all related entities of type 'KentalEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the collection and will refetch the entities from the persistent storage</param>
		/// <param name="entityFactoryToUse">The entity factory to use for the GetMultiManyToOne() routine.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		public virtual KentalCollection GetMultiKental(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if( ( !_alreadyFetchedKental || forceFetch || _alwaysFetchKental) && !base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
			{
				if(base.ParticipatesInTransaction && !_kental.ParticipatesInTransaction)
				{
					base.Transaction.Add(_kental);
				}
				_kental.SuppressClearInGetMulti=!forceFetch;
				if(entityFactoryToUse!=null)
				{
					_kental.EntityFactoryToUse = entityFactoryToUse;
				}
				_kental.GetMultiManyToOne(this, filter);
				_kental.SuppressClearInGetMulti=false;
				_alreadyFetchedKental = true;
			}
			return _kental;
		}

		/// <summary> Retrieves all related entities of type 'KentalGroepEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the collection and will refetch the entities from the persistent storage</param>
		public KentalGroepCollection GetMultiKentalGroepChildren(bool forceFetch)
		{
			return GetMultiKentalGroepChildren(forceFetch, _kentalGroepChildren.EntityFactoryToUse, null);
		}

		/// <summary> Retrieves all related entities of type 'KentalGroepEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the collection and will refetch the entities from the persistent storage</param>
		/// <param name="entityFactoryToUse">The entity factory to use for the GetMultiManyToOne() routine.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		public virtual KentalGroepCollection GetMultiKentalGroepChildren(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if( ( !_alreadyFetchedKentalGroepChildren || forceFetch || _alwaysFetchKentalGroepChildren) && !base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
			{
				if(base.ParticipatesInTransaction && !_kentalGroepChildren.ParticipatesInTransaction)
				{
					base.Transaction.Add(_kentalGroepChildren);
				}
				_kentalGroepChildren.SuppressClearInGetMulti=!forceFetch;
				if(entityFactoryToUse!=null)
				{
					_kentalGroepChildren.EntityFactoryToUse = entityFactoryToUse;
				}
				_kentalGroepChildren.GetMultiManyToOne(this, filter);
				_kentalGroepChildren.SuppressClearInGetMulti=false;
				_alreadyFetchedKentalGroepChildren = true;
			}
			return _kentalGroepChildren;
		}

		/// <summary> Retrieves the related entity of type 'KentalGroepEntity', using a relation of type 'n:1'</summary>
		/// <param name="forceFetch">When set to true, the entity will always be re-fetched from the persistent storage, even if a previous fetch has been done alreay.</param>
		/// <returns>A fetched entity of type 'KentalGroepEntity' which is related to this entity.</returns>
		public virtual KentalGroepEntity GetSingleKentalGroepParent(bool forceFetch)
		{
			if( ( !_alreadyFetchedKentalGroepParent || forceFetch || _alwaysFetchKentalGroepParent) && !base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
			{
				bool performLazyLoading = base.CheckIfLazyLoadingShouldOccur(KentalGroepEntity.Relations.KentalGroepEntityUsingKentalGroepIdKentalGroepParentId);
				KentalGroepEntity newEntity = new KentalGroepEntity();
				if(base.ParticipatesInTransaction)
				{
					base.Transaction.Add(newEntity);
				}
				bool fetchResult = false;
				if(performLazyLoading)
				{
					fetchResult = newEntity.FetchUsingPK(this.KentalGroepParentId.GetValueOrDefault());
				}
				if(fetchResult)
				{
					if(base.ActiveContext != null)
					{
						newEntity = (KentalGroepEntity)base.ActiveContext.Get(newEntity);
					}
					this.KentalGroepParent = newEntity;
				}
				else
				{
					if(_kentalGroepParentReturnsNewIfNotFound)
					{
						if(performLazyLoading || (_kentalGroepParent == null))
						{
							this.KentalGroepParent = newEntity;
						}
					}
					else
					{
						this.KentalGroepParent = null;
					}
				}
				_alreadyFetchedKentalGroepParent = fetchResult;
				if(base.ParticipatesInTransaction && !fetchResult)
				{
					base.Transaction.Remove(newEntity);
				}
			}
			return _kentalGroepParent;
		}

		/// <summary>Inserts the current entity into the persistent storage using its current set values.</summary>
		protected override bool InsertEntity()
		{
			DaoClasses.KentalGroepDAO dao = (DaoClasses.KentalGroepDAO)this.CreateDAOInstance();
			return dao.AddNew(this.Fields, this.Transaction);
		}

		/// <summary> Updates this entity in the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			DaoClasses.KentalGroepDAO dao = (DaoClasses.KentalGroepDAO)this.CreateDAOInstance();
			return dao.UpdateExisting(this.Fields, this.Transaction);
		}

		/// <summary> Initializes the class members</summary>
		protected virtual void InitClassEmpty(IValidator validatorToUse)
		{
			OnInitializing();
			this.Fields = CreateFields();
			this.IsNew = true;
			this.Validator = validatorToUse;
			InitClassMembers();
			OnInitialized();
		}

		/// <summary> Creates the entity fields object for this entity.</summary>
		protected virtual IEntityFields CreateFields()
		{
			return EntityFieldsFactory.CreateEntityFieldsObject(EntityType.KentalGroepEntity);
		}

		/// <summary> Creates new transaction object using the isolation level specified.</summary>
		protected override ITransaction CreateTransaction(System.Data.IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}

		/// <summary>Creates a new instance of the TypeDefaultValue type</summary>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}

		/// <summary> Initializes the class with the data of the row pointed to by the PrimaryKey fields passed in.</summary>
		protected virtual void InitClassFetch(System.Guid kentalGroepId, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			this.Validator = validator;
			InitClassMembers();
			this.Fields = CreateFields();
			bool wasSuccesful = Fetch(kentalGroepId, prefetchPathToUse, null, null);
			this.IsNew = !wasSuccesful;
			OnInitialized();
		}

		/// <summary>Initializes the member variables of this entity, using defaults.</summary>
		private void InitClassMembers()
		{
			_kental = new KentalCollection(new KentalEntityFactory());
			_kental.SetContainingEntityInfo(this, "KentalGroep");
			_alwaysFetchKental = false;
			_alreadyFetchedKental = false;
			_kentalGroepChildren = new KentalGroepCollection(new KentalGroepEntityFactory());
			_kentalGroepChildren.SetContainingEntityInfo(this, "KentalGroepParent");
			_alwaysFetchKentalGroepChildren = false;
			_alreadyFetchedKentalGroepChildren = false;
			_kentalGroepParent = null;
			_kentalGroepParentReturnsNewIfNotFound = true;
			_alwaysFetchKentalGroepParent = false;
			_alreadyFetchedKentalGroepParent = false;
			base.PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		#region Class Member Methods
		/// <summary> Removes the sync logic for member _kentalGroepParent</summary>
		/// <param name="signalRelatedEntity">If set to true, it will call the related entity's UnsetRelatedEntity method</param>
		/// <param name="resetFKFields">if set to true it will also reset the FK fields pointing to the related entity</param>
		private void DesetupSyncKentalGroepParent(bool signalRelatedEntity, bool resetFKFields)
		{
			base.PerformDesetupSyncRelatedEntity( _kentalGroepParent, new PropertyChangedEventHandler( OnKentalGroepParentPropertyChanged ), "KentalGroepParent", KentalGroepEntity.Relations.KentalGroepEntityUsingKentalGroepIdKentalGroepParentId, true, signalRelatedEntity, "KentalGroepChildren", resetFKFields, new int[] { (int)KentalGroepFieldIndex.KentalGroepParentId } );
			_kentalGroepParent = null;
		}

		/// <summary> setups the sync logic for member _kentalGroepParent</summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		private void SetupSyncKentalGroepParent(IEntity relatedEntity)
		{
			if(_kentalGroepParent!=relatedEntity)
			{
				DesetupSyncKentalGroepParent(true, true);
				_kentalGroepParent = (KentalGroepEntity)relatedEntity;
				base.PerformSetupSyncRelatedEntity( _kentalGroepParent, new PropertyChangedEventHandler( OnKentalGroepParentPropertyChanged ), "KentalGroepParent", KentalGroepEntity.Relations.KentalGroepEntityUsingKentalGroepIdKentalGroepParentId, true, ref _alreadyFetchedKentalGroepParent, new string[] {  } );
			}
		}

		/// <summary>Called when a property of the object referenced by _kentalGroepParent has been changed.</summary>
		private void OnKentalGroepParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				default:
					break;
			}
		}

		/// <summary> Retrieves the entity using a persistent storage lookup.</summary>
		/// <returns>True if the entity was found in the persistent storage, false otherwise.</returns>
		private bool Fetch(System.Guid kentalGroepId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				IDao dao = this.CreateDAOInstance();
				Fields[(int)KentalGroepFieldIndex.KentalGroepId].ForcedCurrentValueWrite(kentalGroepId);
				dao.FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				OnFetchComplete();
			}
		}

		/// <summary> Creates a new DAO instance so code which is in the base class can still use the proper DAO object.</summary>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateKentalGroepDAO();
		}
		#endregion

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static KentalGroepRelations Relations
		{
			get	{ return new KentalGroepRelations(); }
		}

		/// <summary> The KentalGroepId property of the Entity KentalGroep</summary>
		public virtual System.Guid KentalGroepId
		{
			get { return (System.Guid)GetValue((int)KentalGroepFieldIndex.KentalGroepId, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.KentalGroepId, value, true); }
		}

		/// <summary> The Naam property of the Entity KentalGroep</summary>
		public virtual System.String Naam
		{
			get { return (System.String)GetValue((int)KentalGroepFieldIndex.Naam, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.Naam, value, true); }
		}

		/// <summary> The IsProject property of the Entity KentalGroep</summary>
		public virtual System.Boolean IsProject
		{
			get { return (System.Boolean)GetValue((int)KentalGroepFieldIndex.IsProject, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.IsProject, value, true); }
		}

		/// <summary> The KentalGroepParentId property of the Entity KentalGroep</summary>
		public virtual Nullable<System.Guid> KentalGroepParentId
		{
			get { return (Nullable<System.Guid>)GetValue((int)KentalGroepFieldIndex.KentalGroepParentId, false); }
			set	{ SetValue((int)KentalGroepFieldIndex.KentalGroepParentId, value, true); }
		}

		/// <summary> The SortNr property of the Entity KentalGroep</summary>
		public virtual System.Int32 SortNr
		{
			get { return (System.Int32)GetValue((int)KentalGroepFieldIndex.SortNr, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.SortNr, value, true); }
		}

		/// <summary> The Opmerking property of the Entity KentalGroep</summary>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)KentalGroepFieldIndex.Opmerking, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.Opmerking, value, true); }
		}

		/// <summary> The Saved property of the Entity KentalGroep</summary>
		public virtual System.DateTime Saved
		{
			get { return (System.DateTime)GetValue((int)KentalGroepFieldIndex.Saved, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.Saved, value, true); }
		}

		/// <summary> The JaarPrijspeil property of the Entity KentalGroep</summary>
		public virtual Nullable<System.Int32> JaarPrijspeil
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalGroepFieldIndex.JaarPrijspeil, false); }
			set	{ SetValue((int)KentalGroepFieldIndex.JaarPrijspeil, value, true); }
		}

		/// <summary> The Bron property of the Entity KentalGroep</summary>
		public virtual System.String Bron
		{
			get { return (System.String)GetValue((int)KentalGroepFieldIndex.Bron, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.Bron, value, true); }
		}

		/// <summary> The PasswordHash property of the Entity KentalGroep</summary>
		public virtual System.String PasswordHash
		{
			get { return (System.String)GetValue((int)KentalGroepFieldIndex.PasswordHash, true); }
			set	{ SetValue((int)KentalGroepFieldIndex.PasswordHash, value, true); }
		}

		/// <summary> Retrieves all related entities of type 'KentalEntity' using a relation of type '1:n'.</summary>
		public virtual KentalCollection Kental
		{
			get	{ return GetMultiKental(false); }
		}

		/// <summary> Retrieves all related entities of type 'KentalGroepEntity' using a relation of type '1:n'.</summary>
		public virtual KentalGroepCollection KentalGroepChildren
		{
			get	{ return GetMultiKentalGroepChildren(false); }
		}

		/// <summary> Gets / sets related entity of type 'KentalGroepEntity'. This property is not visible in databound grids.</summary>
		[Browsable(false)]
		public virtual KentalGroepEntity KentalGroepParent
		{
			get	{ return GetSingleKentalGroepParent(false); }
			set
			{
				if(this.IsDeserializing)
				{
					SetupSyncKentalGroepParent(value);
				}
				else
				{
					if(value==null)
					{
						if(_kentalGroepParent != null)
						{
							_kentalGroepParent.UnsetRelatedEntity(this, "KentalGroepChildren");
						}
					}
					else
					{
						if(_kentalGroepParent!=value)
						{
							((IEntity)value).SetRelatedEntity(this, "KentalGroepChildren");
						}
					}
				}
			}
		}
		#endregion

		#region Custom Entity code
		/// <summary>Geeft aan of de kentallenlijst in deze sessie ontgrendeld is.</summary>
		public bool SessieOntgrendeld
		{
			get { return m_sessieOntgrendeld; }
			set { m_sessieOntgrendeld = value; }
		}

		#region RnBCommon.IVergrendelbaar Members
		/// <summary>
		/// Geeft aan of het object in dit moment vergrendeld is
		/// </summary>
		public bool IsVergrendeld
		{
			get
			{
				KentalGroepEntity project = GetProject();

				//Als er geen wachtwoord op de lijst staat dan is hij niet vergrendeld
				if (string.IsNullOrEmpty(project.PasswordHash)) return false;

				//Als de lijst in deze sessie al ontgrendeld is dan is hij niet vergrendeld
				if (project.SessieOntgrendeld) return false;

				return true;
			}
		}
		#endregion

		#region IKentalgroepChild Members
		/// <summary>De bovenliggende groep (bij een kentallenlijst: null)</summary>
		public KentalGroepEntity KentalGroep
		{
			get { return KentalGroepParent; }
		}

		/// <summary>
		/// Haalt de kentallenlijst op die boven de subgroepen hangt
		/// </summary>
		public KentalGroepEntity GetProject()
		{
			if (IsProject)
			{
				return this;
			}
			else
			{
				return KentalGroepParent.GetProject();
			}
		}
		#endregion

		/// <summary>
		/// De UserFriendlyTypeName van het huidige objecttype
		/// </summary>
		public string UserFriendlyTypeName
		{
			get
			{
				if (IsProject)
				{
					return "Basiskentallenlijst";
				}
				else
				{
					return "Kentalgroep";
				}
			}
		}

		/// <summary>
		/// Het pad van lijst tot deze groep, afgesloten met het scheidingsteken " >" (KentalEntity.GetPath haalt dat eraf)
		/// </summary>
		public string GetPath()
		{
			if (KentalGroepParentId == null)
			{
				return Naam + " >";
			}
			return KentalGroepParent.GetPath() + " " + Naam + " >";
		}

		/// <summary>
		/// Zoekt een kental op in deze groep en de subgroepen; null als het niet gevonden is
		/// </summary>
		public KentalEntity GetKental(Guid kentalId)
		{
			foreach (KentalEntity kental in Kental)
			{
				if (kental.KentalId == kentalId) return kental;
			}
			foreach (KentalGroepEntity groepChild in KentalGroepChildren)
			{
				KentalEntity kental = groepChild.GetKental(kentalId);
				if (kental != null) return kental;
			}
			return null;
		}

		/// <summary>
		/// Verwijdert de groep met de subgroepen uit de database; de kentallen gaan mee via de cascade van FK_Kental_KentalGroep
		/// </summary>
		public void DeleteCascadingRecursive()
		{
			foreach (KentalGroepEntity groepChild in KentalGroepChildren)
			{
				groepChild.DeleteCascadingRecursive();
			}
			this.Delete();
		}

		/// <summary>
		/// Markeert de gehele tree als new
		/// </summary>
		public void MarkeerTreeAsNew()
		{
			this.IsNew = true;
			for (int i = 0; i < Fields.Count; i++)
			{
				Fields[i].IsChanged = true;
			}
			for (int i = 0; i < Kental.Count; i++)
			{
				Kental[i].MarkeerTreeAsNew();
			}
			for (int i = 0; i < KentalGroepChildren.Count; i++)
			{
				KentalGroepChildren[i].MarkeerTreeAsNew();
			}
		}

		/// <summary>
		/// Deep-clone van deze groep met subgroepen en kentallen, toegevoegd aan targetParent (indien opgegeven)
		/// </summary>
		public KentalGroepEntity GetClone(KentalGroepEntity targetParent, bool addCopySuffixToName, bool createNewId)
		{
			KentalGroepEntity clone = new KentalGroepEntity();
			clone.Fields = (IEntityFields)Fields.CloneAsDirty();
			clone.IsNew = true;
			if (createNewId)
			{
				clone.KentalGroepId = Guid.NewGuid();
			}
			if (addCopySuffixToName)
			{
				clone.Naam += " (kopie)";
			}

			foreach (KentalGroepEntity groepChild in KentalGroepChildren)
			{
				groepChild.GetClone(clone, false, createNewId);
			}
			foreach (KentalEntity kental in Kental)
			{
				KentalEntity kentalClone = kental.GetClone(false, createNewId);
				kentalClone.KentalGroepId = clone.KentalGroepId;
				clone.Kental.Add(kentalClone);
			}

			if (targetParent != null)
			{
				clone.KentalGroepParentId = targetParent.KentalGroepId;
				targetParent.KentalGroepChildren.Add(clone);
			}
			return clone;
		}

		/// <summary>Geeft de naam terug.</summary>
		public override string ToString()
		{
			return Naam;
		}

		//Hulpvar
		public bool IsAlGeladen
		{
			get { return m_isAlGeladen; }
			set { m_isAlGeladen = value; }
		}
		#endregion
	}
}
