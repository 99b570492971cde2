using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ORMRAMING.FactoryClasses;
using ORMRAMING.DaoClasses;
using ORMRAMING.RelationClasses;
using ORMRAMING.HelperClasses;
using ORMRAMING.CollectionClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using RnBCommon;

namespace ORMRAMING.EntityClasses
{
	/// <summary>
	/// Entity class which represents the entity 'KostenPeriode'.<br/><br/>
	/// 
	/// </summary>
	[Serializable]
	public class KostenPeriodeEntity : CommonEntityBase , ISerializable , ISortNr, ISaved, INCWResult			
	{
		private KostenPostEntity _kostenPost;
		private bool	_alwaysFetchKostenPost, _alreadyFetchedKostenPost, _kostenPostReturnsNewIfNotFound;

		private static Dictionary<string, string> _customProperties;
		private static Dictionary<string, Dictionary<string, string>> _fieldsCustomProperties;
		
		/// <summary>
		/// Initializes the class members
		/// </summary>
		private void InitClassMembers()
		{
			_kostenPost = null;
			_kostenPostReturnsNewIfNotFound = true;
			_alwaysFetchKostenPost = false;
			_alreadyFetchedKostenPost = false;

		
			PerformDependencyInjection();

			OnInitClassMembersComplete();
		}

		/// <summary>
		/// Initializes the hashtables for the entity type and entity field custom properties.
		/// </summary>
		private static void SetupCustomPropertyHashtables()
		{
			_customProperties = new Dictionary<string, string>();
			_fieldsCustomProperties = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string>  fieldHashtable;
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenPeriodeId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenPostId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FaseId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("StartjaarType", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Startjaar", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("EindJaarType", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Eindjaar", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FreqType", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("FreqValue", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragType", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragEuro", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragAantal", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("BedragEenheid", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("NcwcalcResult", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("AggregatieFormule", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Opmerking", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Saved", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KentalId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KentalInfo", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KentalApplied", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("NcwcalcResultType", fieldHashtable);
		}

		/// <summary>
		/// Static CTor for setting up custom property hashtables.
		/// </summary>
		static KostenPeriodeEntity()
		{
			SetupCustomPropertyHashtables();
		}
		
		/// <summary> Initializes a new instance of the <see cref="KostenPeriodeEntity"/> class.</summary>
		public KostenPeriodeEntity() : base()
		{
			InitClassEmpty(null);
		}
		
		/// <summary> Initializes a new instance of the <see cref="KostenPeriodeEntity"/> class.</summary>
		/// <param name="kostenPeriodeId">PK value for KostenPeriode which data should be fetched into this KostenPeriode object</param>
		public KostenPeriodeEntity(System.Guid kostenPeriodeId) : base()
		{
			InitClassFetch(kostenPeriodeId, null, null);
		}
		
		/// <summary> Initializes a new instance of the <see cref="KostenPeriodeEntity"/> class.</summary>
		/// <param name="kostenPeriodeId">PK value for KostenPeriode which data should be fetched into this KostenPeriode object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
		public KostenPeriodeEntity(System.Guid kostenPeriodeId, IPrefetchPath prefetchPathToUse) : base()
		{
			InitClassFetch(kostenPeriodeId, null, prefetchPathToUse);
		}
		
		/// <summary> Initializes a new instance of the <see cref="KostenPeriodeEntity"/> class.</summary>
		/// <param name="kostenPeriodeId">PK value for KostenPeriode which data should be fetched into this KostenPeriode object</param>
		/// <param name="validator">The custom validator object for this KostenPeriodeEntity</param>
		public KostenPeriodeEntity(System.Guid kostenPeriodeId, IValidator validator) : base()
		{
			InitClassFetch(kostenPeriodeId, validator, null);
		}

		/// <summary> Protected constructor for deserialization.</summary>
		/// <param name="info">Serialization info</param>
		/// <param name="context">Serialization context</param>
		protected KostenPeriodeEntity(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			_kostenPost = (KostenPostEntity)info.GetValue("_kostenPost", typeof(KostenPostEntity));
			if(_kostenPost!=null)
			{
				// After deserialization the post is subscribed to again, as event handlers are not
				// restored.
				_kostenPost.AfterSave+=new EventHandler(OnEntityAfterSave);
			}
			_kostenPostReturnsNewIfNotFound = info.GetBoolean("_kostenPostReturnsNewIfNotFound");
			_alwaysFetchKostenPost = info.GetBoolean("_alwaysFetchKostenPost");
			_alreadyFetchedKostenPost = info.GetBoolean("_alreadyFetchedKostenPost");

			base.FixupDeserialization(FieldInfoProviderSingleton.GetInstance(), PersistenceInfoProviderSingleton.GetInstance());


		}


		/// <summary>Performs the desync setup when a FK field has been changed.</summary>
		/// <param name="fieldIndex">The fieldindex.</param>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			KostenPeriodeFieldIndex fieldIndexEnum = (KostenPeriodeFieldIndex)fieldIndex;
			switch(fieldIndexEnum)
			{
				case KostenPeriodeFieldIndex.KostenPostId:
					// A changed foreign key unlinks the loaded post and clears the flag, so the
					// next read fetches the post for the new key.
					DesetupSyncKostenPost(true, false);
					_alreadyFetchedKostenPost = false;
					break;
				case KostenPeriodeFieldIndex.FaseId:
					break;
				default:
					base.PerformDesyncSetupFKFieldChange(fieldIndex);
					break;
			}
		}
		
		/// <summary> Gets the inheritance info provider instance of the project this entity instance is located in.</summary>
		/// <returns>Inheritance info provider instance of the project this entity instance is located in.</returns>
		protected override IInheritanceInfoProvider GetInheritanceInfoProvider()
		{
			return InheritanceInfoProviderSingleton.GetInstance();
		}
		
		/// <summary> Gets a value indicating whether this entity is a subtype</summary>
		protected override bool LLBLGenProIsSubType
		{
			get { return false;}
		}
		
		/// <summary> Gets the type of the hierarchy this entity is a part of. </summary>
		[System.ComponentModel.Browsable(false), XmlIgnore()]
		protected override InheritanceHierarchyType LLBLGenProIsInHierarchyOfType
		{
			get { return InheritanceHierarchyType.None;}
		}

		/// <summary>Returns the EntityType enum value for this entity.</summary>
		[System.ComponentModel.Browsable(false), XmlIgnore()]
		public override int LLBLGenProEntityTypeValue
		{
			get { return (int)ORMRAMING.EntityType.KostenPeriodeEntity; }
		}
		
		/// <summary>Performs steps which couldn't be performed in XmlSerialization constructor which need real references to
		/// fetched related entities. Performs all fixups needed for re-referencing the related entities which aren't
		/// serialized. Will be called by ReadXml() or ReadXmlSchema() of DataSet which had this type as member, when this
		/// typed entity instance was part of that DataSet.</summary>
		protected override void PostReadXmlFixups()
		{
			_alreadyFetchedKostenPost = (_kostenPost != null);
		}
		
		/// <summary> Retrieves all related entities which have a 1:1 relation to this entity. This method is used by the .NET designers during design time.
		/// It's a workaround for the fact that it's very hard to implement ICustomTypeDescriptor for entity objects. However the attribute userinterfacehintattribute
		/// is read by the designers themselves, and with this method, these designers can determine which related entity is present and which is not.</summary>
		/// <returns>a list with IEntity objects which aren't null</returns>
		public override RelationCollection GetRelationsForFieldOfType(string fieldName)
		{
			return GetRelationsForField(fieldName);
		}
		
		/// <summary>Retrieves all related entities which have a 1:1 relation to this entity. This method is static, and used by the static
		/// LLBL code.</summary>
		/// <returns>A list with IEntity objects which aren't null</returns>
		public static RelationCollection GetRelationsForField(string fieldName)
		{
			RelationCollection relations = new RelationCollection();

			switch (fieldName)
			{
				case "KostenPost":
					relations.Add(KostenPeriodeEntity.Relations.KostenPostEntityUsingKostenPostId);
					break;
			}

			return relations;
		}
		
		/// <summary>Gets a list with all user defined properties of this entity instance.</summary>
		/// <remarks>Used for custom property hashtable initialization.</remarks>
		[System.Xml.Serialization.XmlIgnore()]
		[Browsable(false)]
		public override Dictionary<string, string> CustomPropertiesOfType
		{
			get { return KostenPeriodeEntity.CustomProperties;}
		}

		/// <summary>Gets a list with all field names and their user defined properties of this entity instance.</summary>
		/// <remarks>Used for custom property hashtable initialization.</remarks>
		[System.Xml.Serialization.XmlIgnore()]
		[Browsable(false)]
		public override Dictionary<string, Dictionary<string, string>> FieldsCustomPropertiesOfType
		{
			get { return KostenPeriodeEntity.FieldsCustomProperties;}
		}
		
		/// <summary>Will be called when serializer is serializing this instance.</summary>
		/// <param name="info">The serialization info to read the data from/write the data to.</param>
		/// <param name="context">The streaming context of this serialzation operation.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// A post marked for deletion does not serialize its related post.
			info.AddValue("_kostenPost", (!this.MarkedForDeletion?_kostenPost:null));
			info.AddValue("_kostenPostReturnsNewIfNotFound", _kostenPostReturnsNewIfNotFound);
			info.AddValue("_alwaysFetchKostenPost", _alwaysFetchKostenPost);
			info.AddValue("_alreadyFetchedKostenPost", _alreadyFetchedKostenPost);

			base.GetObjectData(info, context);
		}

		/// <summary>Sets a related entity property in this entity to the entity specified. Only the subtype of this entity
		/// in a typed entity inheritance structure knows the property based on the name specified. This method takes a propertyName
		/// so entities which share relations with this entity can set the related entity of this entity. Always use the full name of the property, including
		/// hierarchy. (fe. MainContact.InvoiceToContact)</summary>
		/// <param name="propertyName">the name of the property to set the related entity to.</param>
		/// <param name="entity">entity to set as a related entity</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntityProperty(string propertyName, IEntity entity)
		{
			switch(propertyName)
			{
				case "KostenPost":
					_alreadyFetchedKostenPost = true;
					this.KostenPost = (KostenPostEntity)entity;
					break;
				default:
					break;
			}
		}

		/// <summary>Sets the related entity property to NULL, or removes it from the collection in the case of a m:n relation. In the case of a 1:1 or m:1,
		/// the opposite relation is marked as dirty so it will be refetched. Will also set the foreign key fields related to the relation is available on this entity to NULL.</summary>
		/// <param name="relatedEntity">Entity to unset as a related entity</param>
		/// <param name="fieldName">Name of the field mapped onto the relation of which the related entity has to be unset</param>
		/// <param name="signalRelatedEntityManyToOne">In the case of a m:1 or 1:1, this parameter determines if the opposite
		/// side related entity has to signal its PropertyChanged event, because it's being uncascaded through delete(s) in the persistent storage</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne)
		{
			switch(fieldName)
			{
				case "KostenPost":
					DesetupSyncKostenPost(false, true);
					break;
				default:
					break;
			}
		}
	
		/// <summary>Gets all related data objects, related to this entity. This is all entities directly related to this entity, plus all
		/// entities indirectly related to this entity by 1 hop in the graph this entity is a part of. (so entities related to a directly related entity).</summary>
		/// <returns>List of all entities related to this entity</returns>
		public override List<IEntity> GetDependingRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			return toReturn;
		}
		
		/// <summary>Gets all related data objects, related to this entity using foreign key fields present in their tables.
		/// This is all entities directly related to this entity, plus all
		/// entities indirectly related to this entity by 1 hop in the graph this entity is a part of. (so entities related to a directly related entity).</summary>
		/// <returns>List of all entities related to this entity, using their foreign key fields found in their own table, to this 
		/// entity.</returns>
		public override List<IEntity> GetDependentRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			if(_kostenPost!=null)
			{
				toReturn.Add(_kostenPost);
			}
			return toReturn;
		}
		
		/// <summary>Gets all related data collections, related to this entity. These are all entity collections directly
		/// related to this entity, plus all entity collections referenced by entities which are indirectly related to this entity.
		/// relations.</summary>
		/// <returns>List of all entity collections selected by this entity.</returns>
		public override List<IEntityCollection> GetMemberEntityCollections()
		{
			List<IEntityCollection> toReturn = new List<IEntityCollection>();
			return toReturn;
		}


		/// <summary> Sets the related entity property to the entity specified. If the property name specified is a 1:n related property, the related
		/// entity is added to the collection of that property.</summary>
		/// <remarks>The propertyname specified has to match an actual property in an actual subtype instance of this entity.</remarks>
		/// <param name="relatedEntity">Entity to set as a related entity</param>
		/// <param name="fieldName">the name of the property to set the related entity to.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
				case "KostenPost":
					SetupSyncKostenPost(relatedEntity);
					break;
				default:
					break;
			}
		}

        /// <summary>Fetches the entity from the persistent storage, using its PK value.</summary>
        /// <param name="kostenPeriodeId">PK value of KostenPeriode which data should be fetched into this KostenPeriode object</param>
        /// <returns>true if succeeded, false otherwise</returns>
        public bool FetchUsingPK(System.Guid kostenPeriodeId) 
        {
            return FetchUsingPK(kostenPeriodeId, null, null, null);
        }

        /// <summary>Fetches the entity from the persistent storage, using its PK value.</summary>
        /// <param name="kostenPeriodeId">PK value of KostenPeriode which data should be fetched into this KostenPeriode object</param>
        /// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
        /// <returns>true if succeeded, false otherwise</returns>
        public bool FetchUsingPK(System.Guid kostenPeriodeId, IPrefetchPath prefetchPathToUse) 
        {
            return FetchUsingPK(kostenPeriodeId, prefetchPathToUse, null, null);
        }

        /// <summary>Fetches the entity from the persistent storage, using its PK value.</summary>
        /// <param name="kostenPeriodeId">PK value of KostenPeriode which data should be fetched into this KostenPeriode object</param>
        /// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
        /// <param name="contextToUse">Context to use for fetch</param>
        /// <returns>true if succeeded, false otherwise</returns>
        public bool FetchUsingPK(System.Guid kostenPeriodeId, IPrefetchPath prefetchPathToUse, Context contextToUse) 
        {
            return Fetch(kostenPeriodeId, prefetchPathToUse, contextToUse, null);
        }

        /// <summary>Fetches the entity from the persistent storage, using its PK value.</summary>
        /// <param name="kostenPeriodeId">PK value of KostenPeriode which data should be fetched into this KostenPeriode object</param>
        /// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
        /// <param name="contextToUse">Context to use for fetch</param>
        /// <param name="excludedIncludedFields">The list with fields to exclude / include in the fetch</param>
        /// <returns>true if succeeded, false otherwise</returns>
        public bool FetchUsingPK(System.Guid kostenPeriodeId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields) 
        {
            return Fetch(kostenPeriodeId, prefetchPathToUse, contextToUse, excludedIncludedFields);
        }
        
        /// <summary>
        /// Refetches this entity from the persistent storage
        /// </summary>
        /// <returns>True if refetch was successful, otherwise false</returns>
        public override bool Refetch()
        {
            return Fetch(this.KostenPeriodeId, null, null, null);
        }


        #region Custom Entity code

        /// <summary> Determines whether a field of this entity has NULL as a value</summary>
        /// <param name="fieldIndex">field index of field to check.</param>
        /// <returns></returns>
        public bool TestOriginalFieldValueForNull(KostenPeriodeFieldIndex fieldIndex)
        {
            return (Fields[(int)fieldIndex].IsNull);
        }

        /// <summary> Determines whether a field of this entity has NULL as its current value</summary>
        /// <param name="fieldIndex">field index of field to check.</param>
        public bool TestCurrentFieldValueForNull(KostenPeriodeFieldIndex fieldIndex)
        {
            return CheckIfCurrentFieldValueIsNull((int)fieldIndex);
        }
        
        #endregion

        #region Class Property Declarations
        /// <summary> Gets the RelationCollection which represent all the relations this type has with other entities in the form of
        /// PropertyDescriptor objects. This is a subset of GetAllRelations and additionally defines the FK Constraint enforcement.</summary>
        public override List<IEntityRelation> GetAllRelations()
        {
            return new KostenPeriodeRelations().GetAllRelations();
        }
        
        /// <summary>Returns the related entity of type 'KostenPostEntity' using the relation the related item 'GetSingleKostenPost()'. This method allows for forcing a fetch
        /// when not in memory. </summary>
        /// <returns>Fetched entity of type 'KostenPostEntity' or a new entity if the entity fetch yielded no results.</returns>
        public KostenPostEntity GetSingleKostenPost()
        {
            return GetSingleKostenPost(false);
        }

        /// <summary>Returns the related entity of type 'KostenPostEntity' using the relation the related item 'GetSingleKostenPost()'. This method allows for forcing a fetch
        /// when not in memory. </summary>
        /// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related data, and will refetch the data from persistent storage</param>
        /// <returns>Fetched entity of type 'KostenPostEntity' or a new entity if the entity fetch yielded no results.</returns>
        public virtual KostenPostEntity GetSingleKostenPost(bool forceFetch)
        {
	        // The related post is fetched when it was not fetched yet, a fetch is forced or always
	        // asked for, but never while serializing, deserializing or in design mode.
	        if( ( !_alreadyFetchedKostenPost || forceFetch || _alwaysFetchKostenPost) && !IsSerializing && !IsDeserializing && !InDesignMode)
            {
                bool performLazyLoading = CheckIfLazyLoadingShouldOccur(KostenPeriodeEntity.Relations.KostenPostEntityUsingKostenPostId);
                KostenPostEntity newEntity = new KostenPostEntity();
                // The new entity joins the transaction so the fetch sees uncommitted data; it is
                // taken out again below when nothing was found.
                if(ParticipatesInTransaction)
                {
                    Transaction.Add(newEntity);
                }
                bool fetchResult = false;
                if(performLazyLoading)
                {
                    fetchResult = newEntity.FetchUsingPK(this.KostenPostId);
                }
                if(fetchResult)
                {
                    if(ActiveContext!=null)
                    {
                        newEntity = (KostenPostEntity)ActiveContext.Get(newEntity);
                    }
                    KostenPost = newEntity;
                }
                else 
                {
                    if( _kostenPostReturnsNewIfNotFound )
                    {
                        // When lazy loading is off, an existing related post is kept and a new
                        // empty one is only put in its place if there was none.
                        if(performLazyLoading || (!performLazyLoading && _kostenPost==null))
                        {
                            this.KostenPost = newEntity;
                        }
                    }
                    else
                    {
                        this.KostenPost = null;
                    }

                }
                // A failed fetch leaves the flag false, so the next read tries again.
                _alreadyFetchedKostenPost = fetchResult;

                if(ParticipatesInTransaction && !fetchResult)
                {
                    Transaction.Remove(newEntity);
                }
            }
            return _kostenPost;
        }
        
		/// <summary> Derived class implementation of the abstract method InsertEntity</summary>
		/// <returns>Returns if the insert was successful.</returns>
        protected override bool InsertEntity()
        {
            DaoClasses.KostenPeriodeDAO dao = (DaoClasses.KostenPeriodeDAO)CreateDAOInstance();
             
            return dao.AddNew(Fields, this.Transaction);
        }

        /// <summary> Adds the internals to the active context. </summary>
        protected override void AddInternalsToContext()
        {
            if(_kostenPost!=null)
            {
                _kostenPost.ActiveContext = this.ActiveContext;
            }
        }
        
		/// <summary> Derived class implementation of the abstract method UpdateEntity</summary>
		/// <returns>Returns if the update was successful.</returns>
        protected override bool UpdateEntity()
        {
            DaoClasses.KostenPeriodeDAO dao = (DaoClasses.KostenPeriodeDAO)CreateDAOInstance();
             
            return dao.UpdateExisting(Fields, this.Transaction);
        }

		/// <summary> Derived class implementation of the abstract method UpdateEntity</summary>
        /// <param name="updateRestriction">Predicate expression used in the live scenario's to limit an udpate query</param>
		/// <returns>Returns if the update was successful.</returns>
        protected override bool UpdateEntity(IPredicate updateRestriction)
        {
            DaoClasses.KostenPeriodeDAO dao = (DaoClasses.KostenPeriodeDAO)CreateDAOInstance();
             
            return dao.UpdateExisting(Fields, this.Transaction, updateRestriction);
        }
        #endregion

		#region Custom Entity Methods
		
		/// <summary>Initializes the class for an empty entity with a custom validator</summary>
		/// <param name="validatorToUse">The custom validator object for this KostenPeriodeEntity</param>
		/// <remarks>Don't remove this overload, it's used by GeneratedEntityFactory instances.</remarks>
		protected virtual void InitClassEmpty(IValidator validatorToUse)
		{
			this.OnInitializing();
			this.Fields = CreateFields();
			this.IsNew = true;
			this.Validator = validatorToUse;
			InitClassMembers();


			OnInitialized();
		}

		/// <summary>Creates this entity's Fields object.</summary>
		protected virtual IEntityFields CreateFields()
		{
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPeriodeEntity);
		}
		


		/// <summary>Creates a new ITransaction object using the factory</summary>
		protected override ITransaction CreateTransaction(System.Data.IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}

		/// <summary>Createa a new ITypeDefaultValue implementor</summary>
		/// <returns>Created ITypeDefaultValue implementor</returns>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}


		/// <summary>Gets the relevant data of the related entities, stored in this entity which represent the 1:1 / m:1 side of those related entities.
		/// Only valid entities are returned, null entity references are skipped. The name of related entity
		/// along with the entity object are returned in a dictionary.</summary>
		/// <returns>Dictionary with per string key (role) the related entity object</returns>
		public override Dictionary<string, object> GetRelatedData()
		{
			Dictionary<string, object> toReturn = new Dictionary<string, object>();
			toReturn.Add("KostenPost", _kostenPost);
			return toReturn;
		}
	
		/// <summary>Initializes the class with the passed in PK values and prefetch path.</summary>
		/// <param name="kostenPeriodeId">PK value for KostenPeriode which data should be fetched into this KostenPeriode object</param>
		/// <param name="validator">The Validator instance which will validate this entity</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
		protected virtual void InitClassFetch(System.Guid kostenPeriodeId, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			this.Validator = validator;
			InitClassMembers();
			this.Fields = CreateFields();
			bool wasSuccesful = Fetch(kostenPeriodeId, prefetchPathToUse, null, null);
			// The entity stays marked as new when no row was found for the key.
			this.IsNew = !wasSuccesful;

			OnInitialized();
		}

		/// <summary> Removes the sync logic for member _kostenPost</summary>
		/// <param name="signalRelatedEntity">If set to true, it will call the related entity's UnsetRelatedEntity method</param>
		/// <param name="resetFKFields">if set to true it will also reset the FK fields pointing to the related entity</param>
		private void DesetupSyncKostenPost(bool signalRelatedEntity, bool resetFKFields)
		{
			this.PerformDesetupSyncRelatedEntity( _kostenPost, new PropertyChangedEventHandler( OnKostenPostPropertyChanged ), "KostenPost", KostenPeriodeEntity.Relations.KostenPostEntityUsingKostenPostId, true, signalRelatedEntity, "KostenPeriode", resetFKFields, new int[] { (int)KostenPeriodeFieldIndex.KostenPostId } );
			_kostenPost = null;
		}

		/// <summary> setups the sync logic for member _kostenPost</summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		private void SetupSyncKostenPost(IEntity relatedEntity)
		{
			if(_kostenPost!=relatedEntity)
			{
				DesetupSyncKostenPost(true, true);
				_kostenPost = (KostenPostEntity)relatedEntity;
				this.PerformSetupSyncRelatedEntity( _kostenPost, new PropertyChangedEventHandler( OnKostenPostPropertyChanged ), "KostenPost", KostenPeriodeEntity.Relations.KostenPostEntityUsingKostenPostId, true, ref _alreadyFetchedKostenPost, new string[] {  } );
			}
		}

		/// <summary>Handles property change events of properties in a related entity.</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnKostenPostPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
				default:
					break;
			}
		}

		/// <summary>Fetches the entity from the persistent storage. Fetches the Entity fields first, then the related entities and finally the foreign key values for this entity.</summary>
		/// <param name="kostenPeriodeId">PK value of KostenPeriode which data should be fetched into this KostenPeriode object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
		/// <param name="contextToUse">Context to use for the fetch. If Null, it will use a new Context instance</param>
		/// <param name="excludedIncludedFields">The list of field to exclude or include from/in the fetch</param>
		/// <returns>true if succeeded, false otherwise</returns>
		private bool Fetch(System.Guid kostenPeriodeId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				IDao dao = CreateDAOInstance();
				// The key is written into the fields first, because FetchExisting reads which row
				// to load from the entity itself.
				base.Fields[(int)KostenPeriodeFieldIndex.KostenPeriodeId].ForcedCurrentValueWrite(kostenPeriodeId);


				dao.FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				// Success is judged by the field state, since FetchExisting leaves it other than
				// Fetched when no row matched.
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				OnFetchComplete();
			}
		}
		
		/// <summary> Creates the DAO instance for this type</summary>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateKostenPeriodeDAO();
		}

		/// <summary>Creates a new IEntityFactory instance which is capable of creating new instances of this entity.</summary>
		protected override IEntityFactory CreateEntityFactory()
		{
			return new KostenPeriodeEntityFactory();
		}


	#region Class Property Declarations



		/// <summary> Gets the relations object, which contains all relationobjects to other entities for this entity</summary>
		public static KostenPeriodeRelations Relations
		{
			get	{ return new KostenPeriodeRelations(); }
		}

		/// <summary>Gets a hashtable which stores custom properties (which are user defined in the LLBLGen Pro designer as extra info) per
		/// field definition. The keys of the table are the fieldnames, the values are per fieldname a hashtable with per custom property the
		/// value in string form. The value can be empty string, when the custom property is present but has no value. If a custom
		/// property is present in the table, it is ensured that the custom property was present in the LLBLGen Pro project.</summary>
		public static Dictionary<string, string> CustomProperties
		{
			get { return _customProperties;}
		}
		
		/// <summary>Gets the prefetch path element for the 'KostenPost' relation.</summary>
		public static IPrefetchPathElement PrefetchPathKostenPost
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.KostenPostCollection(), 
					(IEntityRelation)GetRelationsForField("KostenPost")[0], (int)ORMRAMING.EntityType.KostenPeriodeEntity, (int)ORMRAMING.EntityType.KostenPostEntity, 0, null, null, null, "KostenPost", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne);
			}
		}
		
		/// <summary>Gets the name of the Llblgen Framework of this persistent object. This is always LLBLGen Pro, but can be used in generic code.</summary>
		[System.Xml.Serialization.XmlIgnore()]
		[Browsable(false)]
		public override string LLBLGenProEntityName
		{
			get { return "KostenPeriodeEntity";}
		}
	
		/// <summary>Gets a hashtable which stores custom field properties (which are user defined in the LLBLGen Pro designer as extra info)
		/// per field. Per field a hashtable is available with per custom property name the value of that custom property as a string. The
		/// value can be empty string, when the custom property is present but has no value. If a custom
		/// property is present in the table, it is ensured that the custom property was present in the LLBLGen Pro project.</summary>
		public static Dictionary<string, Dictionary<string, string>> FieldsCustomProperties
		{
			get { return _fieldsCustomProperties;}
		}

		/// <summary>The KostenPeriodeId property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.KostenPeriodeId.<br/>Table field type characteristics (type, precision, scale, length): UniqueIdentifier, 0, 0, 16.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, true, false</remarks>
		public virtual System.Guid KostenPeriodeId
		{
			get { return (System.Guid)GetValue((int)KostenPeriodeFieldIndex.KostenPeriodeId, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.KostenPeriodeId, value, true);	}
		}

		/// <summary>The KostenPostId property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.KostenPostId.<br/>Table field type characteristics (type, precision, scale, length): UniqueIdentifier, 0, 0, 16.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Guid KostenPostId
		{
			get { return (System.Guid)GetValue((int)KostenPeriodeFieldIndex.KostenPostId, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.KostenPostId, value, true);	}
		}

		/// <summary>The FaseId property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.FaseId.<br/>Table field type characteristics (type, precision, scale, length): UniqueIdentifier, 0, 0, 16.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Guid> FaseId
		{
			get { return (System.Nullable<System.Guid>)GetValue((int)KostenPeriodeFieldIndex.FaseId, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.FaseId, value, true);	}
		}

		/// <summary>The StartjaarType property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.StartjaarType.<br/>Table field type characteristics (type, precision, scale, length): Int, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 StartjaarType
		{
			get { return (System.Int32)GetValue((int)KostenPeriodeFieldIndex.StartjaarType, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.StartjaarType, value, true);	}
		}

		/// <summary>The Startjaar property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.Startjaar.<br/>Table field type characteristics (type, precision, scale, length): TinyInt, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Int32> Startjaar
		{
			get { return (System.Nullable<System.Int32>)GetValue((int)KostenPeriodeFieldIndex.Startjaar, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.Startjaar, value, true);	}
		}

		/// <summary>The EindJaarType property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.EindJaarType.<br/>Table field type characteristics (type, precision, scale, length): Int, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 EindJaarType
		{
			get { return (System.Int32)GetValue((int)KostenPeriodeFieldIndex.EindJaarType, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.EindJaarType, value, true);	}
		}

		/// <summary>The Eindjaar property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.Eindjaar.<br/>Table field type characteristics (type, precision, scale, length): TinyInt, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Int32> Eindjaar
		{
			get { return (System.Nullable<System.Int32>)GetValue((int)KostenPeriodeFieldIndex.Eindjaar, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.Eindjaar, value, true);	}
		}

		/// <summary>The FreqType property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.FreqType.<br/>Table field type characteristics (type, precision, scale, length): Int, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 FreqType
		{
			get { return (System.Int32)GetValue((int)KostenPeriodeFieldIndex.FreqType, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.FreqType, value, true);	}
		}

		/// <summary>The FreqValue property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.FreqValue.<br/>Table field type characteristics (type, precision, scale, length): TinyInt, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Int32> FreqValue
		{
			get { return (System.Nullable<System.Int32>)GetValue((int)KostenPeriodeFieldIndex.FreqValue, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.FreqValue, value, true);	}
		}

		/// <summary>The BedragType property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.BedragType.<br/>Table field type characteristics (type, precision, scale, length): Int, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 BedragType
		{
			get { return (System.Int32)GetValue((int)KostenPeriodeFieldIndex.BedragType, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.BedragType, value, true);	}
		}

		/// <summary>The BedragEuro property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.BedragEuro.<br/>Table field type characteristics (type, precision, scale, length): Money, 19, 4, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Decimal> BedragEuro
		{
			get { return (System.Nullable<System.Decimal>)GetValue((int)KostenPeriodeFieldIndex.BedragEuro, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.BedragEuro, value, true);	}
		}

		/// <summary>The BedragAantal property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.BedragAantal.<br/>Table field type characteristics (type, precision, scale, length): Real, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Single> BedragAantal
		{
			get { return (System.Nullable<System.Single>)GetValue((int)KostenPeriodeFieldIndex.BedragAantal, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.BedragAantal, value, true);	}
		}

		/// <summary>The BedragEenheid property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.BedragEenheid.<br/>Table field type characteristics (type, precision, scale, length): NVarChar, 0, 0, 32.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String BedragEenheid
		{
			get { return (System.String)GetValue((int)KostenPeriodeFieldIndex.BedragEenheid, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.BedragEenheid, value, true);	}
		}

		/// <summary>The NcwcalcResult property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.NCWcalcResult.<br/>Table field type characteristics (type, precision, scale, length): Money, 19, 4, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Decimal NcwcalcResult
		{
			get { return (System.Decimal)GetValue((int)KostenPeriodeFieldIndex.NcwcalcResult, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.NcwcalcResult, value, true);	}
		}

		/// <summary>The AggregatieFormule property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.AggregatieFormule.<br/>Table field type characteristics (type, precision, scale, length): NVarChar, 0, 0, 1024.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String AggregatieFormule
		{
			get { return (System.String)GetValue((int)KostenPeriodeFieldIndex.AggregatieFormule, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.AggregatieFormule, value, true);	}
		}

		/// <summary>The Opmerking property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.Opmerking.<br/>Table field type characteristics (type, precision, scale, length): NVarChar, 0, 0, 512.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)KostenPeriodeFieldIndex.Opmerking, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.Opmerking, value, true);	}
		}

		/// <summary>The Saved property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.Saved.<br/>Table field type characteristics (type, precision, scale, length): DateTime, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.DateTime Saved
		{
			get { return (System.DateTime)GetValue((int)KostenPeriodeFieldIndex.Saved, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.Saved, value, true);	}
		}

		/// <summary>The KentalId property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.KentalId.<br/>Table field type characteristics (type, precision, scale, length): UniqueIdentifier, 0, 0, 16.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Guid> KentalId
		{
			get { return (System.Nullable<System.Guid>)GetValue((int)KostenPeriodeFieldIndex.KentalId, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.KentalId, value, true);	}
		}

		/// <summary>The KentalInfo property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.KentalInfo.<br/>Table field type characteristics (type, precision, scale, length): NVarChar, 0, 0, 512.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String KentalInfo
		{
			get { return (System.String)GetValue((int)KostenPeriodeFieldIndex.KentalInfo, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.KentalInfo, value, true);	}
		}

		/// <summary>The KentalApplied property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.KentalApplied.<br/>Table field type characteristics (type, precision, scale, length): DateTime, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.DateTime> KentalApplied
		{
			get { return (System.Nullable<System.DateTime>)GetValue((int)KostenPeriodeFieldIndex.KentalApplied, false); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.KentalApplied, value, true);	}
		}

		/// <summary>The NcwcalcResultType property of the Entity KostenPeriode<br/><br/></summary>
		/// <remarks>Mapped on column KostenPeriode.NCWcalcResultType.<br/>Table field type characteristics (type, precision, scale, length): Int, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 NcwcalcResultType
		{
			get { return (System.Int32)GetValue((int)KostenPeriodeFieldIndex.NcwcalcResultType, true); }
			set	{ SetValue((int)KostenPeriodeFieldIndex.NcwcalcResultType, value, true);	}
		}

		/// <summary>Gets / sets related entity of type 'KostenPostEntity' which has to be set using a fetch action earlier. If no related entity is set for this property, null is returned..<br/>Setting this property will synchronize the related entity's relation represented by this property with the opposite relation, so it is not necessary to do that seperately.<br/></summary>
		[System.ComponentModel.Browsable(false)]
		public virtual KostenPostEntity KostenPost
		{
			get { return GetSingleKostenPost(false); }
			set
			{
				if(this.IsDeserializing)
				{
					SetupSyncKostenPost(value);
				}
				else
				{
					// Assigning the same post again does nothing; otherwise the post itself links
					// or unlinks this period, which keeps both sides of the relation in step.
					if(_kostenPost != value)
					{
						if(value != null)
						{
							value.SetRelatedEntity(this, "KostenPeriode");
						}
						else
						{
							if(_kostenPost!=null)
							{
								_kostenPost.UnsetRelatedEntity(this, "KostenPeriode");
							}

						}
					}
				}
			}
		}
		
		/// <summary>Gets / sets a value indicating whether the related entity of type 'KostenPostEntity' should always be fetched from the database,
		/// when a new fetch is done. If set to false, the related entity is only fetched when the FK value changes.</summary>
		[Browsable(false)]
		public bool AlwaysFetchKostenPost
		{
			get { return _alwaysFetchKostenPost; }
			set	{ _alwaysFetchKostenPost = value; }
		}
	
		/// <summary>Gets / sets a value indicating whether the property related entity of type 'KostenPostEntity' is already fetched.</summary>
		[Browsable(false)]
		public bool AlreadyFetchedKostenPost
		{
			get { return _alreadyFetchedKostenPost;	}
			set {
					// Clearing the flag after a fetch also drops the loaded post, so it is fetched
					// again on the next read.
					if(_alreadyFetchedKostenPost && !value)
					{
						this.KostenPost = null;
					}
					
					_alreadyFetchedKostenPost = value;
				}
		}

		/// <summary>Gets / sets whether related entities returned as properties when the related entity was not found,
		/// will return a new instance (when true) or NULL (when false).</summary>
		[Browsable(false)]
		public bool KostenPostReturnsNewIfNotFound
		{
			get { return _kostenPostReturnsNewIfNotFound; }
			set { _kostenPostReturnsNewIfNotFound = value; }	
		}



		/// <summary>Names of the members of this entity type</summary>
		public static class MemberNames			
		{
			/// <summary>Member name KostenPost</summary>
			public static readonly string KostenPost = "KostenPost";
		}
	#endregion
		#endregion

		#region Custom Code

		/// <summary>
		/// Startjaar 1ste uitgave.
		/// </summary>
		/// <returns></returns>
		public int NazorgjaarEersteUitgave()
		{
            return NazorgjaarEersteUitgave(KostenPost.GetSettingFinancieel().AanvangsjaarNcwcalc);
        }

        public FaseEntity GetFase()
        {
            // The phase is looked up only among the phases of the phasing setting that applies to
            // the cost post now; FaseId must have a value, or .Value throws.
            FaseEntity fe = GetSettingFaseringConcreet().Fase.GetById(this.FaseId.Value);

            // The lookup failed, so the phase is fetched from the database only to build a clearer
            // message: either the id no longer exists, or the phase belongs to another phasing
            // setting than the one the post now falls under.
            if (fe == null)
            {
                FaseEntity f = new FaseEntity(this.FaseId.Value);
                string err = string.Format("Kostenpost '{0}' heeft een kostenperiode met FaseId {1}. ", KostenPost.KostenGroep.GetFullName() + ">" + KostenPost.Naam, this.FaseId);
                // A fetch that finds nothing leaves the entity marked new, which is how a missing
                // FaseId is told apart from a phase of another setting.
                if (f == null || f.IsNew)
                    throw new Exception(err + "Een dergelijke FaseId bestaat echter niet (meer) in de database!");

                throw new Exception(err + "Die fase (naam: '" + f.Naam + "') hoort bij '" + f.SettingFasering.ToString() + "', terwijl de kostenpost momenteel is ingedeeld onder '" + GetSettingFaseringConcreet().ToString() + "'. Verplaats de kostenpost naar een kostengroep waar '" + f.SettingFasering.ToString() + "' geldt.");
            }

            return fe;
        }

        public int NazorgjaarEersteUitgave(int aanvangsjaarNcwcalc)
        {
            int jaarWaarde;
            enmJaarType jaarType;
            // Phased posts take their start year from the phase, not from Startjaar, and read the
            // year type from the phasing setting of that phase.
            if (KostenPost.IsGefaseerd)
            {
                jaarWaarde = GetFase().NazorgjaarStart;
                jaarType = (enmJaarType)GetFase().SettingFasering.StartjaarType;
            }
            else if (KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost)
            {
                jaarWaarde = 1;
                jaarType = enmJaarType.nazorgjaar;
            }
            else
            {
                // Without a start year the first year cannot be worked out, so this throws instead
                // of returning a default.
                if (!Startjaar.HasValue)
                    throw new RnBExceptionOverig("'" + ToString() + "' heeft geen waarde voor startjaar");
                jaarWaarde = Startjaar.Value;
                jaarType = (enmJaarType)StartjaarType;
            }

            switch (jaarType)
            {
                case enmJaarType.nazorgjaar:
                    return jaarWaarde;
                case enmJaarType.kalenderjaar:
                    // A calendar year is turned into an aftercare year counted from 1 at the start
                    // year of the present-value calculation: with start year 2010, calendar year
                    // 2012 gives 2012 - 2010 + 1 = 3.
                    return jaarWaarde - aanvangsjaarNcwcalc + 1;
                default:
                    throw new RnBExceptionOverig("Onbekende conditie");
            }
        }

		/// <summary>
		/// Net als <see cref="NazorgjaarEersteUitgave()"/>, maar werkt wel voor de L&amp;EI posten die sowieso en bij aanvang uitgaves doen.
		/// </summary>
		/// <returns></returns>
		public int NazorgjaarLaatsteUitgave()
		{
			return NazorgjaarLaatsteUitgave(KostenPost.GetSettingFinancieel().AanvangsjaarNcwcalc);
		}

		/// <summary>
		/// Net als <see cref="NazorgjaarEersteUitgave()"/>, maar werkt wel voor de L&amp;EI posten die sowieso en bij aanvang uitgaves doen.
		/// </summary>
		/// <param name="aanvangsjaarNcwcalc"> </param><returns></returns>
		public int NazorgjaarLaatsteUitgave(int aanvangsjaarNcwcalc)
		{
			int jaarWaarde=0;
			enmJaarType jaarType;
			if (KostenPost.IsGefaseerd)
			{
				// A one-off cost at the start of a phased post has its last year equal to its
				// first year, so the phase end year is not used here.
				if (FreqType == (int)enmFreqType.eenmalig)
				{
					jaarWaarde = NazorgjaarEersteUitgave(aanvangsjaarNcwcalc);
					jaarType = enmJaarType.nazorgjaar;
				}
				else
				{
					jaarType = (enmJaarType)GetFase().SettingFasering.StartjaarType;
					jaarWaarde = GetFase().NazorgjaarEind;
				}
			}
			else if (KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost)
				jaarType = enmJaarType.eeuwigdurend;
			else if (FreqType == (int)enmFreqType.eenmalig)
			{
				jaarWaarde = NazorgjaarEersteUitgave(aanvangsjaarNcwcalc);
				jaarType = enmJaarType.nazorgjaar;
			}
			else
			{
				jaarType = (enmJaarType)EindJaarType;
				// Eindjaar is read only for a period that ends; it throws when the end year type
				// is not eeuwigdurend and Eindjaar is null, which ValideerEindJaar reports as invalid
				// beforehand.
				if (jaarType != enmJaarType.eeuwigdurend)
					jaarWaarde = Eindjaar.Value;
			}

			switch (jaarType)
			{
				case enmJaarType.nazorgjaar:
					return jaarWaarde;
				case enmJaarType.kalenderjaar:
					// Same conversion as in NazorgjaarEersteUitgave: with start year 2010,
					// calendar year 2030 gives aftercare year 21.
					return jaarWaarde - aanvangsjaarNcwcalc + 1;
				case enmJaarType.eeuwigdurend:
					// A period that never ends is counted as running up to aftercare year 500, the
					// same limit that ValideerStartJaar and ValideerEindJaar reject values above.
					return Common.ONEINDIGwaarde; //in rekentechnische zin in de nabije toekomst: jaar 500
				default:
					throw new RnBExceptionOverig("Onbekende conditie");
			}
		}

		/// <summary>
		/// Controleert of alle velden binnen deze kostenpost correct zijn ingevuld.
		/// </summary>
		/// <returns></returns>
		public bool ValideerInvoer()
		{
			// The checks run in this order and stop at the first failure; the year checks can
			// throw when Startjaar or Eindjaar are missing, so the earlier checks come first.
			return ValideerPrijsperkeer() && ValideerPeriodiciteit() && ValideerStartJaar() && ValideerEindJaar();
		}

		public bool ValideerPrijsperkeer()
		{
			// Posts of type aggregatiePost and ncwPost have no amount of their own to check, so
			// they always pass.
			if (KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost || KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
				return true;
			bool valid = true;
			switch ((enmBedragType)BedragType)
			{
				case enmBedragType.pereenheid:
				case enmBedragType.alsPerc:
					// Relative amounts and amounts per unit need both a quantity and a price; only
					// a fixed amount (vastbedrag) needs just the price.
					if (BedragAantal == null || BedragEuro == null)
						valid = false;
					break;
				case enmBedragType.vastbedrag:
					if (BedragEuro == null)
						valid = false;
					break;
				case enmBedragType.onbekend:
					valid = false;
					break;
				default:
					valid = false;
					// An unknown amount type is not reported as merely invalid but stops with an
					// exception.
					throw new RnBExceptionOverig("Onbekende conditie BedragType");
			}
			return valid;
		}
		
		public bool ValideerPeriodiciteit()
		{
			if (KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost || KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
				return true;
			bool valid = true;
			switch ((enmFreqType)FreqType)
			{
				case enmFreqType.jaarperkeer:
				case enmFreqType.keerperjaar:
					// A repeating frequency needs a positive count; null or zero is invalid, as
					// zero would divide by zero in Periodiciteit.
					if (FreqValue == null)
						valid = false;
					else if (FreqValue <= 0)
						valid = false;
					break;
				case enmFreqType.eenmalig:
					// A one-off cost at the start needs either a phase or a start year to know
					// when it falls.
					if (!(FaseId.HasValue || Startjaar.HasValue))
						valid = false;
					break;
				case enmFreqType.onbekend:
					valid = false;
					break;
				default:
					valid = false;
					// An unknown frequency type stops with an exception instead of returning
					// false.
					throw new RnBExceptionOverig("Onbekende conditie Periodiciteit");
			}
			return valid;
		}

		public bool ValideerStartJaar()
		{
			if (KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost || KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
				return true;
			bool valid = true;
			// Only unphased posts need an entered start year; phased posts take it from the phase.
			if (!KostenPost.IsGefaseerd)
			{
				if (Startjaar == null)
					valid = false;
			}
			// The first year must lie within the 500-year horizon used for periods that never end;
			// this is checked only once the start year is known, since NazorgjaarEersteUitgave
			// throws without one.
			if (valid && NazorgjaarEersteUitgave() > Common.ONEINDIGwaarde)
				valid = false;
			return valid;
		}

		public bool ValideerEindJaar()
		{
			if (KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost || KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
				return true;
			// A period that never ends needs no end year.
			if (EindJaarType == (int)enmJaarType.eeuwigdurend)
				return true;
			bool valid = true;
			// Unphased repeating periods need an entered end year; one-off costs at the start use
			// their start year as end year.
			if (!KostenPost.IsGefaseerd && FreqType != (int)enmFreqType.eenmalig)
			{
				if (Eindjaar == null)
					valid = false;
			}
			// The last year must also lie within the 500-year horizon; a value of exactly 500
			// still passes.
			if (valid && NazorgjaarLaatsteUitgave() > Common.ONEINDIGwaarde)
				valid = false;
			return valid;
		}

		/// <summary>
		/// Bedrag dat kostenpost met deze periode kost op het NCW moment
		/// </summary>
		public decimal PrijsPerKeer
		{
			get
			{
				// An incomplete amount gives 0 instead of throwing, so totals can still be shown
				// while input is missing.
				if (!ValideerPrijsperkeer())
					return 0;
				switch ((enmBedragType)BedragType)
				{
					case enmBedragType.alsPerc:
						// BedragAantal is a percentage here: 25 of €400 gives 0.25 × 400 = €100.
						return ((decimal)BedragAantal.Value / 100) * BedragEuro.Value;
					case enmBedragType.pereenheid:
						// Quantity times unit price: 12.5 units at €8 gives €100.
						return (decimal)BedragAantal.Value * BedragEuro.Value;
					case enmBedragType.vastbedrag:
						return BedragEuro.Value;
					default:
						throw new NotImplementedException();
				}
			}
		}

		public decimal PrijsPerKeerInclSamenloop
		{
			get
			{
				// Samenloop is a percentage taken off the price: with Samenloop 20, €100 becomes
				// 100 × (1 - 0.20) = €80.
				return PrijsPerKeer * (1 - (decimal)KostenPost.Samenloop / 100);
			}
		}

		public float Periodiciteit
		{
			get
			{
				switch ((enmFreqType)FreqType)
				{
					case enmFreqType.eenmalig:
						// A one-off cost is given the same 500 used elsewhere for a period that
						// never ends.
						return Common.ONEINDIGwaarde; //eeuwig
					case enmFreqType.keerperjaar:
						return FreqValue.Value;
					// Once every X years gives 1/X times per year: every 4 years gives 0.25.
					case enmFreqType.jaarperkeer:
						if (FreqValue.HasValue)
							return (float)(1.0 / FreqValue);
						else
							return float.PositiveInfinity;
					case enmFreqType.onbekend:
					default:
						return 0;
				}
			}
		}

		public string FrequentieText
		{
			get
			{
				return Common.GetFrequencyText((enmFreqType)FreqType, FreqValue);
			}
		}

		public string PrijsPerKeerText
		{
			get
			{
				return string.Format("€ {0:#,##0.00}", PrijsPerKeer);
			}
		}

		public string StartjaarIngevoerdText
		{
			get
			{
				if (Startjaar == null)
					return "...";
				else
					return Startjaar.ToString();
			}
		}
		public string StartjaarTextRap(enmJaarTypeRapportage jaarTypeRapportage)
		{
			// Without a phase the text depends on how the start year was entered; with a phase it
			// always comes from the phase's start year.
			if (!FaseId.HasValue)
			{
				switch (jaarTypeRapportage)
				{
					case enmJaarTypeRapportage.conformInvoer:
						return StartjaarIngevoerdText;
					case enmJaarTypeRapportage.kalenderjaar:
						if (StartjaarType == (int)enmJaarType.kalenderjaar)
							return StartjaarIngevoerdText;
						else
							return (KostenPost.GetSettingFinancieel().AanvangsjaarNcwcalc + NazorgjaarEersteUitgave() - 1).ToString();
					case enmJaarTypeRapportage.nazorgjaar:
						if (StartjaarType == (int)enmJaarType.kalenderjaar)
							return NazorgjaarEersteUitgave().ToString();
						else
							return StartjaarIngevoerdText;
					case enmJaarTypeRapportage.zowelNazJrAlsKalJr:
						throw new NotImplementedException();
					default:
						throw new NotImplementedException();
				}
			}

			switch (jaarTypeRapportage)
			{
				case enmJaarTypeRapportage.kalenderjaar:
					// Phase start is an aftercare year; with start year 2010 and phase start 5
					// this shows 2014.
					return (KostenPost.GetSettingFinancieel().AanvangsjaarNcwcalc + GetFase().NazorgjaarStart - 1).ToString();
				case enmJaarTypeRapportage.nazorgjaar:
				case enmJaarTypeRapportage.conformInvoer:
					return GetFase().NazorgjaarStart.ToString();
				default:
					throw new NotImplementedException();
			}
		}

		public string EindjaarTextRap(enmJaarTypeRapportage jaarTypeRapportage)
		{
			if (!FaseId.HasValue)
			{
				// A period that never ends shows the infinity sign whatever report type is asked
				// for.
				if (EindJaarType == (int)enmJaarType.eeuwigdurend)
					return "∞";
				switch (jaarTypeRapportage)
				{
					case enmJaarTypeRapportage.conformInvoer:
						return EindjaarIngevoerdText;
					case enmJaarTypeRapportage.kalenderjaar:
						if (EindJaarType == (int)enmJaarType.kalenderjaar)
							return EindjaarIngevoerdText;
						else
							return (KostenPost.GetSettingFinancieel().AanvangsjaarNcwcalc + NazorgjaarLaatsteUitgave() - 1).ToString();
					case enmJaarTypeRapportage.nazorgjaar:
						if (EindJaarType == (int)enmJaarType.kalenderjaar)
							return NazorgjaarLaatsteUitgave().ToString();
						else
							return EindjaarIngevoerdText;
					case enmJaarTypeRapportage.zowelNazJrAlsKalJr:
						throw new NotImplementedException();
					default:
						throw new NotImplementedException();
				}
			}
			else
			{
				// A phase ending in year 500 runs forever in the calculation, so it is shown as
				// infinity instead of a year.
				if (GetFase().NazorgjaarEind == Common.ONEINDIGwaarde) //eindig geen "oneindig jaar" Fase
					return "∞";

				switch (jaarTypeRapportage)
				{
					case enmJaarTypeRapportage.kalenderjaar:
						// Phase end is an aftercare year; with start year 2010 and phase end 20
						// this shows 2029.
						return (KostenPost.GetSettingFinancieel().AanvangsjaarNcwcalc + GetFase().NazorgjaarEind - 1).ToString();
					case enmJaarTypeRapportage.nazorgjaar:
					case enmJaarTypeRapportage.conformInvoer:
						return GetFase().NazorgjaarEind.ToString();
					default:
						throw new NotImplementedException();
				}

			}
		}

		public string EindjaarIngevoerdText
		{
			get
			{
				if (EindJaarType == (int)enmJaarType.eeuwigdurend)
					return "∞";
				if (Eindjaar == null)
					return "...";
				else
					return Eindjaar.ToString();
			}
		}

		public string PeriodeText
		{
			get
			{
				if (!FaseId.HasValue)
				{
					if (Startjaar != null)
					{
						// A calendar start year stands alone, while an aftercare start year gets
						// the word "jaar" before it.
						if (EindJaarType == (int)enmJaarType.eeuwigdurend)
						{
							if (StartjaarType == (int)enmJaarType.kalenderjaar)
								return string.Format("{0} - {1}", Startjaar, "∞");
							return string.Format("jaar {0} - {1}", Startjaar, "∞");
						}
						else if (Eindjaar != null)
						{
							// A period of a single year is shown as one year instead of a range.
							if (Eindjaar == Startjaar)
								return string.Format("jaar {0}", Startjaar);
							return string.Format("{0} t/m {1}", Startjaar, Eindjaar);
						}
						// A missing end or start year is shown as a question mark, so half-filled
						// input still gives readable text.
						return string.Format("{0} t/m ?", Startjaar);
					}
					else if (Eindjaar != null)
						return string.Format("? t/m {0}", Eindjaar);
					else
						return "";
				}
				return GetFase().Naam;
			}
		}

		public string NCWCalcResultText
		{
			get
			{
				// The amount is shown only for a successful calculation; any other result type
				// shows an error text.
				if (this.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol)
					return string.Format("€ {0:#,##0.00}", this.NcwcalcResult);
				else
					return "Fout bij berekening";
			}
		}

		public SettingFinancieelEntity GetSettingFinancieel()
		{
			return KostenPost.GetSettingFinancieel();
		}

		public SettingFaseringEntity GetSettingFaseringConcreet()
		{
			return KostenPost.GetSettingFaseringConcreet();
		}
		public string Naam
		{
			get
			{
				// A post of type ncwPost has no period of its own, so only the post name is
				// used.
				if (KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
					return KostenPost.Naam;
				if (FaseId.HasValue)
					return KostenPost.Naam + " (" + GetFase().ToString() + ")";
				else
					return KostenPost.Naam + " (" + StartjaarIngevoerdText + "-" + EindjaarIngevoerdText + ")";
			}
		}

		/// <summary>
		/// This hides object.ToString with new, so calls made through an object or base class
		/// reference do not reach this text.
		/// </summary>
		public new string ToString()
		{
			if (KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost)
				return KostenPost.ToString();
			if (FaseId.HasValue)
				return KostenPost.ToString() + " (" + GetFase().ToString() + ")";
			else
				return KostenPost.ToString() + " (" + StartjaarIngevoerdText + "-" + EindjaarIngevoerdText + ")";
		}

		public string UserFriendlyTypeName
		{
			get { return "Kostenperiode"; }
		}

		public int SortNr
		{
			get
			{
				// Unphased periods all sort as 1; phased periods follow the order of their phase.
				if (!FaseId.HasValue)
					return 1;
				else
					return GetFase().SortNr;
			}
			set
			{
				// The sort order comes from the phase and cannot be set.
				throw new RnBExceptionOverig("SortNr is readonly voor kostenperiodes");
			}
		}

		public Guid? NcwRunId
		{
			get { return m_ncwRunId; }
			set { m_ncwRunId = value; }
		}

		public enmNCWcalcResultType NcwCalcResultTypeST
		{
			get { return (enmNCWcalcResultType)this.NcwcalcResultType; }
		}

		public decimal? NcwCalcResultRel
		{
			get
			{
				KostenGroepEntity project = KostenPost.GetProject();
				// The share is given only when the project total was calculated and is not zero,
				// so division by zero cannot happen.
				if (project.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol && project.NcwcalcResult != 0)
					return this.NcwcalcResult / project.NcwcalcResult * 100;
				else
					return null;
			}
		}

		public string NcwCalcResultRelText
		{
			get
			{
				if (NcwCalcResultRel.HasValue)
					return string.Format("{0:#0.0}%", NcwCalcResultRel);
				else
					return "";
			}
		}

		public CollectionClasses.KostenPostCollection DeelKostenposten
		{
			get { return m_deelKostenposten; }
			set { m_deelKostenposten = value; }
		}

		public ORM.CustomClasses.CashflowIncidentcollectie CashflowIncidenten
		{
			get { return m_cashflowIncidenten; }
			set { m_cashflowIncidenten = value; }
		}

		/// <summary>
		/// Marks the entity as new and every field as changed, so the next save inserts all fields
		/// as a new row.
		/// </summary>
		public void MarkeerTreeAsNew()
		{
			this.IsNew = true;
			for (int i = 0; i < Fields.Count; ++i)
				this.Fields[i].IsChanged = true;
		}

		/// <summary>
		/// Adds the amounts for one aftercare year to the running totals passed in by the caller,
		/// so it can be called for several periods in turn.
		/// </summary>
		public bool GetCashflowTotaal(double nazorgJaar, ref decimal jaarBedragPPinvoer, ref decimal jaarBedragPPjaarVanUitgave, ref decimal jaarBedragPPjaarAanvangNazorg, ref int aantalKeer)
		{
			// Returns false without changing the totals when no incidents are loaded or none fall
			// in the given year.
			if (CashflowIncidenten == null)
				return false; //Denk aan niet gemarkeerde records, die hebben geen collectie maar een NULL! De caller moet zelf ophalen dan!
			ORM.CustomClasses.CashflowIncident incident = CashflowIncidenten.GetCashflowIncidentByNazorgJaar(nazorgJaar);
			if (incident == null)
				return false;
			jaarBedragPPinvoer += incident.JaarBedragPPinvoer;
			jaarBedragPPjaarVanUitgave += incident.JaarBedragPPjaarVanUitgave;
			jaarBedragPPjaarAanvangNazorg += incident.JaarBedragPPaanvangNazorg;
			aantalKeer += incident.AantalKeerInJaar;
			return true;
		}
		#region Member variables

		private Guid? m_ncwRunId;

		private CollectionClasses.KostenPostCollection m_deelKostenposten;

		private ORM.CustomClasses.CashflowIncidentcollectie m_cashflowIncidenten;

		#endregion
		#endregion
	}
}
