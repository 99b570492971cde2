using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using System.Text;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.HelperClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;
using ORMRAMING.CollectionClasses;


namespace ORMRAMING.EntityClasses
{
	/// <summary>
	/// Entity class which represents the entity 'KostenGroep'.<br/><br/></summary>
	[Serializable]
	public class KostenGroepEntity : CommonEntityBase, ISerializable, IKostengroepChild, RnBCommon.IGroupChild, RnBCommon.ISortNr, RnBCommon.ISaved, RnBCommon.INCWResult, RnBCommon.IVergrendelbaar
	{
		private ORMRAMING.CollectionClasses.KostenGroepCollection _kostenGroepChildren;
		private bool	_alwaysFetchKostenGroepChildren, _alreadyFetchedKostenGroepChildren;
		private ORMRAMING.CollectionClasses.KostenPostCollection _kostenPost;
		private bool	_alwaysFetchKostenPost, _alreadyFetchedKostenPost;
		private ORMRAMING.CollectionClasses.SettingAlgemeenCollection _settingAlgemeen;
		private bool	_alwaysFetchSettingAlgemeen, _alreadyFetchedSettingAlgemeen;
		private ORMRAMING.CollectionClasses.SettingFaseringCollection _settingFasering;
		private bool	_alwaysFetchSettingFasering, _alreadyFetchedSettingFasering;
		private ORMRAMING.CollectionClasses.SettingFinancieelCollection _settingFinancieel;
		private bool	_alwaysFetchSettingFinancieel, _alreadyFetchedSettingFinancieel;
		private KostenGroepEntity _kostenGroepParent;
		private bool	_alwaysFetchKostenGroepParent, _alreadyFetchedKostenGroepParent, _kostenGroepParentReturnsNewIfNotFound;

		private static Dictionary<string, string> _customProperties;
		private static Dictionary<string, Dictionary<string, string>> _fieldsCustomProperties;

		#region
		private bool m_sessieOntgrendeld = false;
  
		private Guid? m_ncwRunId;
				
		private bool m_isAlGeladen = false;
		#endregion
		
		/// <summary>All names of properties mapped onto a field of this entity which are of type EntityCollection. This can be used for looping over members</summary>
		public static class MemberNames
		{
			/// <summary>Member name KostenGroepParent</summary>
			public static readonly string KostenGroepParent = "KostenGroepParent";
			/// <summary>Member name KostenGroepChildren</summary>
			public static readonly string KostenGroepChildren = "KostenGroepChildren";
			/// <summary>Member name KostenPost</summary>
			public static readonly string KostenPost = "KostenPost";
			/// <summary>Member name SettingAlgemeen</summary>
			public static readonly string SettingAlgemeen = "SettingAlgemeen";
			/// <summary>Member name SettingFasering</summary>
			public static readonly string SettingFasering = "SettingFasering";
			/// <summary>Member name SettingFinancieel</summary>
			public static readonly string SettingFinancieel = "SettingFinancieel";
		}




		/// <summary> Static CTor for setting up custom property hashtables. Is executed before the first instance of this entity class or derived classes is constructed. </summary>
		static KostenGroepEntity()
		{
			SetupCustomPropertyHashtables();
		}

		/// <summary> CTor</summary>
		public KostenGroepEntity() : base()
		{
			InitClassEmpty(null);
		}

		/// <summary> CTor</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		public KostenGroepEntity(System.Guid kostenGroepId)
		{
			InitClassFetch(kostenGroepId, null, null);
		}
		
		/// <summary> CTor</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for this fetch</param>
		public KostenGroepEntity(System.Guid kostenGroepId, IPrefetchPath prefetchPathToUse)
		{
			InitClassFetch(kostenGroepId, null, prefetchPathToUse);
		}

		/// <summary> CTor</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="validator">The validator object for this KostenGroepEntity</param>
		public KostenGroepEntity(System.Guid kostenGroepId, IValidator validator)
		{
			InitClassFetch(kostenGroepId, validator, null);
		}
		
		/// <summary> Protected CTor for deserialization</summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected KostenGroepEntity(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			_kostenGroepChildren = (ORMRAMING.CollectionClasses.KostenGroepCollection)info.GetValue("_kostenGroepChildren", typeof(ORMRAMING.CollectionClasses.KostenGroepCollection));
			_alwaysFetchKostenGroepChildren = info.GetBoolean("_alwaysFetchKostenGroepChildren");
			_alreadyFetchedKostenGroepChildren = info.GetBoolean("_alreadyFetchedKostenGroepChildren");

			_kostenPost = (ORMRAMING.CollectionClasses.KostenPostCollection)info.GetValue("_kostenPost", typeof(ORMRAMING.CollectionClasses.KostenPostCollection));
			_alwaysFetchKostenPost = info.GetBoolean("_alwaysFetchKostenPost");
			_alreadyFetchedKostenPost = info.GetBoolean("_alreadyFetchedKostenPost");

			_settingAlgemeen = (ORMRAMING.CollectionClasses.SettingAlgemeenCollection)info.GetValue("_settingAlgemeen", typeof(ORMRAMING.CollectionClasses.SettingAlgemeenCollection));
			_alwaysFetchSettingAlgemeen = info.GetBoolean("_alwaysFetchSettingAlgemeen");
			_alreadyFetchedSettingAlgemeen = info.GetBoolean("_alreadyFetchedSettingAlgemeen");

			_settingFasering = (ORMRAMING.CollectionClasses.SettingFaseringCollection)info.GetValue("_settingFasering", typeof(ORMRAMING.CollectionClasses.SettingFaseringCollection));
			_alwaysFetchSettingFasering = info.GetBoolean("_alwaysFetchSettingFasering");
			_alreadyFetchedSettingFasering = info.GetBoolean("_alreadyFetchedSettingFasering");

			_settingFinancieel = (ORMRAMING.CollectionClasses.SettingFinancieelCollection)info.GetValue("_settingFinancieel", typeof(ORMRAMING.CollectionClasses.SettingFinancieelCollection));
			_alwaysFetchSettingFinancieel = info.GetBoolean("_alwaysFetchSettingFinancieel");
			_alreadyFetchedSettingFinancieel = info.GetBoolean("_alreadyFetchedSettingFinancieel");
			_kostenGroepParent = (KostenGroepEntity)info.GetValue("_kostenGroepParent", typeof(KostenGroepEntity));
			if(_kostenGroepParent!=null)
			{
				_kostenGroepParent.AfterSave += new EventHandler(OnEntityAfterSave);
			}
			_kostenGroepParentReturnsNewIfNotFound = info.GetBoolean("_kostenGroepParentReturnsNewIfNotFound");
			_alwaysFetchKostenGroepParent = info.GetBoolean("_alwaysFetchKostenGroepParent");
			_alreadyFetchedKostenGroepParent = info.GetBoolean("_alreadyFetchedKostenGroepParent");

			base.FixupDeserialization(FieldInfoProviderSingleton.GetInstance(), PersistenceInfoProviderSingleton.GetInstance());
		}

		/// <summary>Performs the desync setup when a FK field has been set. Which means the referenced entity (if currently in memory) will be desynced. This method is called from within SetRelatedEntity() and should call PerformDesyncSetupFKSetPreProcess/PostProcess.</summary>
		/// <param name="fieldIndex">Index of the field which represents the FK in this entity.</param>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			KostenGroepFieldIndex fkFieldIndex = (KostenGroepFieldIndex)fieldIndex;
			switch(fkFieldIndex)
			{
				case KostenGroepFieldIndex.KostenGroepParentId:
					DesetupSyncKostenGroepParent(true, false);
					_alreadyFetchedKostenGroepParent = false;
					break;
				default:
					base.PerformDesyncSetupFKFieldChange(fieldIndex);
					break;
			}
		}



		/// <summary>Returns the IInheritanceInfoProvider instance for the hierarchy this entity is in.</summary>
		protected override IInheritanceInfoProvider GetInheritanceInfoProvider()
		{
			return InheritanceInfoProviderSingleton.GetInstance();
		}

		/// <summary> Re-establishes the related entities for deserialization</summary>
		protected override void PostReadXmlFixups()
		{
			_alreadyFetchedKostenGroepChildren = (_kostenGroepChildren.Count > 0);
			_alreadyFetchedKostenPost = (_kostenPost.Count > 0);
			_alreadyFetchedSettingAlgemeen = (_settingAlgemeen.Count > 0);
			_alreadyFetchedSettingFasering = (_settingFasering.Count > 0);
			_alreadyFetchedSettingFinancieel = (_settingFinancieel.Count > 0);
			_alreadyFetchedKostenGroepParent = (_kostenGroepParent != null);
		}


		/// <summary>Returns a new IEntityRelation object, against the passed entity rel list, which represents a relation to a referenced entity of this entity object. </summary>
		/// <param name="fieldName">Name of the field of this entity to get the relation object for</param>
		/// <returns></returns>
		public override RelationCollection GetRelationsForFieldOfType(string fieldName)
		{
			return GetRelationsForField(fieldName);
		}
				
		/// <summary>Returns a new RelationCollection object, against the passed entity rel list, which contains all relations available to a referenced entity of this entity object. </summary>
		/// <param name="fieldName">Name of the field of this entity to get the relations object for</param>
		/// <returns></returns>
		public static RelationCollection GetRelationsForField(string fieldName)
		{
			RelationCollection toReturn = new RelationCollection();
			switch(fieldName)
			{
				case "KostenGroepParent":
					toReturn.Add(Relations.KostenGroepEntityUsingKostenGroepIdKostenGroepParentId);
					break;

				case "KostenGroepChildren":
					toReturn.Add(Relations.KostenGroepEntityUsingKostenGroepParentId);
					break;
				case "KostenPost":
					toReturn.Add(Relations.KostenPostEntityUsingKostenGroepId);
					break;
				case "SettingAlgemeen":
					toReturn.Add(Relations.SettingAlgemeenEntityUsingKostenGroepId);
					break;
				case "SettingFasering":
					toReturn.Add(Relations.SettingFaseringEntityUsingKostenGroepId);
					break;
				case "SettingFinancieel":
					toReturn.Add(Relations.SettingFinancieelEntityUsingKostenGroepId);
					break;
				default:
					break;
			}
			return toReturn;
		}


#if !CF && !SILVERLIGHT && !WINDOWS_PHONE
		/// <summary> Gets the object data to serialize (it adds the attribute values of the non-inherited entity to serialize</summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{

			info.AddValue("_kostenGroepChildren", (!this.MarkedForDeletion?_kostenGroepChildren:null));
			info.AddValue("_alwaysFetchKostenGroepChildren", _alwaysFetchKostenGroepChildren);
			info.AddValue("_alreadyFetchedKostenGroepChildren", _alreadyFetchedKostenGroepChildren);
			info.AddValue("_kostenPost", (!this.MarkedForDeletion?_kostenPost:null));
			info.AddValue("_alwaysFetchKostenPost", _alwaysFetchKostenPost);
			info.AddValue("_alreadyFetchedKostenPost", _alreadyFetchedKostenPost);
			info.AddValue("_settingAlgemeen", (!this.MarkedForDeletion?_settingAlgemeen:null));
			info.AddValue("_alwaysFetchSettingAlgemeen", _alwaysFetchSettingAlgemeen);
			info.AddValue("_alreadyFetchedSettingAlgemeen", _alreadyFetchedSettingAlgemeen);
			info.AddValue("_settingFasering", (!this.MarkedForDeletion?_settingFasering:null));
			info.AddValue("_alwaysFetchSettingFasering", _alwaysFetchSettingFasering);
			info.AddValue("_alreadyFetchedSettingFasering", _alreadyFetchedSettingFasering);
			info.AddValue("_settingFinancieel", (!this.MarkedForDeletion?_settingFinancieel:null));
			info.AddValue("_alwaysFetchSettingFinancieel", _alwaysFetchSettingFinancieel);
			info.AddValue("_alreadyFetchedSettingFinancieel", _alreadyFetchedSettingFinancieel);
			info.AddValue("_kostenGroepParent", (!this.MarkedForDeletion?_kostenGroepParent:null));
			info.AddValue("_kostenGroepParentReturnsNewIfNotFound", _kostenGroepParentReturnsNewIfNotFound);
			info.AddValue("_alwaysFetchKostenGroepParent", _alwaysFetchKostenGroepParent);
			info.AddValue("_alreadyFetchedKostenGroepParent", _alreadyFetchedKostenGroepParent);

			base.GetObjectData(info, context);
		}
#endif


		/// <summary> Sets the related entity property to the entity specified. If the property is a collection, it will add the entity specified to that collection.</summary>
		/// <remarks>Used by prefetch path logic.</remarks>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="entity">Entity to set as a related entity.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntityProperty(string propertyName, IEntity entity)
		{
			switch(propertyName)
			{
				case "KostenGroepParent":
					_alreadyFetchedKostenGroepParent = true;
					this.KostenGroepParent = (KostenGroepEntity)entity;
					break;
				case "KostenGroepChildren":
					_alreadyFetchedKostenGroepChildren = true;
					if(entity!=null)
					{
						this.KostenGroepChildren.Add((KostenGroepEntity)entity);
					}
					break;
				case "KostenPost":
					_alreadyFetchedKostenPost = true;
					if(entity!=null)
					{
						this.KostenPost.Add((KostenPostEntity)entity);
					}
					break;
				case "SettingAlgemeen":
					_alreadyFetchedSettingAlgemeen = true;
					if(entity!=null)
					{
						this.SettingAlgemeen.Add((SettingAlgemeenEntity)entity);
					}
					break;
				case "SettingFasering":
					_alreadyFetchedSettingFasering = true;
					if(entity!=null)
					{
						this.SettingFasering.Add((SettingFaseringEntity)entity);
					}
					break;
				case "SettingFinancieel":
					_alreadyFetchedSettingFinancieel = true;
					if(entity!=null)
					{
						this.SettingFinancieel.Add((SettingFinancieelEntity)entity);
					}
					break;
				default:
					break;
			}
		}

		/// <summary> Sets the related entity property to the entity specified. For m:1 relations, this could be sometimes a fake entity for setting purposes.</summary>
		/// <param name="relatedEntity">IEntity to set as a related entity</param>
		/// <param name="fieldName">Name of the field mapped onto the related entity which has to be set.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
				case "KostenGroepParent":
					SetupSyncKostenGroepParent(relatedEntity);
					break;
				case "KostenGroepChildren":
					_kostenGroepChildren.Add((KostenGroepEntity)relatedEntity);
					break;
				case "KostenPost":
					_kostenPost.Add((KostenPostEntity)relatedEntity);
					break;
				case "SettingAlgemeen":
					_settingAlgemeen.Add((SettingAlgemeenEntity)relatedEntity);
					break;
				case "SettingFasering":
					_settingFasering.Add((SettingFaseringEntity)relatedEntity);
					break;
				case "SettingFinancieel":
					_settingFinancieel.Add((SettingFinancieelEntity)relatedEntity);
					break;
				default:
					break;
			}
		}
		
		/// <summary> Unsets the related entity property mapped on the field name specified which is targeted to the entity specified. If the property is a collection, it will remove the entity specified from that collection</summary>
		/// <param name="relatedEntity">Entity to unset as a related entity</param>
		/// <param name="fieldName">Name of the field mapped onto the related entity which has to be unset.</param>
		/// <param name="signalRelatedEntityManyToOne">if set to true it will notify the manytoone side, if applicable.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne)
		{
			switch(fieldName)
			{
				case "KostenGroepParent":
					DesetupSyncKostenGroepParent(false, true);
					break;
				case "KostenGroepChildren":
					base.PerformRelatedEntityRemoval(_kostenGroepChildren, relatedEntity, signalRelatedEntityManyToOne);
					break;
				case "KostenPost":
					base.PerformRelatedEntityRemoval(_kostenPost, relatedEntity, signalRelatedEntityManyToOne);
					break;
				case "SettingAlgemeen":
					base.PerformRelatedEntityRemoval(_settingAlgemeen, relatedEntity, signalRelatedEntityManyToOne);
					break;
				case "SettingFasering":
					base.PerformRelatedEntityRemoval(_settingFasering, relatedEntity, signalRelatedEntityManyToOne);
					break;
				case "SettingFinancieel":
					base.PerformRelatedEntityRemoval(_settingFinancieel, relatedEntity, signalRelatedEntityManyToOne);
					break;
				default:
					break;
			}
		}

		/// <summary> Gets a list of all entity references which are depending on this entity. The entities returned can't be saved until this entity has been saved first.</summary>
		/// <returns>List of entities which depend on this entity.</returns>
		public override List<IEntity> GetDependingRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			return toReturn;
		}

		/// <summary> Gets a list of all entity references pointing from the entity passed, to entities this entity depends on. These entities can't be saved until this entity is saved.</summary>
		/// <returns>List of entities this entity depends on.</returns>
		public override List<IEntity> GetDependentRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			if(_kostenGroepParent!=null)
			{
				toReturn.Add(_kostenGroepParent);
			}
			return toReturn;
		}

		/// <summary>Gets a list of all IEntityCollection objects contains in the entity, which represent a *-1 relation to another entity. </summary>
		/// <returns></returns>
		public override List<IEntityCollection> GetMemberEntityCollections()
		{
			List<IEntityCollection> toReturn = new List<IEntityCollection>();
			toReturn.Add(_kostenGroepChildren);
			toReturn.Add(_kostenPost);
			toReturn.Add(_settingAlgemeen);
			toReturn.Add(_settingFasering);
			toReturn.Add(_settingFinancieel);
			return toReturn;
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <returns>True if succeeded, false otherwise.</returns>
		public bool FetchUsingPK(System.Guid kostenGroepId)
		{
			return FetchUsingPK(kostenGroepId, null, null, null);
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for this fetch</param>
		/// <returns>True if succeeded, false otherwise.</returns>
		public bool FetchUsingPK(System.Guid kostenGroepId, IPrefetchPath prefetchPathToUse)
		{
			return FetchUsingPK(kostenGroepId, prefetchPathToUse, null, null);
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for this fetch</param>
		/// <param name="contextToUse">Context to use for fetch.</param>
		/// <returns>True if succeeded, false otherwise.</returns>
		public bool FetchUsingPK(System.Guid kostenGroepId, IPrefetchPath prefetchPathToUse, Context contextToUse)
		{
			return Fetch(kostenGroepId, prefetchPathToUse, contextToUse, null);
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for this fetch</param>
		/// <param name="contextToUse">Context to use for fetch.</param>
		/// <param name="excludedIncludedFields">optional list of fields which have to be excluded or included in the fetch</param>
		/// <returns>True if succeeded, false otherwise.</returns>
		public bool FetchUsingPK(System.Guid kostenGroepId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			return Fetch(kostenGroepId, prefetchPathToUse, contextToUse, excludedIncludedFields);
		}

		/// <summary> Refetches the Entity from the persistent storage.</summary>
		/// <returns>true if Refetch succeeded, false otherwise</returns>
		public override bool Refetch()
		{
			return Fetch(this.KostenGroepId, null, null, null);
		}

		/// <summary> Returns true if the original value for the field with the fieldIndex passed in, read from the persistent storage was NULL, false otherwise.</summary>
		/// <param name="fieldIndex">FieldIndex of field to test if that field was NULL in the persistent storage</param>
		/// <returns>true if the field with the passed in index was NULL in the persistent storage, false otherwise</returns>
		public bool TestOriginalFieldValueForNull(KostenGroepFieldIndex fieldIndex)
		{
			return this.Fields[(int)fieldIndex].IsNull;
		}
		
		/// <summary>Returns true if the current value for the field with the fieldIndex passed in represents null/not defined, false otherwise.</summary>
		/// <param name="fieldIndex">Index of the field to test if its currentvalue is null/undefined</param>
		/// <returns>true if the field's value isn't defined yet, false otherwise</returns>
		public bool TestCurrentFieldValueForNull(KostenGroepFieldIndex fieldIndex)
		{
			return base.CheckIfCurrentFieldValueIsNull((int)fieldIndex);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		/// <returns>A list of all the EntityRelation objects the type of this instance has. Hierarchy relations are excluded.</returns>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new KostenGroepRelations().GetAllRelations();
		}

	
		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' using a relation of type '1:n' </summary>
		/// <returns>A fetched entity of type 'KostenGroupEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenGroepCollection GetMultiKostenGroepChildren(bool forceFetch)
		{
			return GetMultiKostenGroepChildren(forceFetch, _kostenGroepChildren.EntityFactoryToUse, null);			
		}
		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' using a relation of type '1:n' </summary>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'KostenGroupEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenGroepCollection GetMultiKostenGroepChildren(bool forceFetch, IPredicateExpression filter)
		{
			return GetMultiKostenGroepChildren(forceFetch, _kostenGroepChildren.EntityFactoryToUse, filter);
		}		

		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <returns>A fetched entity of type 'KostenGroupEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenGroepCollection GetMultiKostenGroepChildren(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			return GetMultiKostenGroepChildren(forceFetch, entityFactoryToUse, null);
		}
		
		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'KostenGroupEntity'</returns>
		public virtual ORMRAMING.CollectionClasses.KostenGroepCollection GetMultiKostenGroepChildren(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if(!_alreadyFetchedKostenGroepChildren || forceFetch || _alwaysFetchKostenGroepChildren)
			{
				if(!base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
				{
					if(this.ParticipatesInTransaction && !_kostenGroepChildren.ParticipatesInTransaction)
					{
						this.Transaction.Add(_kostenGroepChildren);
					}
					_kostenGroepChildren.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse != null)
					{
						_kostenGroepChildren.EntityFactoryToUse = entityFactoryToUse;
					}
					_kostenGroepChildren.GetMultiManyToOne(this, filter);
					_kostenGroepChildren.SuppressClearInGetMulti=false;
					_alreadyFetchedKostenGroepChildren=true;
				}
			}
			return _kostenGroepChildren;
		}

		/// <summary>Sets the collection parameters for the collection for 'KostenGroepChildren'</summary>
		/// <param name="maxNumberOfItemsToReturn">Maximum number of items to fetch</param>
		/// <param name="sortClauses">ORDER BY clauses</param>
		public virtual void SetCollectionParametersKostenGroepChildren(long maxNumberOfItemsToReturn, ISortExpression sortClauses)
		{
		    _kostenGroepChildren.SortClauses=sortClauses;
		    _kostenGroepChildren.MaxNumberOfItemsToReturn=maxNumberOfItemsToReturn;
		}
		
	
		/// <summary> Retrieves the related entity of type 'KostenPostEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <returns>A fetched entity of type 'KostenPostEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenPostCollection GetMultiKostenPost(bool forceFetch)
		{
			return GetMultiKostenPost(forceFetch, _kostenPost.EntityFactoryToUse, null);			
		}
		/// <summary> Retrieves the related entity of type 'KostenPostEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'KostenPostEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenPostCollection GetMultiKostenPost(bool forceFetch, IPredicateExpression filter)
		{
			return GetMultiKostenPost(forceFetch, _kostenPost.EntityFactoryToUse, filter);
		}		

		/// <summary> Retrieves the related entity of type 'KostenPostEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <returns>A fetched entity of type 'KostenPostEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenPostCollection GetMultiKostenPost(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			return GetMultiKostenPost(forceFetch, entityFactoryToUse, null);
		}
		
		/// <summary> Retrieves the related entity of type 'KostenPostEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'KostenPostEntity'</returns>
		public virtual ORMRAMING.CollectionClasses.KostenPostCollection GetMultiKostenPost(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if(!_alreadyFetchedKostenPost || forceFetch || _alwaysFetchKostenPost)
			{
				if(!base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
				{
					if(this.ParticipatesInTransaction && !_kostenPost.ParticipatesInTransaction)
					{
						this.Transaction.Add(_kostenPost);
					}
					_kostenPost.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse != null)
					{
						_kostenPost.EntityFactoryToUse = entityFactoryToUse;
					}
					_kostenPost.GetMultiManyToOne(this, filter);
					_kostenPost.SuppressClearInGetMulti=false;
					_alreadyFetchedKostenPost=true;
				}
			}
			return _kostenPost;
		}

		/// <summary>Sets the collection parameters for the collection for 'KostenPost'</summary>
		/// <param name="maxNumberOfItemsToReturn">Maximum number of items to fetch</param>
		/// <param name="sortClauses">ORDER BY clauses</param>
		public virtual void SetCollectionParametersKostenPost(long maxNumberOfItemsToReturn, ISortExpression sortClauses)
		{
		    _kostenPost.SortClauses=sortClauses;
		    _kostenPost.MaxNumberOfItemsToReturn=maxNumberOfItemsToReturn;
		}
		
	
		/// <summary> Retrieves the related entity of type 'SettingAlgemeenEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <returns>A fetched entity of type 'SettingAlgemeenEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingAlgemeenCollection GetMultiSettingAlgemeen(bool forceFetch)
		{
			return GetMultiSettingAlgemeen(forceFetch, _settingAlgemeen.EntityFactoryToUse, null);			
		}
		/// <summary> Retrieves the related entity of type 'SettingAlgemeenEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'SettingAlgemeenEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingAlgemeenCollection GetMultiSettingAlgemeen(bool forceFetch, IPredicateExpression filter)
		{
			return GetMultiSettingAlgemeen(forceFetch, _settingAlgemeen.EntityFactoryToUse, filter);
		}		

		/// <summary> Retrieves the related entity of type 'SettingAlgemeenEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <returns>A fetched entity of type 'SettingAlgemeenEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingAlgemeenCollection GetMultiSettingAlgemeen(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			return GetMultiSettingAlgemeen(forceFetch, entityFactoryToUse, null);
		}
		
		/// <summary> Retrieves the related entity of type 'SettingAlgemeenEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'SettingAlgemeenEntity'</returns>
		public virtual ORMRAMING.CollectionClasses.SettingAlgemeenCollection GetMultiSettingAlgemeen(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if(!_alreadyFetchedSettingAlgemeen || forceFetch || _alwaysFetchSettingAlgemeen)
			{
				if(!base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
				{
					if(this.ParticipatesInTransaction && !_settingAlgemeen.ParticipatesInTransaction)
					{
						this.Transaction.Add(_settingAlgemeen);
					}
					_settingAlgemeen.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse != null)
					{
						_settingAlgemeen.EntityFactoryToUse = entityFactoryToUse;
					}
					_settingAlgemeen.GetMultiManyToOne(this, filter);
					_settingAlgemeen.SuppressClearInGetMulti=false;
					_alreadyFetchedSettingAlgemeen=true;
				}
			}
			return _settingAlgemeen;
		}

		/// <summary>Sets the collection parameters for the collection for 'SettingAlgemeen'</summary>
		/// <param name="maxNumberOfItemsToReturn">Maximum number of items to fetch</param>
		/// <param name="sortClauses">ORDER BY clauses</param>
		public virtual void SetCollectionParametersSettingAlgemeen(long maxNumberOfItemsToReturn, ISortExpression sortClauses)
		{
		    _settingAlgemeen.SortClauses=sortClauses;
		    _settingAlgemeen.MaxNumberOfItemsToReturn=maxNumberOfItemsToReturn;
		}
		
	
		/// <summary> Retrieves the related entity of type 'SettingFaseringEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <returns>A fetched entity of type 'SettingFaseringEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingFaseringCollection GetMultiSettingFasering(bool forceFetch)
		{
			return GetMultiSettingFasering(forceFetch, _settingFasering.EntityFactoryToUse, null);			
		}
		/// <summary> Retrieves the related entity of type 'SettingFaseringEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'SettingFaseringEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingFaseringCollection GetMultiSettingFasering(bool forceFetch, IPredicateExpression filter)
		{
			return GetMultiSettingFasering(forceFetch, _settingFasering.EntityFactoryToUse, filter);
		}		

		/// <summary> Retrieves the related entity of type 'SettingFaseringEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <returns>A fetched entity of type 'SettingFaseringEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingFaseringCollection GetMultiSettingFasering(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			return GetMultiSettingFasering(forceFetch, entityFactoryToUse, null);
		}
		
		/// <summary> Retrieves the related entity of type 'SettingFaseringEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'SettingFaseringEntity'</returns>
		public virtual ORMRAMING.CollectionClasses.SettingFaseringCollection GetMultiSettingFasering(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if(!_alreadyFetchedSettingFasering || forceFetch || _alwaysFetchSettingFasering)
			{
				if(!base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
				{
					if(this.ParticipatesInTransaction && !_settingFasering.ParticipatesInTransaction)
					{
						this.Transaction.Add(_settingFasering);
					}
					_settingFasering.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse != null)
					{
						_settingFasering.EntityFactoryToUse = entityFactoryToUse;
					}
					_settingFasering.GetMultiManyToOne(this, filter);
					_settingFasering.SuppressClearInGetMulti=false;
					_alreadyFetchedSettingFasering=true;
				}
			}
			return _settingFasering;
		}

		/// <summary>Sets the collection parameters for the collection for 'SettingFasering'</summary>
		/// <param name="maxNumberOfItemsToReturn">Maximum number of items to fetch</param>
		/// <param name="sortClauses">ORDER BY clauses</param>
		public virtual void SetCollectionParametersSettingFasering(long maxNumberOfItemsToReturn, ISortExpression sortClauses)
		{
		    _settingFasering.SortClauses=sortClauses;
		    _settingFasering.MaxNumberOfItemsToReturn=maxNumberOfItemsToReturn;
		}
		
	
		/// <summary> Retrieves the related entity of type 'SettingFinancieelEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <returns>A fetched entity of type 'SettingFinancieelEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingFinancieelCollection GetMultiSettingFinancieel(bool forceFetch)
		{
			return GetMultiSettingFinancieel(forceFetch, _settingFinancieel.EntityFactoryToUse, null);			
		}
		/// <summary> Retrieves the related entity of type 'SettingFinancieelEntity' using a relation of type '1:n' </summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'SettingFinancieelEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingFinancieelCollection GetMultiSettingFinancieel(bool forceFetch, IPredicateExpression filter)
		{
			return GetMultiSettingFinancieel(forceFetch, _settingFinancieel.EntityFactoryToUse, filter);
		}		

		/// <summary> Retrieves the related entity of type 'SettingFinancieelEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <returns>A fetched entity of type 'SettingFinancieelEntity'</returns>
		public ORMRAMING.CollectionClasses.SettingFinancieelCollection GetMultiSettingFinancieel(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			return GetMultiSettingFinancieel(forceFetch, entityFactoryToUse, null);
		}
		
		/// <summary> Retrieves the related entity of type 'SettingFinancieelEntity' using a relation of type '1:n'. This method forces the fetch to occur using the factory specified, overruling the default factory</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <param name="entityFactoryToUse">Factory to use. If null, the internal factory is used.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <returns>A fetched entity of type 'SettingFinancieelEntity'</returns>
		public virtual ORMRAMING.CollectionClasses.SettingFinancieelCollection GetMultiSettingFinancieel(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if(!_alreadyFetchedSettingFinancieel || forceFetch || _alwaysFetchSettingFinancieel)
			{
				if(!base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
				{
					if(this.ParticipatesInTransaction && !_settingFinancieel.ParticipatesInTransaction)
					{
						this.Transaction.Add(_settingFinancieel);
					}
					_settingFinancieel.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse != null)
					{
						_settingFinancieel.EntityFactoryToUse = entityFactoryToUse;
					}
					_settingFinancieel.GetMultiManyToOne(this, filter);
					_settingFinancieel.SuppressClearInGetMulti=false;
					_alreadyFetchedSettingFinancieel=true;
				}
			}
			return _settingFinancieel;
		}

		/// <summary>Sets the collection parameters for the collection for 'SettingFinancieel'</summary>
		/// <param name="maxNumberOfItemsToReturn">Maximum number of items to fetch</param>
		/// <param name="sortClauses">ORDER BY clauses</param>
		public virtual void SetCollectionParametersSettingFinancieel(long maxNumberOfItemsToReturn, ISortExpression sortClauses)
		{
		    _settingFinancieel.SortClauses=sortClauses;
		    _settingFinancieel.MaxNumberOfItemsToReturn=maxNumberOfItemsToReturn;
		}
		
	
		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' using a relation of type 'm:1' </summary>
		/// <returns>A fetched entity of type 'KostenGroupEntity'</returns>
		public KostenGroepEntity GetSingleKostenGroepParent()
		{
			return GetSingleKostenGroepParent(false);
		}
		
		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' using a relation of type 'm:1'</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <returns>A fetched entity of type 'KostenGroupEntity'</returns>
		public virtual KostenGroepEntity GetSingleKostenGroepParent(bool forceFetch)
		{
			if( ( !_alreadyFetchedKostenGroepParent || forceFetch || _alwaysFetchKostenGroepParent) && !base.IsSerializing && !base.IsDeserializing && !base.InDesignMode)
			{
				bool performLazyLoading = base.CheckIfLazyLoadingShouldOccur(Relations.KostenGroepEntityUsingKostenGroepIdKostenGroepParentId);
				KostenGroepEntity newEntity = new KostenGroepEntity();
				if(this.ParticipatesInTransaction)
				{
					this.Transaction.Add(newEntity);
				}
				bool fetchResult = false;
				if(performLazyLoading)
				{
					fetchResult = newEntity.FetchUsingPK(KostenGroepParentId.GetValueOrDefault());
				}
				if(fetchResult)
				{
					if(base.ActiveContext != null) { newEntity = (KostenGroepEntity)base.ActiveContext.Get(newEntity); }
					this.KostenGroepParent = newEntity;
				}
				else
				{
					if( _kostenGroepParentReturnsNewIfNotFound )
					{
						if( performLazyLoading || (!performLazyLoading && (_kostenGroepParent==null)) )
						{
							this.KostenGroepParent = newEntity;
						}
					}
					else
					{
						this.KostenGroepParent = null;
					}
				}
				_alreadyFetchedKostenGroepParent = fetchResult;
				if(this.ParticipatesInTransaction && !fetchResult)
				{
					this.Transaction.Remove(newEntity);
				}
			}
			return _kostenGroepParent;
		}
		
		
		/// <summary>Inserts the current entity into the persistent storage. Used by save logic.</summary>
		/// <returns>true if successful, false otherwise</returns>
		protected override bool InsertEntity()
		{
			DaoClasses.KostenGroepDAO dao = (DaoClasses.KostenGroepDAO)CreateDAOInstance();
			return dao.AddNew(this.Fields, this.Transaction);
		}

		/// <summary>Adds the internals of the entity to the passed in context. Used by save logic.</summary>
		protected override void AddInternalsToContext()
		{
			_kostenGroepChildren.ActiveContext = base.ActiveContext;
			_kostenPost.ActiveContext = base.ActiveContext;
			_settingAlgemeen.ActiveContext = base.ActiveContext;
			_settingFasering.ActiveContext = base.ActiveContext;
			_settingFinancieel.ActiveContext = base.ActiveContext;
			if(_kostenGroepParent!=null)
			{
				_kostenGroepParent.ActiveContext = base.ActiveContext;
			}
		}

		/// <summary>Updates the current entity in the persistent storage. Used by save logic. </summary>
		/// <returns>true if successful, false otherwise</returns>
		protected override bool UpdateEntity()
		{
			DaoClasses.KostenGroepDAO dao = (DaoClasses.KostenGroepDAO)CreateDAOInstance();
			return dao.UpdateExisting(this.Fields, this.Transaction);
		}
		
		/// <summary>Updates the entity which matches the filter specified, using the values of this instance.</summary>
		/// <param name="updateRestriction">Filter which defines the entities to update</param>
		/// <returns>true if update succeeded, false otherwise</returns>
		protected override bool UpdateEntity(IPredicate updateRestriction)
		{
			DaoClasses.KostenGroepDAO dao = (DaoClasses.KostenGroepDAO)CreateDAOInstance();
			return dao.UpdateExisting(this.Fields, this.Transaction, updateRestriction);
		}


		/// <summary> Initializes the class members</summary>
		protected virtual void InitClassEmpty(IValidator validatorToUse)
		{
			OnInitializing();
			this.Fields = CreateFields();
			this.IsNew = true;

			Validator = validatorToUse;
			InitClassMembers();

			OnInitialized();
		}

		/// <summary> Creates the Fields collection for this instance</summary>
        protected virtual IEntityFields CreateFields()
        {
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenGroepEntity);
        }
		
		/// <summary> Creates a new Transaction object.</summary>
		/// <param name="levelOfIsolation">The level of isolation.</param>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		protected override ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return new HelperClasses.Transaction(levelOfIsolation, name);
		}
		
		/// <summary> Creates a new ITypeDefaultValue instance which is used to retrieve default values for new rows.</summary>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}
		
		/// <summary> Gets all related data objects, stored in a Dictionary. The Key of the Dictionary is the string value of the related property.</summary>
		/// <returns>Dictionary with related entities objects, mapped onto the string value of the role the related entity type has in this entity type.</returns>
		public override Dictionary<string, object> GetRelatedData()
		{
			var toReturn = new Dictionary<string, object>();
			toReturn.Add("KostenGroepParent", _kostenGroepParent);
			toReturn.Add("KostenGroepChildren", _kostenGroepChildren);
			toReturn.Add("KostenPost", _kostenPost);
			toReturn.Add("SettingAlgemeen", _settingAlgemeen);
			toReturn.Add("SettingFasering", _settingFasering);
			toReturn.Add("SettingFinancieel", _settingFinancieel);
			return toReturn;
		}

		/// <summary> Initializes the class with the passed in PK values</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="validator">The custom validator object for this KostenGroepEntity</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for this fetch</param>
		protected virtual void InitClassFetch(System.Guid kostenGroepId, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			Validator = validator;
			InitClassMembers();
			this.Fields = CreateFields();
			
			bool wasSuccessful = Fetch(kostenGroepId, prefetchPathToUse, null, null);
			this.IsNew = !wasSuccessful;
			
			OnInitialized();
		}

		/// <summary>Initializes the class members</summary>
		private void InitClassMembers()
		{
			_kostenGroepChildren = new ORMRAMING.CollectionClasses.KostenGroepCollection(new ORMRAMING.FactoryClasses.KostenGroepEntityFactory());
			_kostenGroepChildren.SetContainingEntityInfo(this, "KostenGroepParent");
			_alwaysFetchKostenGroepChildren = false;
			_alreadyFetchedKostenGroepChildren = false;
			_kostenPost = new ORMRAMING.CollectionClasses.KostenPostCollection(new ORMRAMING.FactoryClasses.KostenPostEntityFactory());
			_kostenPost.SetContainingEntityInfo(this, "KostenGroep");
			_alwaysFetchKostenPost = false;
			_alreadyFetchedKostenPost = false;
			_settingAlgemeen = new ORMRAMING.CollectionClasses.SettingAlgemeenCollection(new ORMRAMING.FactoryClasses.SettingAlgemeenEntityFactory());
			_settingAlgemeen.SetContainingEntityInfo(this, "KostenGroep");
			_alwaysFetchSettingAlgemeen = false;
			_alreadyFetchedSettingAlgemeen = false;
			_settingFasering = new ORMRAMING.CollectionClasses.SettingFaseringCollection(new ORMRAMING.FactoryClasses.SettingFaseringEntityFactory());
			_settingFasering.SetContainingEntityInfo(this, "KostenGroep");
			_alwaysFetchSettingFasering = false;
			_alreadyFetchedSettingFasering = false;
			_settingFinancieel = new ORMRAMING.CollectionClasses.SettingFinancieelCollection(new ORMRAMING.FactoryClasses.SettingFinancieelEntityFactory());
			_settingFinancieel.SetContainingEntityInfo(this, "KostenGroep");
			_alwaysFetchSettingFinancieel = false;
			_alreadyFetchedSettingFinancieel = false;
			_kostenGroepParent = null;
			_kostenGroepParentReturnsNewIfNotFound = true;
			_alwaysFetchKostenGroepParent = false;
			_alreadyFetchedKostenGroepParent = false;
			PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		/// <summary>Sets up the property host data hashtables. Is executed inside the static CTOR. </summary>

		private static void SetupCustomPropertyHashtables()
		{
			_customProperties = new Dictionary<string, string>();
			_fieldsCustomProperties = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> fieldHashtable = null;
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenGroepId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenGroepType", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenGroepParentId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Naam", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("SortNr", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Opmerking", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Saved", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Geopend", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("PasswordHash", fieldHashtable);
		}

		/// <summary>Desynchronizes the related entity of type 'KostenGroupEntity' which has a 1:n relation, using the relation specified.</summary>
		/// <param name="signalRelatedEntity">if set to true it will notify the related entity otherwise, it will prevent this</param>
		/// <param name="resetFKFields">if set to true it will also reset the FK fields pointing to the related entity.</param>
		private void DesetupSyncKostenGroepParent(bool signalRelatedEntity, bool resetFKFields)
		{
			base.PerformDesetupSyncRelatedEntity( _kostenGroepParent, new PropertyChangedEventHandler( OnKostenGroepParentPropertyChanged ), "KostenGroepParent", Relations.KostenGroepEntityUsingKostenGroepIdKostenGroepParentId, true, signalRelatedEntity, "KostenGroepChildren", resetFKFields, new int[] { (int)KostenGroepFieldIndex.KostenGroepParentId } );
			_kostenGroepParent = null;
		}
	
		/// <summary> setups the sync logic for member _kostenGroepParent</summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		private void SetupSyncKostenGroepParent(IEntity relatedEntity)
		{
			if(_kostenGroepParent!=relatedEntity)
			{		
				DesetupSyncKostenGroepParent(true, true);
				_kostenGroepParent = (KostenGroepEntity)relatedEntity;
				base.PerformSetupSyncRelatedEntity( _kostenGroepParent, new PropertyChangedEventHandler( OnKostenGroepParentPropertyChanged ), "KostenGroepParent", Relations.KostenGroepEntityUsingKostenGroepIdKostenGroepParentId, true, ref _alreadyFetchedKostenGroepParent, new string[] {  } );
			}
		}
		
		/// <summary>Handles property change notifications which were broadcasted by a synced entity. What it does is remapping the change notification of the property being changed in the synced entity to the FK field(s) in this entity.</summary>
		/// <param name="sender">The entity which raised a property change</param>
		/// <param name="e">The propertyname of the property which was changed.</param>
		private void OnKostenGroepParentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch(e.PropertyName)
			{
				default:
					break;
			}
		}


		/// <summary>Fetches the entity with the values for its PK fields specified in the parameters from the persistent storage. Will fetch the entity with optional eager loading (prefetch path)</summary>
		/// <param name="kostenGroepId">PK value for KostenGroep which data should be fetched into this KostenGroep object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for this fetch</param>
		/// <param name="contextToUse">Context to use for fetch. If empty, no context will be used.</param>
		/// <param name="excludedIncludedFields">optional list of fields which have to be excluded of the fetch (if null, all fields are fetched) or included (if not null), the IDs are of the type XYZFieldINdex</param>
		/// <returns>true if fetch succeeded, false otherwise</returns>
		private bool Fetch(System.Guid kostenGroepId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				IDao dao = CreateDAOInstance();
				this.Fields[(int)KostenGroepFieldIndex.KostenGroepId].ForcedCurrentValueWrite(kostenGroepId);
				dao.FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				OnFetchComplete();
			}
		}


		/// <summary>Creates a new instance of the DAO class for this entity</summary>
		/// <returns>The requested DAO object</returns>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateKostenGroepDAO();
		}
		

		/// <summary>Creates a new instance of the factory related to this entity</summary>
		protected override IEntityFactory CreateEntityFactory()
		{
			return new ORMRAMING.FactoryClasses.KostenGroepEntityFactory();
		}

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static KostenGroepRelations Relations
		{
			get	{ return new KostenGroepRelations(); }
		}
		
		/// <summary> The custom properties for this entity type.</summary>
		/// <remarks>The data returned from this property should be considered read-only: it is not thread safe to alter this data at runtime.</remarks>
		public static Dictionary<string, string> CustomProperties
		{
			get { return _customProperties;}
		}
		#endregion

		#region Relations explanation

		/// <summary>Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'KostenGroup' for this entity.</summary>
		public static IPrefetchPathElement PrefetchPathKostenGroepChildren
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.KostenGroepCollection(), (IEntityRelation)GetRelationsForField("KostenGroepChildren")[0], (int)ORMRAMING.EntityType.KostenGroepEntity, (int)ORMRAMING.EntityType.KostenGroepEntity, 0, null, null, null, "KostenGroepChildren", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany);
			}
		}

		/// <summary>Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'KostenPost' for this entity.</summary>
		public static IPrefetchPathElement PrefetchPathKostenPost
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.KostenPostCollection(), (IEntityRelation)GetRelationsForField("KostenPost")[0], (int)ORMRAMING.EntityType.KostenGroepEntity, (int)ORMRAMING.EntityType.KostenPostEntity, 0, null, null, null, "KostenPost", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany);
			}
		}

		/// <summary>Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'SettingAlgemeen' for this entity.</summary>
		public static IPrefetchPathElement PrefetchPathSettingAlgemeen
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.SettingAlgemeenCollection(), (IEntityRelation)GetRelationsForField("SettingAlgemeen")[0], (int)ORMRAMING.EntityType.KostenGroepEntity, (int)ORMRAMING.EntityType.SettingAlgemeenEntity, 0, null, null, null, "SettingAlgemeen", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany);
			}
		}

		/// <summary>Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'SettingFasering' for this entity.</summary>
		public static IPrefetchPathElement PrefetchPathSettingFasering
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.SettingFaseringCollection(), (IEntityRelation)GetRelationsForField("SettingFasering")[0], (int)ORMRAMING.EntityType.KostenGroepEntity, (int)ORMRAMING.EntityType.SettingFaseringEntity, 0, null, null, null, "SettingFasering", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany);
			}
		}

		/// <summary>Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'SettingFinancieel' for this entity.</summary>
		public static IPrefetchPathElement PrefetchPathSettingFinancieel
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.SettingFinancieelCollection(), (IEntityRelation)GetRelationsForField("SettingFinancieel")[0], (int)ORMRAMING.EntityType.KostenGroepEntity, (int)ORMRAMING.EntityType.SettingFinancieelEntity, 0, null, null, null, "SettingFinancieel", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany);
			}
		}

		/// <summary>Creates a new PrefetchPathElement object which contains all the information to prefetch the related entity of type 'KostenGroep' for this entity.</summary>
		public static IPrefetchPathElement PrefetchPathKostenGroepParent
		{
			get
			{
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.KostenGroepCollection(), (IEntityRelation)GetRelationsForField("KostenGroepParent")[0], (int)ORMRAMING.EntityType.KostenGroepEntity, (int)ORMRAMING.EntityType.KostenGroepEntity, 0, null, null, null, "KostenGroepParent", SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne);
			}
		}

		#endregion

		/// <summary>Returns the full name for this entity, which is important for the DAO to find back persistence info for this entity.</summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public override string LLBLGenProEntityName
		{
			get { return "KostenGroepEntity";}
		}
	
		#region Custom Property Hashtable Setup
		/// <summary> Dictionary with custom properties for this entity type.</summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public override System.Collections.Generic.Dictionary<string, string> CustomPropertiesOfType { get { return KostenGroepEntity._customProperties; } }

		/// <summary> Dictionary with per field a dictionary of custom properties for that field.</summary>
		public static System.Collections.Generic.Dictionary<string, Dictionary<string, string>> FieldsCustomProperties { get { return _fieldsCustomProperties; } }
		
		/// <summary> Dictionary with per field a dictionary of custom properties for that field.</summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public override System.Collections.Generic.Dictionary<string, Dictionary<string, string>> FieldsCustomPropertiesOfType { get { return KostenGroepEntity.FieldsCustomProperties; } }
		
		#endregion

		/// <summary> The KostenGroepId property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."KostenGroepId". <br/>Table field type characteristics (type, precision, scale, length): UniqueIdentifier, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, true, true</remarks>
		public virtual System.Guid KostenGroepId
		{
			get { return (System.Guid)GetValue((int)KostenGroepFieldIndex.KostenGroepId, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.KostenGroepId, value, true);}
		}
		/// <summary> The KostenGroepType property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."KostenGroepType". <br/>Table field type characteristics (type, precision, scale, length): Int, 10, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 KostenGroepType
		{
			get { return (System.Int32)GetValue((int)KostenGroepFieldIndex.KostenGroepType, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.KostenGroepType, value, true);}
		}
		/// <summary> The KostenGroepParentId property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."KostenGroepParentId". <br/>Table field type characteristics (type, precision, scale, length): UniqueIdentifier, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.Guid> KostenGroepParentId
		{
			get { return (System.Nullable<System.Guid>)GetValue((int)KostenGroepFieldIndex.KostenGroepParentId, false); }
			set	{ SetValue((int)KostenGroepFieldIndex.KostenGroepParentId, value, true);}
		}
		/// <summary> The Naam property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."Naam". <br/>Table field type characteristics (type, precision, scale, length): NVarChar, 0, 0, 500.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String Naam
		{
			get { return (System.String)GetValue((int)KostenGroepFieldIndex.Naam, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.Naam, value, true);}
		}
		/// <summary> The SortNr property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."SortNr". <br/>Table field type characteristics (type, precision, scale, length): Int, 10, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.Int32 SortNr
		{
			get { return (System.Int32)GetValue((int)KostenGroepFieldIndex.SortNr, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.SortNr, value, true);}
		}
		/// <summary> The Opmerking property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."Opmerking". <br/>Table field type characteristics (type, precision, scale, length): NText, 0, 0, 2147483647.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)KostenGroepFieldIndex.Opmerking, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.Opmerking, value, true);}
		}
		/// <summary> The Saved property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."Saved". <br/>Table field type characteristics (type, precision, scale, length): DateTime, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.DateTime Saved
		{
			get { return (System.DateTime)GetValue((int)KostenGroepFieldIndex.Saved, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.Saved, value, true);}
		}
		/// <summary> The Geopend property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."Geopend". <br/>Table field type characteristics (type, precision, scale, length): DateTime, 0, 0, 0.<br/>Table field behavior characteristics (is nullable, is PK, is identity): true, false, false</remarks>
		public virtual System.Nullable<System.DateTime> Geopend
		{
			get { return (System.Nullable<System.DateTime>)GetValue((int)KostenGroepFieldIndex.Geopend, false); }
			set	{ SetValue((int)KostenGroepFieldIndex.Geopend, value, true);}
		}
		/// <summary> The PasswordHash property of the Entity KostenGroep<br/><br/></summary>
		/// <remarks>Mapped on  table field: "KostenGroepen"."PasswordHash". <br/>Table field type characteristics (type, precision, scale, length): NVarChar, 0, 0, 100.<br/>Table field behavior characteristics (is nullable, is PK, is identity): false, false, false</remarks>
		public virtual System.String PasswordHash
		{
			get { return (System.String)GetValue((int)KostenGroepFieldIndex.PasswordHash, true); }
			set	{ SetValue((int)KostenGroepFieldIndex.PasswordHash, value, true);}
		}

		/// <summary> Retrieves all related entities of type 'KostenGroupEntity' using a relation of type '1:n' </summary>
		public virtual ORMRAMING.CollectionClasses.KostenGroepCollection KostenGroepChildren  { get { return GetMultiKostenGroepChildren(false); } }
		/// <summary> Sets / gets the lazy loading flag for KostenGroepChildren </summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlwaysFetchKostenGroepChildren  { get { return _alwaysFetchKostenGroepChildren; } set { _alwaysFetchKostenGroepChildren = value; } }
		/// <summary> Gets / sets related entity of type 'KostenGroupEntity' and queries the database for it when not already available and sets the flag that queries the database accordingly. When the flag is set to false, no new query will be generated. In that case you have to manually call the AlreadyFetchedKostenGroepChildren property to check if the related data is fetched into this object.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlreadyFetchedKostenGroepChildren
		{
			get { return _alreadyFetchedKostenGroepChildren;}
			set 
			{ 
				if(_alreadyFetchedKostenGroepChildren && !value && (_kostenGroepChildren != null))
				{
					_kostenGroepChildren.Clear();
				}
				_alreadyFetchedKostenGroepChildren = value;
			}
		}

		/// <summary> Retrieves all related entities of type 'KostenPostEntity' using a relation of type '1:n' </summary>
		public virtual ORMRAMING.CollectionClasses.KostenPostCollection KostenPost  { get { return GetMultiKostenPost(false); } }
		/// <summary> Sets / gets the lazy loading flag for KostenPost </summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlwaysFetchKostenPost  { get { return _alwaysFetchKostenPost; } set { _alwaysFetchKostenPost = value; } }
		/// <summary> Gets / sets related entity of type 'KostenPostEntity' and queries the database for it when not already available and sets the flag that queries the database accordingly. When the flag is set to false, no new query will be generated. In that case you have to manually call the AlreadyFetchedKostenPost property to check if the related data is fetched into this object.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlreadyFetchedKostenPost
		{
			get { return _alreadyFetchedKostenPost;}
			set 
			{ 
				if(_alreadyFetchedKostenPost && !value && (_kostenPost != null))
				{
					_kostenPost.Clear();
				}
				_alreadyFetchedKostenPost = value;
			}
		}

		/// <summary> Retrieves all related entities of type 'SettingAlgemeenEntity' using a relation of type '1:n' </summary>
		public virtual ORMRAMING.CollectionClasses.SettingAlgemeenCollection SettingAlgemeen  { get { return GetMultiSettingAlgemeen(false); } }
		/// <summary> Sets / gets the lazy loading flag for SettingAlgemeen </summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlwaysFetchSettingAlgemeen  { get { return _alwaysFetchSettingAlgemeen; } set { _alwaysFetchSettingAlgemeen = value; } }
		/// <summary> Gets / sets related entity of type 'SettingAlgemeenEntity' and queries the database for it when not already available and sets the flag that queries the database accordingly. When the flag is set to false, no new query will be generated. In that case you have to manually call the AlreadyFetchedSettingAlgemeen property to check if the related data is fetched into this object.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlreadyFetchedSettingAlgemeen
		{
			get { return _alreadyFetchedSettingAlgemeen;}
			set 
			{ 
				if(_alreadyFetchedSettingAlgemeen && !value && (_settingAlgemeen != null))
				{
					_settingAlgemeen.Clear();
				}
				_alreadyFetchedSettingAlgemeen = value;
			}
		}

		/// <summary> Retrieves all related entities of type 'SettingFaseringEntity' using a relation of type '1:n' </summary>
		public virtual ORMRAMING.CollectionClasses.SettingFaseringCollection SettingFasering  { get { return GetMultiSettingFasering(false); } }
		/// <summary> Sets / gets the lazy loading flag for SettingFasering </summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlwaysFetchSettingFasering  { get { return _alwaysFetchSettingFasering; } set { _alwaysFetchSettingFasering = value; } }
		/// <summary> Gets / sets related entity of type 'SettingFaseringEntity' and queries the database for it when not already available and sets the flag that queries the database accordingly. When the flag is set to false, no new query will be generated. In that case you have to manually call the AlreadyFetchedSettingFasering property to check if the related data is fetched into this object.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlreadyFetchedSettingFasering
		{
			get { return _alreadyFetchedSettingFasering;}
			set 
			{ 
				if(_alreadyFetchedSettingFasering && !value && (_settingFasering != null))
				{
					_settingFasering.Clear();
				}
				_alreadyFetchedSettingFasering = value;
			}
		}

		/// <summary> Retrieves all related entities of type 'SettingFinancieelEntity' using a relation of type '1:n' </summary>
		public virtual ORMRAMING.CollectionClasses.SettingFinancieelCollection SettingFinancieel  { get { return GetMultiSettingFinancieel(false); } }
		/// <summary> Sets / gets the lazy loading flag for SettingFinancieel </summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlwaysFetchSettingFinancieel  { get { return _alwaysFetchSettingFinancieel; } set { _alwaysFetchSettingFinancieel = value; } }
		/// <summary> Gets / sets related entity of type 'SettingFinancieelEntity' and queries the database for it when not already available and sets the flag that queries the database accordingly. When the flag is set to false, no new query will be generated. In that case you have to manually call the AlreadyFetchedSettingFinancieel property to check if the related data is fetched into this object.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlreadyFetchedSettingFinancieel
		{
			get { return _alreadyFetchedSettingFinancieel;}
			set 
			{ 
				if(_alreadyFetchedSettingFinancieel && !value && (_settingFinancieel != null))
				{
					_settingFinancieel.Clear();
				}
				_alreadyFetchedSettingFinancieel = value;
			}
		}

		/// <summary> Retrieves the related entity of type 'KostenGroupEntity' which is related to this entity by a relation of type 'm:1'. If the 'KostenGroupEntity' is not yet fetched, this property will lazyload the entity and it will query the persistent storage for the entity. If you don't want your entity's graph to be re-fetched when already available, use the GetSingleKostenGroepParent() method which provides control over this mechanism.
		/// <br/><br/>If this entity was constructed though an entity collection ,which has an active context, this method will pass along its active context to the to be loaded entity, and will use it for the fetch. This way this entity and the lazy loaded entity are part of the same context.</summary>
		[System.ComponentModel.Browsable(false)]
		public virtual KostenGroepEntity KostenGroepParent
		{
			get { return GetSingleKostenGroepParent(false); }
			set
			{
				if(this.IsDeserializing)
				{
					SetupSyncKostenGroepParent(value);
				}
				else
				{
					if(value==null)
					{
						if(_kostenGroepParent != null)
						{
							_kostenGroepParent.UnsetRelatedEntity(this, "KostenGroepChildren");
						}
					}
					else
					{
						if(_kostenGroepParent != value)
						{
							value.SetRelatedEntity(this, "KostenGroepChildren");
						}
					}
				}
			}
		}

		/// <summary> Sets / gets the lazy loading flag for KostenGroepParent </summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlwaysFetchKostenGroepParent  { get { return _alwaysFetchKostenGroepParent; } set { _alwaysFetchKostenGroepParent = value; } }

		/// <summary> Gets / sets related entity of type 'KostenGroupEntity' and queries the database for it when not already available and sets the flag that queries the database accordingly. When the flag is set to false, no new query will be generated. In that case you have to manually call the AlreadyFetchedKostenGroepParent property to check if the related data is fetched into this object.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool AlreadyFetchedKostenGroepParent
		{
			get { return _alreadyFetchedKostenGroepParent;}
			set 
			{ 
				if(_alreadyFetchedKostenGroepParent && !value)
				{
					this.KostenGroepParent = null;
				}
				_alreadyFetchedKostenGroepParent = value;
			}
		}

		/// <summary>Gets / sets the flag to indicate whether the referenced entity of type 'KostenGroup' must be returned new when the related entity is not found in the database.</summary>
		[System.ComponentModel.Browsable(false)]
		public bool KostenGroepParentReturnsNewIfNotFound
		{
			get { return _kostenGroepParentReturnsNewIfNotFound;}
			set	{ _kostenGroepParentReturnsNewIfNotFound = value;	}
		}

		/// <summary> Gets the type of the hierarchy this entity is in. </summary>
		protected override bool LLBLGenProIsSubType
		{
			get { return false;}
		}

		/// <summary>Returns whether or not this entity represents is a subtype or is part of a hierarchy</summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		protected override InheritanceHierarchyType LLBLGenProIsInHierarchyOfType
		{
			get { return InheritanceHierarchyType.None;}
		}
				
		/// <summary> Returns the value of the TypeColumn of the row represented by this entity in the database, as int. Will throw a ORMException if this entity is not part of a hierarchy.</summary>
		[System.ComponentModel.Browsable(false)]
		[XmlIgnore]
		public override int LLBLGenProEntityTypeValue
		{
			get {return (int)ORMRAMING.EntityType.KostenGroepEntity; }
		}

		/// <summary>Geeft aan of de raming in deze sessie ontgrendeld is.</summary>
		/// <value>The m_sessieOntgrendeld.</value>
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
				KostenGroepEntity project = GetProject();

				//Als er geen wachtwoord op de raming staat dan is hij niet vergrendelt
				if (string.IsNullOrEmpty(project.PasswordHash)) return false;

				//Als de raming in deze sessie al ontgrendelt is dan is hij niet vergrendelt
				if (project.SessieOntgrendeld) return false;

				return true;
			}
		}

		#endregion

		#region RnBCommon.IKostenEntity Members

		/// <summary>
		/// Bool welke aangeeft of de groep een project object is
		/// </summary>
		public bool IsProject
		{
			get
			{
				switch ((RnBCommon.enmKostenGroepType)KostenGroepType)
				{
					case RnBCommon.enmKostenGroepType.kostengroep:
						return false;

					case RnBCommon.enmKostenGroepType.projectEenvoudig:
					case RnBCommon.enmKostenGroepType.projectComplex:
						return true;

					default:
						throw new System.NotImplementedException();
				}
			}
		}

		/// <summary>
		/// Haalt de financiele settings op van het project
		/// </summary>
		/// <returns></returns>
		public SettingFinancieelEntity GetSettingFinancieel()
		{
			if (IsProject)
			{
				switch (SettingFinancieel.Count)
				{
					case 0:
						string foutmelding = "Geen financiële parameters opgegeven bij kostengroep '" + Naam + "'";
						throw new RnBCommon.RnBExceptionFinancieel(foutmelding);

					case 1:
						return SettingFinancieel[0];

					default:
						foutmelding = "Meer dan 1 set financiële parameters opgegeven bij kostengroep '" + Naam + "'";
						throw new RnBCommon.RnBExceptionFinancieel(foutmelding);
				}
			}
			else
			{
				if (KostenGroepParentId.HasValue)
				{
					return KostenGroepParent.GetSettingFinancieel();
				}
				else
				{
					string foutmelding = "Geen kostengroep van type \"Project\" gevonden";
					throw new RnBCommon.RnBExceptionFinancieel(foutmelding);
				}
			}
		}

		/// <summary>
		/// Haalt de faserings-instellingen op van het project
		/// </summary>
		/// <returns></returns>
		public SettingFaseringEntity GetSettingFaseringConcreet()
		{
			RnBCommon.enmFaseringsType faseringsType = GetFaseringsType();

			switch (faseringsType)
			{
				case RnBCommon.enmFaseringsType.virtueel:
					if (KostenGroepParentId.HasValue)
					{
						return KostenGroepParent.GetSettingFaseringConcreet();
					}
					else
					{
						string foutmelding =
						    "Faserings-instelingen konden niet worden overerft naar kostengroep '" + Naam + "', want deze heeft geen bovenliggende kostengroep'.";
						throw new RnBCommon.RnBExceptionOverig(foutmelding);
					}

				case RnBCommon.enmFaseringsType.ongefaseerd:
				case RnBCommon.enmFaseringsType.concreet:
					return SettingFasering[0];

				default:
					throw new System.NotImplementedException();
			}
		}

		
		/// <summary>
		/// Haalt het type fasering op van de kostengroep
		/// </summary>
		/// <returns></returns>
		public RnBCommon.enmFaseringsType GetFaseringsType()
		{
			RnBCommon.enmFaseringsType faseringsType = default(RnBCommon.enmFaseringsType);
			int cnt = SettingFasering.Count;
			if (cnt == 0)
			{
				if (!KostenGroepParentId.HasValue)
				{
					string foutmelding = "Fout in kostengroep '" + Naam + "': Een kostengroep zonder bovenliggende kostengroep dient altijd een faseringssetting te bevatten";
					throw new RnBCommon.RnBExceptionOverig(foutmelding);
				}
				faseringsType = RnBCommon.enmFaseringsType.virtueel;
			}
			else if (cnt == 1)
			{
				faseringsType = (RnBCommon.enmFaseringsType)SettingFasering[0].FaseringOptie;
			}
			else
			{
				string foutmelding = "Meer dan 1 set faseringsinstellingen opgegeven bij kostengroep '" + Naam + "'. Dit is niet toegestaan.";
				throw new RnBCommon.RnBExceptionOverig(foutmelding);
			}
			return faseringsType;
		}

		/// <summary>
		/// Geeft aan of de kostengroep kostenposten bevat die bepaald factor zijn van een variable aflopend en van een lineair faseringsinterval
		/// </summary>
		/// <param name="faseringSettingIdToCheck">Id van de faseringsinstelling welke gecontroleerd wordt</param>
		/// <returns></returns>
		internal bool BevatFaseAfhankelijkeKostenposten(System.Guid faseringSettingIdToCheck)
		{
			if (GetSettingFaseringConcreet().SettingFaseringId != faseringSettingIdToCheck) 
			{
				return false;				
			}
			foreach (KostenPostEntity ent in KostenPost)
			{
				if (ent.IsGefaseerd)
				{
					return true;
				}
			}
			foreach (KostenGroepEntity ent in KostenGroepChildren)
			{
				if (ent.BevatFaseAfhankelijkeKostenposten(faseringSettingIdToCheck))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Functie om het aantal kostenposten van alle subnodes (en deze node zelf) bij elkaar op te tellen
		/// </summary>
		/// <returns>int welke het aantal kostenposten aan geeft</returns>
		public int GetAllKostenpostenCount()
		{
			int cnt = 0;
			cnt += KostenPost.Count;
			foreach (KostenGroepEntity ent in KostenGroepChildren)
			{
				cnt += ent.GetAllKostenpostenCount();
			}
			return cnt;
		}

		/// <summary>
		/// Bepaald alle kostenperiodes van deze kostengroep en zijn subgroepen met beoogde ajanrlijkse aanname
		/// </summary>
		/// <param name="faseId">uniqueidentifier van de te geven fase</param>
		/// <returns></returns>
		public KostenPeriodeCollection GetAllKostenperiodes(System.Guid faseId)
		{
			KostenPeriodeCollection coll = new KostenPeriodeCollection();
			foreach (KostenPostEntity post in KostenPost)
			{
				foreach (KostenPeriodeEntity periode in post.KostenPeriode)
				{
					if (periode.FaseId.HasValue && (periode.FaseId.Value == faseId))
					{
						coll.Add(periode);
					}
				}
			}
			foreach (KostenGroepEntity group in KostenGroepChildren)
			{
				coll.AddRange(group.GetAllKostenperiodes(faseId));
			}
			return coll;
		}


		/// <summary>
		/// Geeft aan of de kostengroep kostenposten bevat die bepaald factor zijn van een variable aflopend en van een lineair faseringsinterval
		/// </summary>
		/// <returns></returns>
		public bool BevatFaseAfhankelijkeKostenposten()
		{
			return BevatFaseAfhankelijkeKostenposten(GetSettingFaseringConcreet().SettingFaseringId);
		}

		public override string ToString()
		{
			return GetFullName();
		}
		#endregion

		#region RnBCommon.IGroupChild Members

		public KostenGroepEntity KostenGroep
		{
			get { return KostenGroepParent; }
		}

		#endregion

		#region RnBCommon.IProjectEntiteit Members

		/// <summary>
		/// Bepaalt het aantal niveaus aan subgroepen onder deze kostengroep
		/// </summary>
		/// <returns></returns>
		public int GetSubChildrenDiepte()
		{
			int diepte = 0;
			for (int i = 0; i < KostenGroepChildren.Count; i++)
			{
				int subDiepte = KostenGroepChildren[i].GetSubChildrenDiepte() + 1;
				if (subDiepte > diepte)
				{
					diepte = subDiepte;
				}
			}
			return diepte;
		}

		/// <summary>
		/// Bepaalt het aantal niveaus tussen deze kostengroep en de opgegeven bovenliggende kostengroep
		/// </summary>
		/// <returns></returns>
		public int GetAfstandTotAanParent(KostenGroepEntity kostengroepParent)
		{
			int afstand = 0;
			KostenGroepEntity aftelKostenGroep = this;
			while (aftelKostenGroep != kostengroepParent)
			{
				afstand++;
				aftelKostenGroep = aftelKostenGroep.KostenGroepParent;
			}
			return afstand;
		}

		/// <summary>
		/// Bepaalt het aantal niveaus tussen deze kostengroep en het project
		/// </summary>
		/// <returns></returns>
		public int GetAfstandTotAanProjectniveau()
		{
			int afstand = 0;
			KostenGroepEntity aftelKostenGroep = this;
			while (!aftelKostenGroep.IsProject)
			{
				afstand++;
				aftelKostenGroep = aftelKostenGroep.KostenGroepParent;
			}
			return afstand;
		}

		/// <summary>
		/// Bepaald de volledige naam
		/// </summary>
		/// <returns></returns>
		public string GetFullName()
		{
			if (KostenGroepParentId == null)
			{
				return Naam;
			}
			else
			{
				StringBuilder strbldNaam = new StringBuilder();
				KostenGroepEntity voegtoe = this;
				while (true)
				{
					strbldNaam.Insert(0, voegtoe.Naam);
					strbldNaam.Insert(0, " > ");
					if (voegtoe.KostenGroepParentId == null)
					{
						break;
					}
					voegtoe = voegtoe.KostenGroepParent;
				}
				return strbldNaam.ToString().Substring(3);
			}
		}

		#endregion

		#region RnBComman.ICloneable Members

		/// <summary>
		/// Markeerd de gehele tree als new
		/// </summary>
		public void MarkeerTreeAsNew()
		{
			this.IsNew = true;

			for (int i = 0; i < SettingFinancieel.Count; i++)
			{
				SettingFinancieel[i].MarkeerTreeAsNew();
			}

			for (int i = 0; i < SettingAlgemeen.Count; i++)
			{
				SettingAlgemeen[i].MarkeerTreeAsNew();
			}

			for (int i = 0; i < KostenPost.Count; i++)
			{
				KostenPost[i].MarkeerTreeAsNew();
			}

			for (int i = 0; i < SettingFasering.Count; i++)
			{
				SettingFasering[i].MarkeerTreeAsNew();
			}

			for (int i = 0; i < Fields.Count; i++)
			{
				Fields[i].IsChanged = true;
			}
			for (int i = 0; i < KostenPost.Count; i++)
			{
				KostenPost[i].MarkeerTreeAsNew();
			}
			for (int i = 0; i < KostenGroepChildren.Count; i++)
			{
				KostenGroepChildren[i].MarkeerTreeAsNew();
			}
		}
		/// <summary>
		/// Functie om een deep-clone uit te voeren van de huidige kostengroep
		/// </summary>
		/// <remarks>De parent van deze klasse zal hierdoor geen deep-clone zijn van de bestaande parent, maar er zal wel een connected data structuur van ontstaan</remarks>
		/// <returns></returns>
		public KostenGroepEntity AppendClone(KostenGroepEntity targetParentKostenGroep, bool addCopySuffixToName)
		{
			FaseCollection nieuweFasering = null;

			//Maakt een geheel nieuwe kostengroep aan en binnen deze function
			KostenGroepEntity clone = new KostenGroepEntity();

			//Doet een deep aan op de entityfields
			clone.Fields = (IEntityFields)Fields.CloneAsDirty();
			clone.IsNew = true;
			clone.KostenGroepId = System.Guid.NewGuid();

			if (addCopySuffixToName)
			{
				clone.Naam += " (kopie)";
			}

			SettingFaseringEntity newSettingFasering = null;

			if (targetParentKostenGroep == null)
			{
				// target parent is het project; altijd clonen
				newSettingFasering = this.GetSettingFaseringConcreet().GetClone();
			}
			else
			{
				RnBCommon.enmFaseringsType eigenFaseringsType = this.GetFaseringsType();
				switch (eigenFaseringsType)
				{
					case RnBCommon.enmFaseringsType.concreet:
						if (targetParentKostenGroep.GetSettingFaseringConcreet().SettingFaseringId != this.GetSettingFaseringConcreet().SettingFaseringId)
						{
							newSettingFasering = this.GetSettingFaseringConcreet().GetClone();
						}
						break;

					case RnBCommon.enmFaseringsType.ongefaseerd:
					case RnBCommon.enmFaseringsType.virtueel:
						//Niets te clonen voor de faserings-instellingen
						break;

					default:
						throw new System.NotImplementedException();
				}
			}
			if (newSettingFasering != null)
			{
				//groepen met een specifieke eindjaar faseringsetting vragen om een nieuwe fase
				nieuweFasering = newSettingFasering.Fase;
				newSettingFasering.KostenGroepId = clone.KostenGroepId;
				clone.SettingFasering.Add(newSettingFasering);
			}

			// nu childs verwerken(bij project zo vroeg mogelijk, zodat faserings-interval niet verandert)
			foreach (KostenGroepEntity groepChild in KostenGroepChildren)
			{
				groepChild.AppendClone(clone, false);
			}

			if (targetParentKostenGroep != null)
			{
				targetParentKostenGroep.KostenGroepChildren.Add(clone);
			}

			//kostenposten clonen, indien fase gevonden en FaseOpties van kostenpost != FasekostNietFaseren wordt gekost voor deze (variabel fasenkost = true)
			if (GetFaseringsType() == RnBCommon.enmFaseringsType.ongefaseerd)
			{
				//variabele fasering
				nieuweFasering = null;
			}
			else
			{
				//binnen deze kostengroep dezelfde faserings-instelling
				SettingFaseringEntity faseringSettingClone = clone.GetSettingFaseringConcreet();
				if (faseringSettingClone.IsNew)
				{
					//geclonede fasering
					nieuweFasering = clone.GetSettingFaseringConcreet().Fase;
				}
				else
				{
					//originele fasering
					nieuweFasering = null;
				}
			}

			//kostenposten clonen
			foreach (KostenPostEntity kostenpost in KostenPost)
			{
				KostenPostEntity kostenpostClone = kostenpost.GetClone(nieuweFasering, false);
				kostenpostClone.KostenGroepId = clone.KostenGroepId;
				clone.KostenPost.Add(kostenpostClone);
			}

			foreach (KostenPostEntity kostenpost in clone.KostenPost.GetKostenPostenByType(RnBCommon.enmKostenpostType.aggregatiePost))
			{
				kostenpost.UpdateClonedIdsInFormula();
			}

			//financiele settings clonen
			for (int i = 0; i < SettingFinancieel.Count; i++)
			{
				SettingFinancieelEntity settingFinCopy = SettingFinancieel[i].GetClone();
				settingFinCopy.KostenGroepId = clone.KostenGroepId;
				clone.SettingFinancieel.Add(settingFinCopy);
			}

			//algemene kostengroepsettings clonen
			for (int i = 0; i < SettingAlgemeen.Count; i++)
			{
				SettingAlgemeenEntity settEntCopy = SettingAlgemeen[i].GetClone();
				settEntCopy.KostenGroepId = clone.KostenGroepId;
				clone.SettingAlgemeen.Add(settEntCopy);
			}

			return clone;
		}

		#endregion


		#region RnBCommon.IKostengroepChild Members

		/// <summary>
		/// De UserFriendlyTypeName van het huidige objecttype
		/// </summary>
		public string UserFriendlyTypeName
		{
			get
			{
				if (IsProject)
				{
					return "Raming";
				}
				else
				{
					return "Kostengroep";
				}
			}
		}

		/// <summary>
		/// Haalt het project op dat boven de subgroepen hangt
		/// </summary>
		public KostenGroepEntity GetProject()
		{
			if (IsProject)
			{
				return this;
			}
			else
			{
				return KostenGroepParent.GetProject();
			}

		}
		#endregion

		/// <summary>
		/// Haalt het resultatentype op welke bij de Kostengroep past
		/// </summary>
		/// <value>The type of the NC wcalc result.</value>
		public RnBCommon.enmNCWcalcResultType NcwCalcResultTypeST
		{
			get {return RnBCommon.Common.GetNCWCalcResultType(this.KostenGroepChildren, this.KostenPost);}
		}

		#region RnBCommon.INCWResult Members

		/// <summary>
		/// Het Id van de NCW berekening waar dit object in berekend is.
		/// </summary>
		/// <remarks>Is nuttig voor een eventuale controle indien het resultaat opgeslagen is in de verslagtabel [NcwCalcResult]</remarks>
		public Guid? NcwRunId
		{
			get { return m_ncwRunId; }
			set { m_ncwRunId = value; }
		}

		public bool GetCashflowTotaal(double nazorgJaar, ref decimal jaarBedragPPinvoer, ref decimal jaarBedragPPjaarVanUitgave, ref decimal jaarBedragPPjaarAanvangNazorg, ref int aantalKeer)
		{
			foreach (KostenGroepEntity ent in KostenGroepChildren)
			{
				ent.GetCashflowTotaal(nazorgJaar, ref jaarBedragPPinvoer, ref jaarBedragPPjaarVanUitgave, ref jaarBedragPPjaarAanvangNazorg, ref aantalKeer);
			}
			foreach (KostenPostEntity ent in KostenPost)
			{
				ent.GetCashflowTotaal(nazorgJaar, ref jaarBedragPPinvoer, ref jaarBedragPPjaarVanUitgave, ref jaarBedragPPjaarAanvangNazorg, ref aantalKeer);
			}
			return true;
		}
		
		public decimal NcwcalcResult
		{
			get
			{
				decimal res = 0;
				if (NcwCalcResultTypeST == RnBCommon.enmNCWcalcResultType.calculatieSuccesvol)
				{
					foreach (KostenGroepEntity child in KostenGroepChildren)
					{
						res += child.NcwcalcResult;
					}
					foreach (KostenPostEntity child in KostenPost)
					{
						res += child.NcwcalcResult;
					}
				}
				return res;
			}
		}

		public string NCWCalcResultText
		{
			get
			{
				if (NcwCalcResultTypeST == RnBCommon.enmNCWcalcResultType.calculatieSuccesvol)
				{
					return string.Format("€ {0:#,##0.00}", NcwcalcResult);
				}
				else
				{
					return "Fout bij berekening";
				}
			}
		}

		public decimal? NcwCalcResultRel
		{
			get
			{
				KostenGroepEntity project = GetProject();

				if (project.NcwCalcResultTypeST == RnBCommon.enmNCWcalcResultType.calculatieSuccesvol
					&& project.NcwcalcResult != 0)
				{
					return (NcwcalcResult / project.NcwcalcResult) * 100;
				}
				return null;
			}
		}

        public string NcwCalcResultRelText
        {
            get
            {
                if (NcwCalcResultRel != null)
                {
                    return string.Format("{0:#0.0}%", NcwCalcResultRel);
                }
                else
                {
                    return "";
                }
            }
        }

		#endregion

		//Hulpvar
		public bool IsAlGeladen
		{
			get { return m_isAlGeladen; }
			set { m_isAlGeladen = value; }
		}
	}
}
