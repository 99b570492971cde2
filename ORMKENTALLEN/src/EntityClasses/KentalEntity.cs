///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.ComponentModel;
using System.Collections;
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
	/// <summary>Entity class which represents the entity 'Kental'.<br/><br/></summary>
	[Serializable]
	public class KentalEntity : CommonEntityBase, ISerializable , IKentalgroepChild, IGroupChild, ISortNr, ISaved
	{
		private KentalGroepEntity _kentalGroep;
		private bool	_alwaysFetchKentalGroep, _alreadyFetchedKentalGroep, _kentalGroepReturnsNewIfNotFound;
		private static Dictionary<string, string> _customProperties;
		private static Dictionary<string, Dictionary<string, string>> _fieldsCustomProperties;

		/// <summary>All names of fields mapped onto a relation. Usable for in-memory filtering</summary>
		public static partial class MemberNames
		{
			/// <summary>Member name KentalGroep</summary>
			public static readonly string KentalGroep = "KentalGroep";
		}

		#region Static CTor for customproperty hashtables
		/// <summary> Static CTor for setting up custom property hashtables. </summary>
		static KentalEntity()
		{
			SetupCustomPropertyHashtables();
		}
		#endregion
		
		
		/// <summary> Default constructor. </summary>
		public KentalEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary> Constructor which takes the field 'Kental.KentalId'.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		public KentalEntity(System.Guid kentalId)
		{
			InitClassFetch(kentalId, null, null);
		}

		/// <summary> Constructor which takes the field 'Kental.KentalId'.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use during fetch</param>
		public KentalEntity(System.Guid kentalId, IPrefetchPath prefetchPathToUse)
		{
			InitClassFetch(kentalId, null, prefetchPathToUse);
		}

		/// <summary> Constructor which takes the field 'Kental.KentalId'.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <param name="validator">The custom validator object for this KentalEntity</param>
		public KentalEntity(System.Guid kentalId, IValidator validator)
		{
			InitClassFetch(kentalId, validator, null);
		}
		
		/// <summary> Private constructor, for (XML) serialization ctoring. </summary>
		protected KentalEntity(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The group is restored first and the AfterSave handler is re-attached, because event
			// handlers are not serialized.
			_kentalGroep = (KentalGroepEntity)info.GetValue("_kentalGroep", typeof(KentalGroepEntity));

			if(_kentalGroep!=null)
			{
				_kentalGroep.AfterSave+=new EventHandler(OnEntityAfterSave);
			}

			_kentalGroepReturnsNewIfNotFound = info.GetBoolean("_kentalGroepReturnsNewIfNotFound");
			_alwaysFetchKentalGroep = info.GetBoolean("_alwaysFetchKentalGroep");
			_alreadyFetchedKentalGroep = info.GetBoolean("_alreadyFetchedKentalGroep");

			// The serialized fields are mapped back to this project's field and persistence info.
			base.FixupDeserialization(FieldInfoProviderSingleton.GetInstance(), PersistenceInfoProviderSingleton.GetInstance());
		}

		/// <summary>Performs the desync setup when a FK field has been set. Is a wrapper/unification of the individual Perform*DesyncSetup routines, allowing custom code tobe executed for each of those calls.
		/// Currently, all calls here result in Perform{RelationName}DesyncSetup</summary>
		/// <param name="fieldIndex">Index of the fieldIndex enum for which the PerformDesyncSetup has to be executed.</param>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((KentalFieldIndex)fieldIndex)
			{
				case KentalFieldIndex.KentalGroepId:
					// A changed foreign key makes the loaded group stale. The group is told about
					// the change, but the foreign key field itself is not reset, because it holds
					// the new value.
					DesetupSyncKentalGroep(true, false);
					// Clearing the flag makes the next read of KentalGroep fetch the group that
					// matches the new id.
					_alreadyFetchedKentalGroep = false;
					break;
				default:
					base.PerformDesyncSetupFKFieldChange(fieldIndex);		
					break;
			}
		}

		/// <summary> Gets the inheritance info provider instance of the project this entity instance is located in. </summary>
		/// <returns>Inheritance info provider instance of the project this entity instance is located in</returns>
		protected override IInheritanceInfoProvider GetInheritanceInfoProvider()
		{
			return InheritanceInfoProviderSingleton.GetInstance();
		}

		/// <summary>Performs a clean up of all the fetched related entities. Is used by theDA layer, so NO deserialization handling is needed in this method.</summary>
		protected override void PostReadXmlFixups()
		{
			// After XML reading, a group that is present counts as fetched, which stops a lazy
			// load from overwriting it.
			_alreadyFetchedKentalGroep = (_kentalGroep != null);
		}

		/// <summary>Gets the relation objects which represent the relation the fieldName specified is mapped on. </summary>
		/// <param name="fieldName">Name of the field mapped onto the relation of which the relation objects have to be obtained.</param>
		/// <returns>RelationCollection with relation object(s) which represent the relation the field is maped on</returns>
		public override RelationCollection GetRelationsForFieldOfType(string fieldName)
		{
			return GetRelationsForField(fieldName);
		}

		/// <summary>Gets the relation objects which represent the relation the fieldName specified is mapped on. </summary>
		/// <param name="fieldName">Name of the field mapped onto the relation of which the relation objects have to be obtained.</param>
		/// <returns>RelationCollection with relation object(s) which represent the relation the field is maped on</returns>
		public static RelationCollection GetRelationsForField(string fieldName)
		{
			RelationCollection toReturn = new RelationCollection();
			switch(fieldName)
			{
				case "KentalGroep":
					toReturn.Add(KentalEntity.Relations.KentalGroepEntityUsingKentalGroepId);
					break;
				default:
					break;
			}
			return toReturn;
		}

		/// <summary> ISerializable member. Does custom serialization so event handlers do not get serialized.</summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// An entity marked for deletion is serialized without its group.
			info.AddValue("_kentalGroep", (!this.MarkedForDeletion?_kentalGroep:null));
			info.AddValue("_kentalGroepReturnsNewIfNotFound", _kentalGroepReturnsNewIfNotFound);
			info.AddValue("_alwaysFetchKentalGroep", _alwaysFetchKentalGroep);
			info.AddValue("_alreadyFetchedKentalGroep", _alreadyFetchedKentalGroep);

			base.GetObjectData(info, context);
		}

		/// <summary>Sets the related entity property to the entity specified. If the property is a collection, it will add the entity specified to that collection.</summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="entity">Entity to set as an related entity</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntityProperty(string propertyName, IEntity entity)
		{
			switch(propertyName)
			{
				case "KentalGroep":
					_alreadyFetchedKentalGroep = true;
					this.KentalGroep = (KentalGroepEntity)entity;
					break;
				default:
					break;
			}
		}

		/// <summary>Sets the internal parameter related to the fieldname passed to the instance relatedEntity. </summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		/// <param name="fieldName">Name of field mapped onto the relation which resolves in the instance relatedEntity</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
				case "KentalGroep":
					SetupSyncKentalGroep(relatedEntity);
					break;
				default:
					break;
			}
		}

		/// <summary>Unsets the internal parameter related to the fieldname passed to the instance relatedEntity. Reverses the actions taken by SetRelatedEntity() </summary>
		/// <param name="relatedEntity">Instance to unset as the related entity of type entityType</param>
		/// <param name="fieldName">Name of field mapped onto the relation which resolves in the instance relatedEntity</param>
		/// <param name="signalRelatedEntityManyToOne">if set to true it will notify the manytoone side, if applicable.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne)
		{
			switch(fieldName)
			{
				case "KentalGroep":
					DesetupSyncKentalGroep(false, true);
					break;
				default:
					break;
			}
		}

		/// <summary> Returns a list with related entities of this entity, which should be persisted after this entity. </summary>
		/// <returns>A list with referenced entities which have to be persisted after this entity.</returns>
		public override List<IEntity> GetDependingRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			return toReturn;
		}
		
		/// <summary> Returns a list with related entities this entity depends on. </summary>
		/// <returns>A list with referenced entities which have to be persisted before this entity.</returns>
		public override List<IEntity> GetDependentRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			// The group (m:1) is persisted before this entity, so its key is there for the foreign key.
			if(_kentalGroep!=null)
			{
				toReturn.Add(_kentalGroep);
			}
			
			return toReturn;
		}

		/// <summary>Gets a list of all entity collections stored as member variables in this entity. </summary>
		/// <returns>A list with entity collections which are member variables of this entity</returns>
		public override System.Collections.Generic.List<SD.LLBLGen.Pro.ORMSupportClasses.IEntityCollection> GetMemberEntityCollections()
		{
			List<IEntityCollection> toReturn = new System.Collections.Generic.List<IEntityCollection>();
			return toReturn;
		}


		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <returns>True if the fetch succeeded, false otherwise</returns>
		public bool FetchUsingPK(System.Guid kentalId)
		{
			return FetchUsingPK(kentalId, null, null, null);
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use during fetch</param>
		/// <returns>True if the fetch succeeded, false otherwise</returns>
		public bool FetchUsingPK(System.Guid kentalId, IPrefetchPath prefetchPathToUse)
		{
			return FetchUsingPK(kentalId, prefetchPathToUse, null, null);
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use during fetch</param>
		/// <param name="contextToUse">Context to use for fetch</param>
		/// <returns>True if the fetch succeeded, false otherwise</returns>
		public bool FetchUsingPK(System.Guid kentalId, IPrefetchPath prefetchPathToUse, Context contextToUse)
		{
			return Fetch(kentalId, prefetchPathToUse, contextToUse, null);
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use during fetch</param>
		/// <param name="contextToUse">Context to use for fetch</param>
		/// <param name="excludedIncludedFields">The optional list of fields to exclude and/or include</param>
		/// <returns>True if the fetch succeeded, false otherwise</returns>
        public bool FetchUsingPK(System.Guid kentalId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			return Fetch(kentalId, prefetchPathToUse, contextToUse, excludedIncludedFields);
		}

		/// <summary>Refetches this entity instance using the context available in the instance. If the instance doesn't have a context available, the method will use an empty context.</summary>
		/// <returns>true if succeeded, false otherwise</returns>
		public override bool Refetch()
		{
			return Fetch(this.KentalId, null, null, null);
		}
		
	
		/// <summary>Tests the original field value for the field specified for null. It uses the original field value buffer to test the value in.</summary>
		/// <param name="fieldIndex">Index of the field to test if its current value is null</param>
		/// <returns>True if the field's original value is null, false otherwise</returns>
		public bool TestOriginalFieldValueForNull(KentalFieldIndex fieldIndex)
		{
			return this.Fields[(int)fieldIndex].IsNull;
		}

		/// <summary>Tests the current field value for the field specified for null. It uses the current field value buffer to test the value in.</summary>
		/// <param name="fieldIndex">Index of the field to test if its current value is null</param>
		/// <returns>True if the field's current value is null, false otherwise</returns>
		public bool TestCurrentFieldValueForNull(KentalFieldIndex fieldIndex)
		{
			return base.CheckIfCurrentFieldValueIsNull((int)fieldIndex);
		}


		/// <summary>Gets all relations of the KentalEntity as a list of IEntityRelation objects.</summary>
		/// <returns>A list of all relations this entity has, or an empty list in case this entity doesn't have a relation, relating to other entities.</returns>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new KentalRelations().GetAllRelations();
		}

		/// <summary> Retrieves the related entity of type 'KentalGroepEntity' and returns it</summary>
		/// <returns>A fetched entity of type 'KentalGroepEntity' which is related to this entity.</returns>
		public KentalGroepEntity GetSingleKentalGroep()
		{
			return GetSingleKentalGroep(false);
		}
		
		
		/// <summary> Retrieves the related entity of type 'KentalGroepEntity' and returns it</summary>
		/// <param name="forceFetch">When set to true, the entity will always be re-fetched from the persistent storage, even if a previous fetch has been done alreay.</param>
		/// <returns>A fetched entity of type 'KentalGroepEntity' which is related to this entity.</returns>
		public virtual KentalGroepEntity GetSingleKentalGroep(bool forceFetch)
		{
			// Fetching is skipped while serializing, while deserializing and in design mode, so
			// those paths never hit the database.
			if( ( !_alreadyFetchedKentalGroep || forceFetch || _alwaysFetchKentalGroep) && !base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
			{
				bool performLazyLoading = base.CheckIfLazyLoadingShouldOccur(KentalEntity.Relations.KentalGroepEntityUsingKentalGroepId);
				KentalGroepEntity newEntity = new KentalGroepEntity();
				// The new group joins the active transaction for the fetch. It is removed again
				// below if the fetch fails, so the transaction does not keep an empty entity.
				if(base.ParticipatesInTransaction)
				{
					base.Transaction.Add(newEntity);
				}
				bool fetchResult = false;
				if(performLazyLoading)
				{
					fetchResult = newEntity.FetchUsingPK(this.KentalGroepId);
				}
				if(fetchResult)
				{
					if(base.ActiveContext != null)
					{
						// When a context is active, the context's existing instance of this group
						// replaces the freshly fetched copy, so one object represents the row.
						newEntity = (KentalGroepEntity)base.ActiveContext.Get(newEntity);
					}
					this.KentalGroep = newEntity;
				}
				else
				{
					if(_kentalGroepReturnsNewIfNotFound)
					{
						// When lazy loading is off, an already assigned group is kept. Only a
						// missing group is replaced by a new instance.
						if(performLazyLoading || (_kentalGroep == null))
						{
							this.KentalGroep = newEntity;
						}
					}
					else
					{
						this.KentalGroep = null;
					}
				}
				// A failed fetch leaves the flag false, so the next access tries again.
				_alreadyFetchedKentalGroep = fetchResult;
				if(base.ParticipatesInTransaction && !fetchResult)
				{
					base.Transaction.Remove(newEntity);
				}
			}
			return _kentalGroep;
		}

		/// <summary>Inserts the current entity into the persistent storage using its current set values.</summary>
		/// <returns>True if succeeded, false otherwise</returns>
		protected override bool InsertEntity()
		{
			DaoClasses.KentalDAO dao = (DaoClasses.KentalDAO)this.CreateDAOInstance();
			return dao.AddNew(this.Fields, this.Transaction);
		}

		/// <summary> Adds the internals to the active context. </summary>
		protected override void AddInternalsToContext()
		{
			if(_kentalGroep!=null)
			{
				_kentalGroep.ActiveContext = base.ActiveContext;
			}
		}
		
		/// <summary> Updates this entity in the persistent storage.</summary>
		/// <returns>True if succeeded, false otherwise</returns>
		protected override bool UpdateEntity()
		{
			DaoClasses.KentalDAO dao = (DaoClasses.KentalDAO)this.CreateDAOInstance();
			return dao.UpdateExisting(this.Fields, this.Transaction);
		}


		/// <summary> Updates this entity in the persistent storage. Before the entity will be (re)saved, the specified filter
		/// is applied to the fields so the values in the filter are applied to the entity's field. Then the entity is saved.
		/// If fields from the filter are dbDiscriminatorField, dbIsNewField or dbEntityStateField, these are ignored.</summary>
		/// <returns>True if a save action was succesful, false otherwise.</returns>
		protected override bool UpdateEntity(IPredicate updateRestriction)
		{
			DaoClasses.KentalDAO dao = (DaoClasses.KentalDAO)this.CreateDAOInstance();
			return dao.UpdateExisting(this.Fields, this.Transaction, updateRestriction);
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
		/// <returns>A ready to use IEntityFields object.</returns>
		protected virtual IEntityFields  CreateFields()
		{
			return EntityFieldsFactory.CreateEntityFieldsObject(EntityType.KentalEntity);
		}
		
		/// <summary> Creates new transaction object using the isolation level specified.</summary>
		/// <param name="levelOfIsolation">The level of isolation.</param>
		/// <param name="name">The name.</param>
		/// <returns>ready to use transaction object</returns>
		protected override ITransaction CreateTransaction(System.Data.IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);			
		}

		/// <summary>Creates a new instance of the TypeDefaultValue type</summary>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}

		/// <summary>Gets all related data objects, stored in a dictionary which has as key the fieldname of the field in this object
		/// which represents the foreign key to the object stored in the value of the key-value pair.
		/// </summary>
		/// <returns>Dictionary with per FK field name the related entity object</returns>
		public override System.Collections.Generic.Dictionary<string, object> GetRelatedData()
		{
			var toReturn = new System.Collections.Generic.Dictionary<string, object>();
			toReturn.Add("KentalGroep", _kentalGroep);
			return toReturn;
		}

		/// <summary> Initializes the class with the data of the row pointed to by the PrimaryKey fields passed in.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object</param>
		/// <param name="validator">The validator object for this KentalEntity</param>
		/// <param name="prefetchPathToUse">Prefetch path to use during fetch</param>
		protected virtual void InitClassFetch(System.Guid kentalId, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			this.Validator = validator;
			InitClassMembers();
			// The fields must exist before Fetch writes the primary key into them.
			this.Fields = CreateFields();
			// A failed fetch leaves the entity as new, so a later save inserts it instead of
			// updating it.
			bool wasSuccesful = Fetch(kentalId, prefetchPathToUse, null, null);
			this.IsNew = !wasSuccesful;
			OnInitialized();
		}

		/// <summary>Initializes the member variables of this entity, using defaults.</summary>
		private void InitClassMembers()
		{
			// By default a missing group yields a new instance rather than null, and nothing is
			// loaded until the group is first read.
			_kentalGroep = null;
			_kentalGroepReturnsNewIfNotFound = true;
			_alwaysFetchKentalGroep = false;
			_alreadyFetchedKentalGroep = false;
			base.PerformDependencyInjection();

			OnInitClassMembersComplete();
		}

		#region Custom Property Hashtable Setup
		/// <summary> Initializes the hashtables for the entity type and entity field custom properties. </summary>
		private static void SetupCustomPropertyHashtables() 
		{
			_customProperties = new Dictionary<string, string>();
			_fieldsCustomProperties = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> fieldHashtable;
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KentalId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KentalGroepId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("StartjaarTypeMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("StartjaarMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("EindJaarTypeMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("EindjaarMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FreqTypeMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FreqValueMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragTypeMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragEuroMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragEenheidMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragAantalMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("StartjaarTypeMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("StartjaarMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("EindJaarTypeMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("EindjaarMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FreqTypeMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FreqValueMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragTypeMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragEuroMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragEenheidMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragAantalMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Naam", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Opmerking", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("SortNr", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasFrequentieMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasFrequentieMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasKostenPerKeerMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasKostenPerKeerMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasStartjaarMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasStartjaarMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasEindjaarMin", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("HasEindjaarMax", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Saved", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Omstandigheden", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Bron", fieldHashtable);
		}
		#endregion
		
		#region Class Member Methods
		/// <summary> Removes the sync logic for member _kentalGroep</summary>
		/// <param name="signalRelatedEntity">If set to true, it will call the related entity's UnsetRelatedEntity method</param>
		/// <param name="resetFKFields">if set to true it will also reset the FK fields pointing to the related entity</param>
		private void DesetupSyncKentalGroep(bool signalRelatedEntity, bool resetFKFields)
		{
			base.PerformDesetupSyncRelatedEntity( _kentalGroep, new PropertyChangedEventHandler( OnKentalGroepPropertyChanged ), "KentalGroep", KentalEntity.Relations.KentalGroepEntityUsingKentalGroepId, true, signalRelatedEntity, "Kental", resetFKFields, new int[] { (int)KentalFieldIndex.KentalGroepId } );
			// After the relation is detached, the cached reference is cleared, so the getter
			// fetches again.
			_kentalGroep = null;
		}
	
		/// <summary> setups the sync logic for member _kentalGroep</summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		private void SetupSyncKentalGroep(IEntity relatedEntity)
		{
			// Reassigning the same group is a no-op, which avoids detaching and re-attaching the
			// relation.
			if(_kentalGroep==relatedEntity)
			{
				return;
			}
			// The previous group is detached and the foreign key fields are reset before the new
			// one is attached.
			DesetupSyncKentalGroep(true, true);
			_kentalGroep = (KentalGroepEntity)relatedEntity;
			base.PerformSetupSyncRelatedEntity( _kentalGroep, new PropertyChangedEventHandler( OnKentalGroepPropertyChanged ), "KentalGroep", KentalEntity.Relations.KentalGroepEntityUsingKentalGroepId, true, ref _alreadyFetchedKentalGroep, new string[] {  } );
		}

		/// <summary>Called when a property of the object referenced by _kentalGroep has been changed.</summary>
		/// <param name="sender">The sender of the event</param>
		/// <param name="e">The event arguments</param>
		private void OnKentalGroepPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				default:
					break;
			}
		}

		/// <summary> Retrieves the entity using a persistent storage lookup.</summary>
		/// <param name="kentalId">PK value for Kental which data should be fetched into this Kental object.</param>
		/// <param name="prefetchPathToUse">The prefetch path to use, if any. Pass null if not applicable</param>
		/// <param name="contextToUse">The context object to use, if any.</param>
		/// <param name="excludedIncludedFields">The optional list of fields to exclude and/or include</param>
		/// <returns>True if the entity was found in the persistent storage, false otherwise.</returns>
		private bool Fetch(System.Guid kentalId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				IDao dao = this.CreateDAOInstance();
				Fields[(int)KentalFieldIndex.KentalId].ForcedCurrentValueWrite(kentalId);

				dao.FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				// Success means the data layer left the fields in the Fetched state. A missing row
				// returns false here rather than throwing.
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				// OnFetchComplete runs even when the fetch throws.
				OnFetchComplete();
			}
		}

		/// <summary> Creates a new DAO instance so code which is in the base class can still use the proper DAO object.</summary>
		/// <returns>Returns a new instance of a DAO object.</returns>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateKentalDAO();
		}

		/// <summary> Creates a new instance of the factory related to this entity</summary>
		protected override IEntityFactory CreateEntityFactory()
		{
			return new KentalEntityFactory();
		}
		#endregion

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static KentalRelations Relations
		{
			// Each access builds a new relations object.
			get	{ return new KentalRelations(); }
		}
		
		/// <summary> The custom properties for this entity type.</summary>
		public static Dictionary<string, string> CustomProperties
		{
			get { return _customProperties;}
		}

		/// <summary> Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'KentalGroep'
		/// for this entity.</summary>
		/// <returns>Ready to use IPrefetchPathElement implementation.</returns>
		public static IPrefetchPathElement PrefetchPathKentalGroep
		{
			get
			{
				// This prefetch element describes a many-to-one relation from this entity to its
				// group.
				return new PrefetchPathElement(new KentalGroepCollection(), (IEntityRelation)GetRelationsForField("KentalGroep")[0], 0, 1, 0, null, null, null, "KentalGroep", RelationType.ManyToOne);
			}
		}

		/// <summary>Returns the full name for this entity, which is important for the DAO to find back persistence info for this entity.</summary>
		[Browsable(false), System.Xml.Serialization.XmlIgnore]
		public override string LLBLGenProEntityName
		{
			get { return "KentalEntity";}
		}

		/// <summary> The custom properties for the type of this entity instance.</summary>
		[Browsable(false), System.Xml.Serialization.XmlIgnore]
		public override Dictionary<string, string> CustomPropertiesOfType
		{
			get { return CustomProperties;}
		}

		/// <summary> The custom properties for the fields of this entity type. The returned Hashtable contains per fieldname a hashtable of name-value pairs. </summary>
		public static Dictionary<string, Dictionary<string, string>> FieldsCustomProperties
		{
			get { return _fieldsCustomProperties;}
		}

		/// <summary> The custom properties for the fields of the type of this entity instance. The returned Hashtable contains per fieldname a hashtable of name-value pairs. </summary>
		[Browsable(false), System.Xml.Serialization.XmlIgnore]
		public override Dictionary<string, Dictionary<string, string>> FieldsCustomPropertiesOfType
		{
			get { return FieldsCustomProperties;}
		}

		/// <summary> The KentalId property of the Entity Kental</summary>
		public virtual System.Guid KentalId
		{
			get { return (System.Guid)GetValue((int)KentalFieldIndex.KentalId, true); }
			set	{ SetValue((int)KentalFieldIndex.KentalId, value, true); }
		}

		/// <summary> The KentalGroepId property of the Entity Kental</summary>
		public virtual System.Guid KentalGroepId
		{
			get { return (System.Guid)GetValue((int)KentalFieldIndex.KentalGroepId, true); }
			set	{ SetValue((int)KentalFieldIndex.KentalGroepId, value, true); }
		}

		/// <summary> The StartjaarTypeMin property of the Entity Kental</summary>
		public virtual System.Int32 StartjaarTypeMin
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.StartjaarTypeMin, true); }
			set	{ SetValue((int)KentalFieldIndex.StartjaarTypeMin, value, true); }
		}

		/// <summary> The StartjaarMin property of the Entity Kental</summary>
		public virtual Nullable<System.Int32> StartjaarMin
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalFieldIndex.StartjaarMin, false); }
			set	{ SetValue((int)KentalFieldIndex.StartjaarMin, value, true); }
		}

		/// <summary> The EindJaarTypeMin property of the Entity Kental</summary>
		public virtual System.Int32 EindJaarTypeMin
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.EindJaarTypeMin, true); }
			set	{ SetValue((int)KentalFieldIndex.EindJaarTypeMin, value, true); }
		}

		/// <summary> The EindjaarMin property of the Entity Kental</summary>
		public virtual Nullable<System.Int32> EindjaarMin
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalFieldIndex.EindjaarMin, false); }
			set	{ SetValue((int)KentalFieldIndex.EindjaarMin, value, true); }
		}

		/// <summary> The FreqTypeMin property of the Entity Kental</summary>
		public virtual System.Int32 FreqTypeMin
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.FreqTypeMin, true); }
			set	{ SetValue((int)KentalFieldIndex.FreqTypeMin, value, true); }
		}

		/// <summary> The FreqValueMin property of the Entity Kental</summary>
		public virtual Nullable<System.Int32> FreqValueMin
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalFieldIndex.FreqValueMin, false); }
			set	{ SetValue((int)KentalFieldIndex.FreqValueMin, value, true); }
		}

		/// <summary> The BedragTypeMin property of the Entity Kental</summary>
		public virtual System.Int32 BedragTypeMin
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.BedragTypeMin, true); }
			set	{ SetValue((int)KentalFieldIndex.BedragTypeMin, value, true); }
		}

		/// <summary> The BedragEuroMin property of the Entity Kental</summary>
		public virtual Nullable<System.Decimal> BedragEuroMin
		{
			get { return (Nullable<System.Decimal>)GetValue((int)KentalFieldIndex.BedragEuroMin, false); }
			set	{ SetValue((int)KentalFieldIndex.BedragEuroMin, value, true); }
		}

		/// <summary> The BedragEenheidMin property of the Entity Kental</summary>
		public virtual System.String BedragEenheidMin
		{
			get { return (System.String)GetValue((int)KentalFieldIndex.BedragEenheidMin, true); }
			set	{ SetValue((int)KentalFieldIndex.BedragEenheidMin, value, true); }
		}

		/// <summary> The BedragAantalMin property of the Entity Kental</summary>
		public virtual Nullable<System.Single> BedragAantalMin
		{
			get { return (Nullable<System.Single>)GetValue((int)KentalFieldIndex.BedragAantalMin, false); }
			set	{ SetValue((int)KentalFieldIndex.BedragAantalMin, value, true); }
		}

		/// <summary> The StartjaarTypeMax property of the Entity Kental</summary>
		public virtual System.Int32 StartjaarTypeMax
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.StartjaarTypeMax, true); }
			set	{ SetValue((int)KentalFieldIndex.StartjaarTypeMax, value, true); }
		}

		/// <summary> The StartjaarMax property of the Entity Kental</summary>
		public virtual Nullable<System.Int32> StartjaarMax
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalFieldIndex.StartjaarMax, false); }
			set	{ SetValue((int)KentalFieldIndex.StartjaarMax, value, true); }
		}

		/// <summary> The EindJaarTypeMax property of the Entity Kental</summary>
		public virtual System.Int32 EindJaarTypeMax
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.EindJaarTypeMax, true); }
			set	{ SetValue((int)KentalFieldIndex.EindJaarTypeMax, value, true); }
		}

		/// <summary> The EindjaarMax property of the Entity Kental</summary>
		public virtual Nullable<System.Int32> EindjaarMax
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalFieldIndex.EindjaarMax, false); }
			set	{ SetValue((int)KentalFieldIndex.EindjaarMax, value, true); }
		}

		/// <summary> The FreqTypeMax property of the Entity Kental</summary>
		public virtual System.Int32 FreqTypeMax
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.FreqTypeMax, true); }
			set	{ SetValue((int)KentalFieldIndex.FreqTypeMax, value, true); }
		}

		/// <summary> The FreqValueMax property of the Entity Kental</summary>
		public virtual Nullable<System.Int32> FreqValueMax
		{
			get { return (Nullable<System.Int32>)GetValue((int)KentalFieldIndex.FreqValueMax, false); }
			set	{ SetValue((int)KentalFieldIndex.FreqValueMax, value, true); }
		}

		/// <summary> The BedragTypeMax property of the Entity Kental</summary>
		public virtual System.Int32 BedragTypeMax
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.BedragTypeMax, true); }
			set	{ SetValue((int)KentalFieldIndex.BedragTypeMax, value, true); }
		}

		/// <summary> The BedragEuroMax property of the Entity Kental</summary>
		public virtual Nullable<System.Decimal> BedragEuroMax
		{
			get { return (Nullable<System.Decimal>)GetValue((int)KentalFieldIndex.BedragEuroMax, false); }
			set	{ SetValue((int)KentalFieldIndex.BedragEuroMax, value, true); }
		}

		/// <summary> The BedragEenheidMax property of the Entity Kental</summary>
		public virtual System.String BedragEenheidMax
		{
			get { return (System.String)GetValue((int)KentalFieldIndex.BedragEenheidMax, true); }
			set	{ SetValue((int)KentalFieldIndex.BedragEenheidMax, value, true); }
		}

		/// <summary> The BedragAantalMax property of the Entity Kental</summary>
		public virtual Nullable<System.Single> BedragAantalMax
		{
			get { return (Nullable<System.Single>)GetValue((int)KentalFieldIndex.BedragAantalMax, false); }
			set	{ SetValue((int)KentalFieldIndex.BedragAantalMax, value, true); }
		}

		/// <summary> The Naam property of the Entity Kental</summary>
		public virtual System.String Naam
		{
			get { return (System.String)GetValue((int)KentalFieldIndex.Naam, true); }
			set	{ SetValue((int)KentalFieldIndex.Naam, value, true); }
		}

		/// <summary> The Opmerking property of the Entity Kental</summary>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)KentalFieldIndex.Opmerking, true); }
			set	{ SetValue((int)KentalFieldIndex.Opmerking, value, true); }
		}

		/// <summary> The SortNr property of the Entity Kental</summary>
		public virtual System.Int32 SortNr
		{
			get { return (System.Int32)GetValue((int)KentalFieldIndex.SortNr, true); }
			set	{ SetValue((int)KentalFieldIndex.SortNr, value, true); }
		}

		/// <summary> The HasFrequentieMin property of the Entity Kental</summary>
		public virtual System.Boolean HasFrequentieMin
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasFrequentieMin, true); }
			set	{ SetValue((int)KentalFieldIndex.HasFrequentieMin, value, true); }
		}

		/// <summary> The HasFrequentieMax property of the Entity Kental</summary>
		public virtual System.Boolean HasFrequentieMax
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasFrequentieMax, true); }
			set	{ SetValue((int)KentalFieldIndex.HasFrequentieMax, value, true); }
		}

		/// <summary> The HasKostenPerKeerMin property of the Entity Kental</summary>
		public virtual System.Boolean HasKostenPerKeerMin
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasKostenPerKeerMin, true); }
			set	{ SetValue((int)KentalFieldIndex.HasKostenPerKeerMin, value, true); }
		}

		/// <summary> The HasKostenPerKeerMax property of the Entity Kental</summary>
		public virtual System.Boolean HasKostenPerKeerMax
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasKostenPerKeerMax, true); }
			set	{ SetValue((int)KentalFieldIndex.HasKostenPerKeerMax, value, true); }
		}

		/// <summary> The HasStartjaarMin property of the Entity Kental</summary>
		public virtual System.Boolean HasStartjaarMin
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasStartjaarMin, true); }
			set	{ SetValue((int)KentalFieldIndex.HasStartjaarMin, value, true); }
		}

		/// <summary> The HasStartjaarMax property of the Entity Kental</summary>
		public virtual System.Boolean HasStartjaarMax
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasStartjaarMax, true); }
			set	{ SetValue((int)KentalFieldIndex.HasStartjaarMax, value, true); }
		}

		/// <summary> The HasEindjaarMin property of the Entity Kental</summary>
		public virtual System.Boolean HasEindjaarMin
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasEindjaarMin, true); }
			set	{ SetValue((int)KentalFieldIndex.HasEindjaarMin, value, true); }
		}

		/// <summary> The HasEindjaarMax property of the Entity Kental</summary>
		public virtual System.Boolean HasEindjaarMax
		{
			get { return (System.Boolean)GetValue((int)KentalFieldIndex.HasEindjaarMax, true); }
			set	{ SetValue((int)KentalFieldIndex.HasEindjaarMax, value, true); }
		}

		/// <summary> The Saved property of the Entity Kental</summary>
		public virtual System.DateTime Saved
		{
			get { return (System.DateTime)GetValue((int)KentalFieldIndex.Saved, true); }
			set	{ SetValue((int)KentalFieldIndex.Saved, value, true); }
		}

		/// <summary> The Omstandigheden property of the Entity Kental</summary>
		public virtual System.String Omstandigheden
		{
			get { return (System.String)GetValue((int)KentalFieldIndex.Omstandigheden, true); }
			set	{ SetValue((int)KentalFieldIndex.Omstandigheden, value, true); }
		}

		/// <summary> The Bron property of the Entity Kental</summary>
		public virtual System.String Bron
		{
			get { return (System.String)GetValue((int)KentalFieldIndex.Bron, true); }
			set	{ SetValue((int)KentalFieldIndex.Bron, value, true); }
		}

		/// <summary> Gets / sets related entity of type 'KentalGroepEntity'. This property is not visible in databound grids.</summary>
		[Browsable(false)]
		public virtual KentalGroepEntity KentalGroep
		{
			get	{ return GetSingleKentalGroep(false); }
			set 
			{ 
				// During deserialization, the relation is wired locally without notifying the
				// other side.
				if(this.IsDeserializing)
				{
					SetupSyncKentalGroep(value);
				}
				else
				{
					if(value==null)
					{
						if(_kentalGroep != null)
						{
							// Clearing the group is done through the group itself so that both
							// sides of the relation are updated.
							_kentalGroep.UnsetRelatedEntity(this, "Kental");
						}
					}
					else
					{
						// Assigning a group goes through the group's SetRelatedEntity. That call
						// ends in SetRelatedEntity here with "KentalGroep", which sets the field
						// and the foreign key.
						if(_kentalGroep!=value)
						{
							((IEntity)value).SetRelatedEntity(this, "Kental");
						}
					}
				}
			}
		}

		/// <summary> Gets / sets the lazy loading flag for KentalGroep. When set to true, KentalGroep is always refetched from the 
		/// persistent storage. When set to false, the data is only fetched the first time KentalGroep is accessed.</summary>
		[Browsable(false)]
		public bool AlwaysFetchKentalGroep
		{
			get	{ return _alwaysFetchKentalGroep; }
			set	{ _alwaysFetchKentalGroep = value; }	
		}
				
		/// <summary>Gets / Sets the lazy loading flag if the property KentalGroep already has been fetched. Setting this property to false when KentalGroep has been fetched
		/// will set KentalGroep to null as well.</summary>
		[Browsable(false)]
		public bool AlreadyFetchedKentalGroep
		{
			get { return _alreadyFetchedKentalGroep;}
			set 
			{
				// Resetting the flag to false also drops the loaded group, so the next read
				// fetches it again.
				if(_alreadyFetchedKentalGroep && !value)
				{
					this.KentalGroep = null;
				}
				_alreadyFetchedKentalGroep = value;
			}
		}

		/// <summary> Gets / sets the flag for what to do if the related entity available through the property KentalGroep is not found
		/// in the database. When set to true, KentalGroep will return a new entity instance if the related entity is not found, otherwise 
		/// null be returned if the related entity is not found.</summary>
		[Browsable(false)]
		public bool KentalGroepReturnsNewIfNotFound
		{
			get	{ return _kentalGroepReturnsNewIfNotFound; }
			set { _kentalGroepReturnsNewIfNotFound = value; }	
		}

		/// <summary> Gets or sets a value indicating whether this entity is a subtype</summary>
		protected override bool LLBLGenProIsSubType
		{
			// This entity is not part of an inheritance hierarchy.
			get { return false;}
		}

		/// <summary> Gets the type of the hierarchy this entity is in. </summary>
		[System.ComponentModel.Browsable(false), System.Xml.Serialization.XmlIgnore]
		protected override InheritanceHierarchyType LLBLGenProIsInHierarchyOfType
		{
			get { return InheritanceHierarchyType.None;}
		}
		
		/// <summary>Returns the EntityType enum value for this entity.</summary>
		[Browsable(false), System.Xml.Serialization.XmlIgnore]
		public override int LLBLGenProEntityTypeValue 
		{ 
			get { return (int)ORMKENTALLEN.EntityType.KentalEntity; }
		}
		#endregion

		#region Custom Entity code
		/// <summary>Creates a copy of this entity as a new, unsaved entity.</summary>
		/// <param name="addCopySuffixToName">When true, a copy suffix is appended to the name</param>
		/// <param name="createNewId">When true, the copy gets a new id</param>
		/// <returns>The copy</returns>
		public KentalEntity GetClone(bool addCopySuffixToName, bool createNewId)
		{
			KentalEntity clone = new KentalEntity();
			// The fields are copied as dirty so that a save of the clone writes every field. The
			// related KentalGroep object is not carried over, only its id field.
			clone.Fields = (IEntityFields)Fields.CloneAsDirty();
			if(addCopySuffixToName)
			{
				// A null name is treated by += as empty, giving just the suffix.
				clone.Naam += " (kopie)";
			}
			// Without this, the save of the copied fields would try an update of the source row.
			// Without createNewId, the insert reuses the source primary key.
			clone.IsNew = true;
			if(createNewId)
			{
				clone.KentalId = Guid.NewGuid();
			}
			return clone;
		}

		/// <summary>Marks this entity as new with all its fields changed.</summary>
		public void MarkeerTreeAsNew()
		{
			// Every field is flagged as changed so that the next save inserts all values, not only
			// the ones that were edited.
			IsNew = true;
			for(int i = 0; i < Fields.Count; i++)
			{
				Fields[i].IsChanged = true;
			}
		}

		/// <summary>Returns the project of the group this entity belongs to.</summary>
		public KentalGroepEntity GetProject()
		{
			// This throws NullReferenceException if KentalGroep comes back null, which happens
			// when ReturnsNewIfNotFound has been set to false and the group is missing.
			return KentalGroep.GetProject();
		}

		/// <summary>Name of this type as shown to the user.</summary>
		public string UserFriendlyTypeName
		{
			// The name shown to the user is fixed, whatever the data holds.
			get { return "Basiskental"; }
		}

		/// <summary>Returns the name of this entity.</summary>
		public override string ToString()
		{
			// ToString returns the stored name, which can be null.
			return Naam;
		}

		/// <summary>Determines the mean frequency of the minimum and maximum frequency.</summary>
		public void GetMeanFreq(out enmFreqType freqType, out Nullable<int> freqValue)
		{
			// Each side is converted to occurrences per year before averaging: keerperjaar keeps
			// its value, jaarperkeer becomes 1/value, eenmalig counts as 500. A side without
			// its Has flag, or with a type not listed, stays 0.
			double mean = 0d;
			double min = 0d;
			double max = 0d;
			if(HasFrequentieMin)
			{
				switch((enmFreqType)FreqTypeMin)
				{
					case enmFreqType.keerperjaar:
						min = FreqValueMin.Value;
						break;
					case enmFreqType.jaarperkeer:
						// The value is read with .Value, so a null FreqValueMin throws here. A
						// value of 0 divides to infinity rather than throwing, because the
						// division is in double.
						min = 1d / FreqValueMin.Value;
						break;
					case enmFreqType.eenmalig:
						min = 500d;
						break;
				}
			}
			if(HasFrequentieMax)
			{
				switch((enmFreqType)FreqTypeMax)
				{
					case enmFreqType.keerperjaar:
						max = FreqValueMax.Value;
						break;
					case enmFreqType.jaarperkeer:
						max = 1d / FreqValueMax.Value;
						break;
					case enmFreqType.eenmalig:
						max = 500d;
						break;
				}
			}
			// The mean is taken only when both sides are present. For example, 4 per year and once
			// per 2 years give (4 + 0.5) / 2 = 2.25, which rounds to 2 times per year.
			if(HasFrequentieMax && HasFrequentieMin)
			{
				// Either side eenmalig makes the mean eenmalig, so 500 never takes part in the mean.
				if(min == 500d || max == 500d)
				{
					freqType = enmFreqType.eenmalig;
					freqValue = null;
					return;
				}
				mean = (min + max) / 2d;
				// A mean above 1 is reported as a count per year. A mean of 1 or less is reported
				// as once per N years, with N rounded from 1/mean. For example, 0.5 and 0.25 give
				// a mean of 0.375, and 1 / 0.375 = 2.67 rounds to once per 3 years.
				if(mean > 1d)
				{
					freqType = enmFreqType.keerperjaar;
					freqValue = (int)Math.Round(mean, 0);
					return;
				}
				freqType = enmFreqType.jaarperkeer;
				// If both sides came out as 0, the mean is 0 and 1/mean is infinity. Casting that
				// to int gives an undefined value rather than an exception.
				freqValue = (int)Math.Round(1d / mean, 0);
				return;
			}
			// With only one side present, its stored type and value are returned unchanged,
			// without conversion or rounding.
			if(HasFrequentieMin)
			{
				freqType = (enmFreqType)FreqTypeMin;
				freqValue = FreqValueMin;
				return;
			}
			if(HasFrequentieMax)
			{
				freqType = (enmFreqType)FreqTypeMax;
				freqValue = FreqValueMax;
				return;
			}
			// With neither flag set, the result is onbekend with no value, whatever the stored type
			// fields hold.
			freqType = enmFreqType.onbekend;
			freqValue = null;
		}

		/// <summary>Periodicity of the minimum frequency.</summary>
		public double PeriodiciteitMin
		{
			get
			{
				// This getter ignores HasFrequentieMin and reads the type field directly. It uses
				// the same per-year scale as GetMeanFreq, with eenmalig counted as 500 and unknown
				// types as 0.
				switch((enmFreqType)FreqTypeMin)
				{
					case enmFreqType.eenmalig:
						return 500d;
					case enmFreqType.keerperjaar:
						return FreqValueMin.Value;
					case enmFreqType.jaarperkeer:
						return 1d / FreqValueMin.Value;
					default:
						return 0d;
				}
			}
		}

		/// <summary>Periodicity of the maximum frequency.</summary>
		public double PeriodiciteitMax
		{
			get
			{
				switch((enmFreqType)FreqTypeMax)
				{
					case enmFreqType.eenmalig:
						return 500d;
					case enmFreqType.keerperjaar:
						return FreqValueMax.Value;
					case enmFreqType.jaarperkeer:
						return 1d / FreqValueMax.Value;
					default:
						return 0d;
				}
			}
		}

		/// <summary>Determines the mean cost per occurrence of the minimum and maximum cost.</summary>
		public void GetMeanKostenPerKeer(out enmBedragType bedragType, out Nullable<decimal> bedragValue, out Nullable<float> bedragAantal, out string bedragEenheid)
		{
			// The outputs start as "none". A side contributes only when its Has flag is set. The
			// type is taken from the minimum side when present, otherwise from the maximum side.
			bedragType = enmBedragType.onbekend;
			bedragValue = null;
			bedragAantal = null;
			bedragEenheid = "";
			if(HasKostenPerKeerMin)
			{
				bedragType = (enmBedragType)BedragTypeMin;
			}
			else if(HasKostenPerKeerMax)
			{
				bedragType = (enmBedragType)BedragTypeMax;
			}
			if(HasKostenPerKeerMin && HasKostenPerKeerMax)
			{
				// This is lifted nullable arithmetic: if either amount is null, the mean is null,
				// and no exception is thrown. For example, 100 and 300 give 200.
				bedragValue = (BedragEuroMin + BedragEuroMax) / 2m;
				bedragAantal = (BedragAantalMin + BedragAantalMax) / 2f;
				// When the type is pereenheid, the unit text of the minimum side is used for the
				// mean. The unit text of the maximum side is not compared with it.
				if(bedragType == enmBedragType.pereenheid)
				{
					bedragEenheid = BedragEenheidMin;
				}
			}
			else if(HasKostenPerKeerMin)
			{
				bedragValue = BedragEuroMin;
				bedragAantal = BedragAantalMin;
				if(bedragType == enmBedragType.pereenheid)
				{
					bedragEenheid = BedragEenheidMin;
				}
			}
			else if(HasKostenPerKeerMax)
			{
				bedragValue = BedragEuroMax;
				bedragAantal = BedragAantalMax;
				if(bedragType == enmBedragType.pereenheid)
				{
					bedragEenheid = BedragEenheidMax;
				}
			}
		}

		/// <summary>Determines the mean start year of the minimum and maximum start year.</summary>
		public void GetMeanStartjaar(out enmJaarType jaarType, out Nullable<int> startJaar)
		{
			// When at least one side is present, the year type is always nazorgjaar. The stored
			// StartjaarType fields are not consulted.
			jaarType = enmJaarType.nazorgjaar;
			if(HasStartjaarMin && HasStartjaarMax)
			{
				// .Value throws if either year is null even though both Has flags are set. Integer
				// division truncates, so 2010 and 2015 give 2012.
				startJaar = (StartjaarMin + StartjaarMax).Value / 2;
				return;
			}
			if(HasStartjaarMin)
			{
				startJaar = StartjaarMin;
				return;
			}
			if(HasStartjaarMax)
			{
				startJaar = StartjaarMax;
				return;
			}
			startJaar = null;
			jaarType = enmJaarType.onbekend;
		}

		/// <summary>Determines the mean end year of the minimum and maximum end year.</summary>
		public void GetMeanEindjaar(out enmJaarType jaarType, out Nullable<int> eindJaar)
		{
			// The year type comes from the minimum side when present, otherwise from the maximum
			// side. This differs from GetMeanStartjaar, which always uses nazorgjaar.
			if(HasEindjaarMin)
			{
				jaarType = (enmJaarType)EindJaarTypeMin;
			}
			else if(HasEindjaarMax)
			{
				jaarType = (enmJaarType)EindJaarTypeMax;
			}
			else
			{
				jaarType = enmJaarType.onbekend;
				eindJaar = null;
			}
			// eeuwigdurend means there is no end year, so the value is null regardless of the stored
			// years.
			if(jaarType == enmJaarType.eeuwigdurend)
			{
				eindJaar = null;
				return;
			}
			if(HasEindjaarMin && HasEindjaarMax)
			{
				// This uses integer division with truncation, as in GetMeanStartjaar. For example,
				// 2030 and 2041 give 2035.
				eindJaar = (EindjaarMin + EindjaarMax).Value / 2;
				return;
			}
			if(HasEindjaarMin)
			{
				eindJaar = EindjaarMin;
				return;
			}
			if(HasEindjaarMax)
			{
				eindJaar = EindjaarMax;
				return;
			}
			eindJaar = null;
		}

		/// <summary>Text of the minimum and maximum frequency.</summary>
		public string FrequentieText
		{
			// Both sides are formatted whatever their Has flags are, joined as "min - max".
			get { return string.Format("{0} - {1}", Common.GetFrequencyText((enmFreqType)FreqTypeMin, FreqValueMin), Common.GetFrequencyText((enmFreqType)FreqTypeMax, FreqValueMax)); }
		}

		/// <summary>Text of the minimum and maximum cost per occurrence.</summary>
		public string PrijsPerKeerText
		{
			get { return string.Format("{0} - {1}", Common.GetPrijsPerKeerText((enmBedragType)BedragTypeMin, BedragEuroMin, BedragAantalMin, BedragEenheidMin), Common.GetPrijsPerKeerText((enmBedragType)BedragTypeMax, BedragEuroMax, BedragAantalMax, BedragEenheidMax)); }
		}

		/// <summary>Text of the minimum and maximum start year.</summary>
		public string StartjaarText
		{
			get { return string.Format("{0} - {1}", Common.GetJaarText((enmJaarType)StartjaarTypeMin, StartjaarMin), Common.GetJaarText((enmJaarType)StartjaarTypeMax, StartjaarMax)); }
		}

		/// <summary>Text of the minimum and maximum end year.</summary>
		public string EindjaarText
		{
			get { return string.Format("{0} - {1}", Common.GetJaarText((enmJaarType)EindJaarTypeMin, EindjaarMin), Common.GetJaarText((enmJaarType)EindJaarTypeMax, EindjaarMax)); }
		}

		/// <summary>Returns the path of the group this entity belongs to, without its last separator.</summary>
		public string GetPath()
		{
			// KentalGroep lazily fetches the group. If the group is not found, it returns a new
			// empty group instance, because the default of ReturnsNewIfNotFound is true.
			string path = KentalGroep.GetPath();
			// The last two characters of the group path are dropped. A path shorter than two
			// characters throws ArgumentOutOfRangeException.
			return path.Substring(0, path.Length - 2);
		}
		#endregion
	}
}
