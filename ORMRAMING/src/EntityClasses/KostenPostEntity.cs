namespace ORMRAMING.EntityClasses
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using SD.LLBLGen.Pro.ORMSupportClasses;
	using ORMRAMING.DaoClasses;
	using ORMRAMING.FactoryClasses;
	using ORMRAMING.HelperClasses;
	using ORMRAMING.RelationClasses;
	// __LLBLGENPRO_USER_CODE_REGION_START AdditionalNamespaces
	using RnBCommon;
	using ORM.CustomClasses;
	// __LLBLGENPRO_USER_CODE_REGION_END

	/// <summary>
	/// Entity class which represents the entity 'KostenPost'.
	/// </summary>
	[Serializable]
	public class KostenPostEntity : CommonEntityBase, ISerializable, IKostengroepChild, IGroupChild, ISortNr, ISaved, INCWResult
	{
		#region Class Member Declarations
		private ORMRAMING.CollectionClasses.KostenPeriodeCollection	_kostenPeriode;
		private bool	_alwaysFetchKostenPeriode, _alreadyFetchedKostenPeriode;
		private ORMRAMING.CollectionClasses.FaseCollection	_faseCollectionViaKostenPeriode;
		private bool	_alwaysFetchFaseCollectionViaKostenPeriode, _alreadyFetchedFaseCollectionViaKostenPeriode;
		private KostenGroepEntity _kostenGroep;
		private bool	_alwaysFetchKostenGroep, _alreadyFetchedKostenGroep, _kostenGroepReturnsNewIfNotFound;
		private static Dictionary<string, string>	_customProperties;
		private static Dictionary<string, Dictionary<string, string>>	_fieldsCustomProperties;
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		public Nullable<Guid> IdBeforeCloningTmp;
		private Nullable<Guid> m_ncwRunId;
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> Static CTor for setting up custom property hashtables. Is executed before the first instance of this entity class or derived classes is constructed. </summary>
		static KostenPostEntity()
		{
			SetupCustomPropertyHashtables();
		}
		
		/// <summary> CTor</summary>
		public KostenPostEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary> CTor</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		public KostenPostEntity(System.Guid kostenPostId)
		{
			InitClassFetch(kostenPostId, null, null);
		}

		/// <summary> CTor</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="prefetchPathToUse">Prefetch path to use for fetch</param>
		public KostenPostEntity(System.Guid kostenPostId, IPrefetchPath prefetchPathToUse)
		{
			InitClassFetch(kostenPostId, null, prefetchPathToUse);
		}
		
		/// <summary> CTor</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="validator">The custom validator object for this KostenPostEntity</param>
		public KostenPostEntity(System.Guid kostenPostId, IValidator validator)
		{
			InitClassFetch(kostenPostId, validator, null);
		}

		/// <summary>Private CTor for deserialization</summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected KostenPostEntity(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			_kostenPeriode = (ORMRAMING.CollectionClasses.KostenPeriodeCollection)info.GetValue("_kostenPeriode", typeof(ORMRAMING.CollectionClasses.KostenPeriodeCollection));
			_alwaysFetchKostenPeriode = info.GetBoolean("_alwaysFetchKostenPeriode");
			_alreadyFetchedKostenPeriode = info.GetBoolean("_alreadyFetchedKostenPeriode");

			_faseCollectionViaKostenPeriode = (ORMRAMING.CollectionClasses.FaseCollection)info.GetValue("_faseCollectionViaKostenPeriode", typeof(ORMRAMING.CollectionClasses.FaseCollection));
			_alwaysFetchFaseCollectionViaKostenPeriode = info.GetBoolean("_alwaysFetchFaseCollectionViaKostenPeriode");
			_alreadyFetchedFaseCollectionViaKostenPeriode = info.GetBoolean("_alreadyFetchedFaseCollectionViaKostenPeriode");

			_kostenGroep = (KostenGroepEntity)info.GetValue("_kostenGroep", typeof(KostenGroepEntity));
			// The group's AfterSave handler is attached again here, because event handlers are not
			// serialized.
			if(_kostenGroep!=null)
			{
				_kostenGroep.AfterSave+=new EventHandler(OnEntityAfterSave);
			}
			_kostenGroepReturnsNewIfNotFound = info.GetBoolean("_kostenGroepReturnsNewIfNotFound");
			_alwaysFetchKostenGroep = info.GetBoolean("_alwaysFetchKostenGroep");
			_alreadyFetchedKostenGroep = info.GetBoolean("_alreadyFetchedKostenGroep");

			// This must run after all members are restored, so the base class can fix up its state
			// with them in place.
			base.FixupDeserialization(FieldInfoProviderSingleton.GetInstance(), PersistenceInfoProviderSingleton.GetInstance());
		}

		/// <summary>Performs the desync setup when a FK field of this entity is changed. If the field maps onto a related entity, this entity will be unsynched ifs necessary</summary>
		/// <param name="fieldIndex">Fieldindex of the field which is to be changed.</param>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((KostenPostFieldIndex)fieldIndex)
			{
				case KostenPostFieldIndex.KostenGroepId:
					// Changing the foreign key breaks the link to the loaded group, and the next
					// read of KostenGroep fetches it again by the new id.
					DesetupSyncKostenGroep(true, false);
					_alreadyFetchedKostenGroep = false;
					break;
				default:
					base.PerformDesyncSetupFKFieldChange(fieldIndex);
					break;
			}
		}
		
		/// <summary> Gets the inheritance information to use for this concrete Entity class. If there is no hierarchy, it should return null.</summary>
		/// <returns>InheritanceInfoProvider with the information on the hierarchy of this Entity, or null if it not in a hierarchy.</returns>
		protected override IInheritanceInfoProvider GetInheritanceInfoProvider()
		{
			return InheritanceInfoProviderSingleton.GetInstance();
		}

		/// <summary>Fixes up the deserialized state for set members of this instance</summary>
		protected override void PostReadXmlFixups()
		{
			// After reading XML, a collection counts as fetched only when it holds items, so an
			// empty one is fetched lazily on first access.
			_alreadyFetchedKostenPeriode = (_kostenPeriode.Count > 0);
			_alreadyFetchedFaseCollectionViaKostenPeriode = (_faseCollectionViaKostenPeriode.Count > 0);
			_alreadyFetchedKostenGroep = (_kostenGroep != null);
		}

		/// <summary>Gets the relation objects which represent the relation the fieldName specified is mapped on. </summary>
		/// <param name="fieldName">Name of the field mapped onto the relation of which the relation objects have to be obtained.</param>
		/// <returns>RelationCollection with relation object(s) which represent the relation the field is maped on</returns>
		public override RelationCollection GetRelationsForFieldOfType(string fieldName)
		{
			return KostenPostEntity.GetRelationsForField(fieldName);
		}

		/// <summary>Gets the relation objects which represent the relation the fieldName specified is mapped on. </summary>
		/// <param name="fieldName">Name of the field mapped onto the relation of which the relation objects have to be obtained.</param>
		/// <returns>RelationCollection with relation object(s) which represent the relation the field is maped on</returns>
		public static RelationCollection GetRelationsForField(string fieldName)
		{
			var toReturn = new RelationCollection();
			
			switch (fieldName)
			{
				case "KostenGroep":
					toReturn.Add(Relations.KostenGroepEntityUsingKostenGroepId);
					break;
				case "KostenPeriode":
					toReturn.Add(Relations.KostenPeriodeEntityUsingKostenPostId);
					break;
				case "FaseCollectionViaKostenPeriode":
					toReturn.Add(Relations.KostenPeriodeEntityUsingKostenPostId, "KostenPostEntity__", "KostenPeriode_", JoinHint.None);
					toReturn.Add(KostenPeriodeEntity.Relations.FaseEntityUsingFaseId, "KostenPeriode_", string.Empty, JoinHint.None);
					break;
				default:
					break;
			}
			
			return toReturn;
		}

		/// <summary>ISerializable member. Does custom serialization so event handlers do not get serialized.</summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Related data of an entity marked for deletion is written as null, so deleted
			// entities do not carry their relations along when serialized.
			info.AddValue("_kostenPeriode", (!this.MarkedForDeletion?_kostenPeriode:null));
			info.AddValue("_alwaysFetchKostenPeriode", _alwaysFetchKostenPeriode);
			info.AddValue("_alreadyFetchedKostenPeriode", _alreadyFetchedKostenPeriode);
			info.AddValue("_faseCollectionViaKostenPeriode", (!this.MarkedForDeletion?_faseCollectionViaKostenPeriode:null));
			info.AddValue("_alwaysFetchFaseCollectionViaKostenPeriode", _alwaysFetchFaseCollectionViaKostenPeriode);
			info.AddValue("_alreadyFetchedFaseCollectionViaKostenPeriode", _alreadyFetchedFaseCollectionViaKostenPeriode);
			info.AddValue("_kostenGroep", (!this.MarkedForDeletion?_kostenGroep:null));
			info.AddValue("_kostenGroepReturnsNewIfNotFound", _kostenGroepReturnsNewIfNotFound);
			info.AddValue("_alwaysFetchKostenGroep", _alwaysFetchKostenGroep);
			info.AddValue("_alreadyFetchedKostenGroep", _alreadyFetchedKostenGroep);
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
				case "KostenGroep":
					_alreadyFetchedKostenGroep = true;
					this.KostenGroep = (KostenGroepEntity)entity;
					break;
				case "KostenPeriode":
					_alreadyFetchedKostenPeriode = true;
					if(entity!=null)
					{
						this.KostenPeriode.Add((KostenPeriodeEntity)entity);
					}
					break;
				case "FaseCollectionViaKostenPeriode":
					_alreadyFetchedFaseCollectionViaKostenPeriode = true;
					if(entity!=null)
					{
						this.FaseCollectionViaKostenPeriode.Add((FaseEntity)entity);
					}
					break;
				default:
					break;
			}
		}

		/// <summary>Sets the internal parameter related to the fieldname passed to the instance relatedEntity.</summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		/// <param name="fieldName">Name of field mapped onto the relation which resolves in the instance relatedEntity</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
				case "KostenGroep":
					SetupSyncKostenGroep(relatedEntity);
					break;
				case "KostenPeriode":
					_kostenPeriode.Add((KostenPeriodeEntity)relatedEntity);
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
				case "KostenGroep":
					DesetupSyncKostenGroep(false, true);
					break;
				case "KostenPeriode":
					this.PerformRelatedEntityRemoval(_kostenPeriode, relatedEntity, signalRelatedEntityManyToOne);
					break;
				default:
					break;
			}
		}

		/// <summary>Gets a list of all the EntityBase objects which depend on this entity.</summary>
		/// <returns>List of IEntity objects which depend on this entity.</returns>
		public override List<IEntity> GetDependingRelatedEntities()
		{
			var toReturn = new List<IEntity>();
			return toReturn;
		}

		/// <summary>Gets a list of all the EntityBase objects this entity depends on.</summary>
		/// <returns>List of IEntity objects this entity depends on.</returns>
		public override List<IEntity> GetDependentRelatedEntities()
		{
			var toReturn = new List<IEntity>();
			
			if(_kostenGroep!=null)
			{
				toReturn.Add(_kostenGroep);
			}

			return toReturn;
		}

		/// <summary>Gets a list of all entity collections stored as member variables in this entity.</summary>
		/// <returns>List of IEntityCollection instances held by this entity.</returns>
		public override List<IEntityCollection> GetMemberEntityCollections()
		{
			var toReturn = new List<IEntityCollection>();
			toReturn.Add(_kostenPeriode);
			return toReturn;
		}

		/// <summary> Method which will fetch the data for the KostenPost instance for the primary key passed in, if the data was found.</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <returns>true if succeeded, false otherwise. </returns>
		public bool FetchUsingPK(System.Guid kostenPostId)
		{
			return FetchUsingPK(kostenPostId, null, null, null);
		}

		/// <summary> Method which will fetch the data for the KostenPost instance for the primary key passed in, if the data was found.</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="prefetchPathToUse">The IPrefetchPath to use for this fetch</param>
		/// <returns>true if succeeded, false otherwise. </returns>
		public bool FetchUsingPK(System.Guid kostenPostId, IPrefetchPath prefetchPathToUse)
		{
			return FetchUsingPK(kostenPostId, prefetchPathToUse, null, null);
		}

		/// <summary> Method which will fetch the data for the KostenPost instance for the primary key passed in, if the data was found.</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="prefetchPathToUse">The IPrefetchPath to use for this fetch</param>
		/// <param name="contextToUse">The context to use for this fetch</param>
		/// <returns>true if succeeded, false otherwise. </returns>
		public bool FetchUsingPK(System.Guid kostenPostId, IPrefetchPath prefetchPathToUse, Context contextToUse)
		{
			return Fetch(kostenPostId, prefetchPathToUse, contextToUse, null);
		}

		/// <summary> Method which will fetch the data for the KostenPost instance for the primary key passed in, if the data was found.</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="prefetchPathToUse">The IPrefetchPath to use for this fetch</param>
		/// <param name="contextToUse">The context to use for this fetch</param>
		/// <param name="excludedIncludedFields">The list of fields to exclude or include from materialization and fetch (depending on the setting of LLBLGenProISets)</param>
		/// <returns>true if succeeded, false otherwise. </returns>
		public bool FetchUsingPK(System.Guid kostenPostId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			return Fetch(kostenPostId, prefetchPathToUse, contextToUse, excludedIncludedFields);
		}

		/// <summary> Refetches the Entity from the persistent storage. Refetch is used to re-load an Entity which is marked "Out-of-sync", due to a save action.</summary>
		/// <returns>true if Refetch succeeded, false otherwise</returns>
		public override bool Refetch()
		{
			return Fetch(this.KostenPostId, null, null, null);
		}

		/// <summary>Returns true if the original value for the field with the fieldIndex passed in, read from the persistent storage was NULL, false otherwise.</summary>
		/// <param name="fieldIndex">Index of the field to test if that field was NULL in the persistent storage</param>
		/// <returns>true if the field with the passed in index was NULL in the persistent storage, false otherwise</returns>
		public bool TestOriginalFieldValueForNull(KostenPostFieldIndex fieldIndex)
		{
			return base.Fields[(int)fieldIndex].IsNull;
		}
		
		/// <summary>Returns true if the current value for the field with the fieldIndex passed in represents null/not defined, false otherwise.</summary>
		/// <param name="fieldIndex">Index of the field to test if its currentvalue is null/undefined</param>
		/// <returns>true if the field's value isn't defined yet, false otherwise</returns>
		public bool TestCurrentFieldValueForNull(KostenPostFieldIndex fieldIndex)
		{
			return base.CheckIfCurrentFieldValueIsNull((int)fieldIndex);
		}

		/// <summary>Gets all relations of this entity.</summary>
		/// <returns>A list with all relations this Entity has.</returns>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new ORMRAMING.RelationClasses.KostenPostRelations().GetAllRelations();
		}
		
		#region Custom Entity Code Parts
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCode

		/// <summary>Gets the financial settings of the cost group this cost item belongs to.</summary>
		public SettingFinancieelEntity GetSettingFinancieel()
		{
			return KostenGroep.GetSettingFinancieel();
		}

		/// <summary>Gets the concrete phasing settings of the cost group this cost item belongs to.</summary>
		public SettingFaseringEntity GetSettingFaseringConcreet()
		{
			return KostenGroep.GetSettingFaseringConcreet();
		}

		public override string ToString()
		{
			// This goes through KostenGroep, so it can fetch the group lazily from the store and
			// fails if no group is set.
			return KostenGroep.GetFullName() + " > " + Naam;
		}

		/// <summary>Marks this entity, all its fields and its cost periods as new.</summary>
		public void MarkeerTreeAsNew()
		{
			// The entity, every field and every period are marked, so a following save inserts the
			// whole tree as new rows.
			IsNew = true;
			for (int i = 0; i < Fields.Count; i++)
			{
				Fields[i].IsChanged = true;
			}
			for (int i = 0; i < KostenPeriode.Count; i++)
			{
				KostenPeriode[i].MarkeerTreeAsNew();
			}
		}

		/// <summary>Creates a new copy of this cost item and its cost periods, linking the periods to the cloned phases.</summary>
		/// <param name="clonedFaseEntities">The cloned phases, or null to keep the phase references as they are</param>
		/// <param name="addCopySuffixToName">if true, a copy suffix is appended to the name</param>
		/// <returns>The cloned entity</returns>
		public KostenPostEntity GetClone(ORMRAMING.CollectionClasses.FaseCollection clonedFaseEntities, bool addCopySuffixToName)
		{
			// Builds the copy as a separate new entity rather than reusing this one, so the source
			// item and its periods stay unchanged and can still be saved on their own.
			KostenPostEntity clone = new KostenPostEntity();
			// CloneAsDirty copies every field value and marks them changed, so the clone will be
			// written in full when it is saved as a new row.
			clone.Fields = (IEntityFields)Fields.CloneAsDirty();
			if (addCopySuffixToName)
			{
				// The suffix is appended after the field copy, so it lands on the copied name; for
				// example "Grondwerk" becomes "Grondwerk (kopie)".
				clone.Naam += " (kopie)";
			}
			// IsNew must be set so the save inserts a row instead of updating the row of the
			// source item, whose fields were just copied.
			clone.IsNew = true;
			// Only standaardPost items record the id they had before cloning; UpdateClonedIdsInFormula
			// later looks that id up in aggregation formulas to swap in the new id.
			if (clone.KostenpostType == (int)enmKostenpostType.standaardPost)
			{
				// This reads KostenPostId before it is replaced below, so it still holds the
				// source id copied along with the fields.
				clone.IdBeforeCloningTmp = KostenPostId;
			}
			// A fresh primary key is required, because the copied fields still carry the source
			// item's id.
			clone.KostenPostId = Guid.NewGuid();
			for (int i = 0; i < KostenPeriode.Count; i++)
			{
				KostenPeriodeEntity periode = new KostenPeriodeEntity();
				// Each period is copied field by field, so it keeps its amounts and its phase
				// reference until they are remapped below.
				periode.Fields = (IEntityFields)KostenPeriode[i].Fields.CloneAsDirty();
				// A new key keeps the copied period from clashing with the source period it was
				// copied from.
				periode.KostenPeriodeId = Guid.NewGuid();
				// When clonedFaseEntities is null, every period keeps pointing at the phase of the
				// source period.
				if (clonedFaseEntities != null)
				{
					// A period without a phase needs no remapping and is copied as it is, even
					// when cloned phases are given.
					if (periode.FaseId.HasValue)
					{
						bool found = false;
						// The scan does not stop at the first match; if two cloned phases carry
						// the same pre-clone id, the last one found wins.
						foreach (FaseEntity fase in clonedFaseEntities)
						{
							// Matching is done on the id each cloned phase had before cloning,
							// which equals the phase id held by the source period.
							if (fase.IdBeforeCloningTmp == periode.FaseId)
							{
								periode.FaseId = fase.FaseId;
								found = true;
							}
						}
						// A phased period with no matching cloned phase would point at a phase
						// outside the cloned set, so cloning fails here instead of producing a
						// half-linked copy.
						if (!found)
						{
							throw new Exception("Fout bij klonen van " + periode.UserFriendlyTypeName + " '" + periode.Naam + "': geen gekloonde fase gevonden");
						}
					}
				}
				periode.IsNew = true;
				// The copied period's foreign key is set to the clone's new id, so it belongs to
				// the clone and not to the source item.
				periode.KostenPostId = clone.KostenPostId;
				// Adding to clone.KostenPeriode on a new entity starts its lazy fetch of periods;
				// with the new id no stored periods match, so only the copies remain.
				clone.KostenPeriode.Add(periode);
			}
			return clone;
		}

		/// <summary>Replaces the ids of the original cost items in the aggregation formulas by the ids of their clones.</summary>
		public void UpdateClonedIdsInFormula()
		{
			// Only aggregation items (aggregatiePost) carry formulas; for any other type this throws.
			if (KostenpostType != (int)enmKostenpostType.aggregatiePost)
			{
				throw new Exception();
			}
			foreach (KostenPeriodeEntity periode in KostenPeriode)
			{
				// Each formula has the old ids of the sibling items returned for aggregation
				// replaced by their new ids, so after a group is cloned the formula refers to the
				// cloned items.
				foreach (KostenPostEntity post in KostenGroep.KostenPost.GetKostenpostenVoorAggregatie())
				{
					// This relies on every returned item having been cloned first; a null
					// IdBeforeCloningTmp turns into an empty search string, which String.Replace
					// rejects with an exception.
					periode.AggregatieFormule = periode.AggregatieFormule.Replace(post.IdBeforeCloningTmp.ToString(), post.KostenPostId.ToString());
				}
			}
		}

		/// <summary>Gets the collection which tracks the cost periods removed from KostenPeriode.</summary>
		public ORMRAMING.CollectionClasses.KostenPeriodeCollection KostenPeriodeRemovedEntitiesTracker
		{
			get
			{
				// The tracker is created on first access, so removals from KostenPeriode are
				// recorded from then on and can later be deleted from the store.
				if (KostenPeriode.RemovedEntitiesTracker == null)
				{
					KostenPeriode.RemovedEntitiesTracker = new ORMRAMING.CollectionClasses.KostenPeriodeCollection();
				}
				return (ORMRAMING.CollectionClasses.KostenPeriodeCollection)KostenPeriode.RemovedEntitiesTracker;
			}
		}

		/// <summary>Gets the cost period of the phase passed in, or null if there is none.</summary>
		public KostenPeriodeEntity GetPeriodeForFase(Guid faseId)
		{
			// SingleOrDefault throws when more than one period is linked to the same phase, so at
			// most one period per phase is expected.
			return KostenPeriode.Where(x => x.FaseId == faseId).SingleOrDefault();
		}

		/// <summary>Gets the cost period which covers the aftercare year passed in, or null if there is none.</summary>
		public KostenPeriodeEntity GetPeriodeForNazorgjaar(double nazorgJaar)
		{
			// Both bounds are inclusive, and periods must not overlap: SingleOrDefault throws when
			// two periods cover the same aftercare year.
			return KostenPeriode.Where(x => x.NazorgjaarEersteUitgave() <= nazorgJaar && x.NazorgjaarLaatsteUitgave() >= nazorgJaar).SingleOrDefault();
		}

		public string UserFriendlyTypeName
		{
			get
			{
				// The types are standaardPost for a cost item, aggregatiePost for an aggregation
				// item and ncwPost for a risk or windfall; any other value throws.
				switch (KostenpostType)
				{
					case (int)enmKostenpostType.aggregatiePost:
						return "Aggregatiepost";
					case (int)enmKostenpostType.ncwPost:
						return "Risico/financiële meevaller";
					case (int)enmKostenpostType.standaardPost:
						return "Kostenpost";
					default:
						throw new NotSupportedException();
				}
			}
		}

		public string NCWInvoerText
		{
			get
			{
				// Only ncwPost items have a directly entered net present value; for every other
				// type this shows "nvt".
				if (KostenpostType == (int)enmKostenpostType.ncwPost)
				{
					// The format has no decimals and shows nothing for a null value; for example
					// 1234567 appears as "€ 1,234,567" with the current culture's group separator.
					return string.Format("€ {0:#,###}", Ncwinvoer);
				}
				return "nvt";
			}
		}

		public string SamenloopText
		{
			get
			{
				// ncwPost items have no concurrency percentage, so "nvt" is shown for them.
				if (KostenpostType == (int)enmKostenpostType.ncwPost)
				{
					return "nvt";
				}
				// The value is shown with two decimals and a percent sign, without scaling; for
				// example 12.5 appears as "12.50%".
				return string.Format("{0:#0.00}%", Samenloop);
			}
		}

		/// <summary>Adds the cash flow totals of all cost periods for the aftercare year passed in.</summary>
		public bool GetCashflowTotaal(double nazorgJaar, ref decimal jaarBedragPPinvoer, ref decimal jaarBedragPPjaarVanUitgave, ref decimal jaarBedragPPjaarAanvangNazorg, ref int aantalKeer)
		{
			// Each period adds its own share into the ref totals, so the caller must reset them
			// before calling; this always returns true.
			foreach (KostenPeriodeEntity periode in KostenPeriode)
			{
				periode.GetCashflowTotaal(nazorgJaar, ref jaarBedragPPinvoer, ref jaarBedragPPjaarVanUitgave, ref jaarBedragPPjaarAanvangNazorg, ref aantalKeer);
			}
			return true;
		}

		/// <summary>Gets the yearly amount, at input price level, of the cash flow incident in the aftercare year passed in.</summary>
		public decimal GetCashflowJaarbedragPPinvoer(double nazorgJaar)
		{
			KostenPeriodeEntity periode = GetPeriodeForNazorgjaar(nazorgJaar);
			// When no period covers the year, or the period has no incident for it, the amount is
			// zero rather than null.
			if (periode == null)
			{
				return 0m;
			}
			CashflowIncident incident = periode.CashflowIncidenten.GetCashflowIncidentByNazorgJaar(nazorgJaar);
			if (incident != null)
			{
				return incident.JaarBedragPPinvoer;
			}
			return 0m;
		}

		public decimal NcwcalcResult
		{
			get
			{
				// For ncwPost items the entered value is the result; a null entry counts as zero.
				if (KostenpostType == (int)enmKostenpostType.ncwPost)
				{
					return Ncwinvoer ?? 0m;
				}
				decimal result = 0m;
				// The periods are summed only when the whole calculation state is OK; otherwise
				// the result is 0, which cannot be told apart from a real zero except through
				// NcwCalcResultTypeST.
				if (NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol)
				{
					foreach (KostenPeriodeEntity periode in KostenPeriode)
					{
						result += periode.NcwcalcResult;
					}
				}
				return result;
			}
		}

		public Nullable<decimal> NcwCalcResultRel
		{
			get
			{
				KostenGroepEntity project = GetProject();
				// The share is only computed when the project result is valid and not zero, so no
				// division by zero can occur; otherwise it returns null.
				if (project.NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol && project.NcwcalcResult != 0m)
				{
					// This is a percentage of the project total; for example an item result of 250
					// against a project result of 1000 gives 25.
					return NcwcalcResult / project.NcwcalcResult * 100m;
				}
				return null;
			}
		}

		public string NcwCalcResultRelText
		{
			get
			{
				// An empty string is shown when no share can be computed.
				if (NcwCalcResultRel.HasValue)
				{
					// One decimal is shown, without further scaling; for example 25 becomes
					// "25.0%".
					return string.Format("{0:#0.0}%", NcwCalcResultRel);
				}
				return "";
			}
		}

		public Nullable<Guid> NcwRunId
		{
			get { return m_ncwRunId; }
			set { m_ncwRunId = value; }
		}

		public string NCWCalcResultText
		{
			get
			{
				// Any state other than OK shows an error text instead of an amount.
				if (NcwCalcResultTypeST == enmNCWcalcResultType.calculatieSuccesvol)
				{
					return string.Format("€ {0:#,##0.00}", NcwcalcResult);
				}
				return "Fout bij berekening";
			}
		}

		public enmNCWcalcResultType NcwCalcResultTypeST
		{
			get
			{
				// The state is worked out again from the periods on every read and is not stored.
				return Common.GetNCWCalcResultType(null, KostenPeriode);
			}
		}

		/// <summary>Gets the project cost group this cost item belongs to.</summary>
		public KostenGroepEntity GetProject()
		{
			return KostenGroep.GetProject();
		}

		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary>Retrieves all related entities of type 'KostenPeriodeEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the collection and will rerun the complete query instead</param>
		/// <returns>Filled collection with all related entities of type 'KostenPeriodeEntity'</returns>
		public ORMRAMING.CollectionClasses.KostenPeriodeCollection GetMultiKostenPeriode(bool forceFetch)
		{
			return GetMultiKostenPeriode(forceFetch, _kostenPeriode.EntityFactoryToUse, null);
		}

		/// <summary>Retrieves all related entities of type 'KostenPeriodeEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">When set to true it will refetch the collection from the persistent storage, overwriting any changed entities</param>
		/// <param name="filter">Extra filter to limit the entities to fetch in the collection</param>
		/// <returns>Filled collection</returns>
		public ORMRAMING.CollectionClasses.KostenPeriodeCollection GetMultiKostenPeriode(bool forceFetch, IPredicateExpression filter)
		{
			return GetMultiKostenPeriode(forceFetch, _kostenPeriode.EntityFactoryToUse, filter);
		}

		/// <summary>Retrieves all related entities of type 'KostenPeriodeEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">When set to true it will refetch the collection from the persistent storage, overwriting any changed entities</param>
		/// <param name="entityFactoryToUse">Entity factory which' requested entity will be used to create new entities</param>
		/// <returns>Filled collection</returns>
		public ORMRAMING.CollectionClasses.KostenPeriodeCollection GetMultiKostenPeriode(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			return GetMultiKostenPeriode(forceFetch, entityFactoryToUse, null);
		}

		/// <summary>Retrieves all related entities of type 'KostenPeriodeEntity' using a relation of type '1:n'.</summary>
		/// <param name="forceFetch">When set to true it will refetch the collection from the persistent storage, overwriting any changed entities</param>
		/// <param name="entityFactoryToUse">Entity factory which' requested entity will be used to create new entities</param>
		/// <param name="filter">Extra filter to limit the entities to fetch in the collection</param>
		/// <returns>Filled collection</returns>
		public virtual ORMRAMING.CollectionClasses.KostenPeriodeCollection GetMultiKostenPeriode(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if(!_alreadyFetchedKostenPeriode || forceFetch || _alwaysFetchKostenPeriode)
			{
				if(!IsSerializing && !IsDeserializing && !InDesignMode)
				{
					if(ParticipatesInTransaction && !_kostenPeriode.ParticipatesInTransaction)
					{
						Transaction.Add(_kostenPeriode);
					}
					// The collection is not cleared before loading unless forceFetch is set, so
					// entities already in it are kept and merged.
					_kostenPeriode.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse!=null)
					{
						_kostenPeriode.EntityFactoryToUse = entityFactoryToUse;
					}
					_kostenPeriode.GetMultiManyToOne(null, this, filter);
					// This is reset afterwards, so later GetMulti calls on the collection clear it
					// as usual.
					_kostenPeriode.SuppressClearInGetMulti=false;
					_alreadyFetchedKostenPeriode = true;
				}
			}
			return _kostenPeriode;
		}

		/// <summary> Sets the collection parameters for the collection for 'KostenPeriode'. These settings will be taken into account
		/// when the property KostenPeriode is requested or GetMultiKostenPeriode is called.</summary>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Specifies the order in which the entities are fetched. Specify null if no sorting is required.</param>
		public virtual void SetCollectionParametersKostenPeriode(long maxNumberOfItemsToReturn, ISortExpression sortClauses) 
		{
			_kostenPeriode.SortClauses=sortClauses;
			_kostenPeriode.MaxNumberOfItemsToReturn = maxNumberOfItemsToReturn;
		}
		
		/// <summary>Retrieves all related entities of type 'FaseEntity' using a relation of type 'm:n'.</summary>
		/// <param name="forceFetch">When set to true it will refetch the collection from the persistent storage, overwriting any changed entities.</param>
		/// <returns>Filled collection</returns>
		public ORMRAMING.CollectionClasses.FaseCollection GetMultiFaseCollectionViaKostenPeriode(bool forceFetch)
		{
			return GetMultiFaseCollectionViaKostenPeriode(forceFetch, _faseCollectionViaKostenPeriode.EntityFactoryToUse);
		}

		/// <summary>Retrieves all related entities of type 'FaseEntity' using a relation of type 'm:n'.</summary>
		/// <param name="forceFetch">When set to true it will refetch the collection from the persistent storage, overwriting any changed entities</param>
		/// <param name="entityFactoryToUse">Entity factory which' requested entity will be used to create new entities</param>
		/// <returns>Filled collection</returns>
		public ORMRAMING.CollectionClasses.FaseCollection GetMultiFaseCollectionViaKostenPeriode(bool forceFetch, IEntityFactory entityFactoryToUse)
		{
			if(!_alreadyFetchedFaseCollectionViaKostenPeriode || forceFetch || _alwaysFetchFaseCollectionViaKostenPeriode)
			{
				if(!IsSerializing && !IsDeserializing && !InDesignMode)
				{
					if(ParticipatesInTransaction && !_faseCollectionViaKostenPeriode.ParticipatesInTransaction)
					{
						Transaction.Add(_faseCollectionViaKostenPeriode);
					}
					IPredicateExpression filter = new PredicateExpression();
					// The alias must match the one used in GetRelationsForField, or the filter
					// will not bind to the joined KostenPost table.
					filter.Add(new FieldCompareValuePredicate(KostenPostFields.KostenPostId, ComparisonOperator.Equal, this.KostenPostId, "KostenPostEntity__"));

					_faseCollectionViaKostenPeriode.SuppressClearInGetMulti=!forceFetch;
					if(entityFactoryToUse!=null)
					{
						_faseCollectionViaKostenPeriode.EntityFactoryToUse = entityFactoryToUse;
					}
					_faseCollectionViaKostenPeriode.GetMulti(filter, GetRelationsForField("FaseCollectionViaKostenPeriode"));
					_faseCollectionViaKostenPeriode.SuppressClearInGetMulti=false;
					_alreadyFetchedFaseCollectionViaKostenPeriode = true;
				}
			}
			return _faseCollectionViaKostenPeriode;
		}

		/// <summary> Sets the collection parameters for the collection for 'FaseCollectionViaKostenPeriode'. These settings will be taken into account
		/// when the property FaseCollectionViaKostenPeriode is requested or GetMultiFaseCollectionViaKostenPeriode is called.</summary>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Specifies the order in which the entities are fetched. Specify null if no sorting is required.</param>
		public virtual void SetCollectionParametersFaseCollectionViaKostenPeriode(long maxNumberOfItemsToReturn, ISortExpression sortClauses) 
		{
			_faseCollectionViaKostenPeriode.SortClauses=sortClauses;
			_faseCollectionViaKostenPeriode.MaxNumberOfItemsToReturn = maxNumberOfItemsToReturn;
		}

		/// <summary>Retrieves the related entity of type 'KostenGroepEntity' which is related to this entity.</summary>
		/// <returns>A fetched entity of type 'KostenGroepEntity' which is related to this entity.</returns>
		public KostenGroepEntity GetSingleKostenGroep()
		{
			return GetSingleKostenGroep(false);
		}

		/// <summary>Retrieves the related entity of type 'KostenGroepEntity' which is related to this entity.</summary>
		/// <param name="forceFetch">if true, it will discard any changes currently in the currently loaded related entity and will refetch the entity from the persistent storage</param>
		/// <returns>A fetched entity of type 'KostenGroepEntity' which is related to this entity.</returns>
		public virtual KostenGroepEntity GetSingleKostenGroep(bool forceFetch)
		{
			if(!_alreadyFetchedKostenGroep || forceFetch || _alwaysFetchKostenGroep)
			{
				if(!IsSerializing && !IsDeserializing && !InDesignMode)
				{
					var useLazyLoading = CheckIfLazyLoadingShouldOccur(Relations.KostenGroepEntityUsingKostenGroepId);
					var newEntity = new KostenGroepEntity();
					if(ParticipatesInTransaction)
					{
						Transaction.Add(newEntity);
					}
					bool fetchResult = false;
					if(useLazyLoading)
					{
						// The group is only fetched when lazy loading is allowed for this
						// relation; otherwise fetchResult stays false.
						fetchResult = newEntity.FetchUsingPK(this.KostenGroepId);
					}
					if(fetchResult)
					{
						if(ActiveContext!=null)
						{
							// When a context is active, the fetched group is swapped for the
							// instance the context already tracks, so one group has one object.
							newEntity = (KostenGroepEntity)ActiveContext.Get(newEntity);
						}
						KostenGroep = newEntity;
					}
					else
					{
						if (_kostenGroepReturnsNewIfNotFound)
						{
							// Without lazy loading, an already set group is kept; a new empty
							// group is only set when none was present.
							if (useLazyLoading || (!useLazyLoading && _kostenGroep == null))
							{
								KostenGroep = newEntity;
							}
						}
						else
						{
							KostenGroep = null;
						}
					}
					// A group that was not found does not count as fetched, so the next read tries
					// again.
					_alreadyFetchedKostenGroep = fetchResult;
					// A new entity that was not found is taken out of the transaction again, so it
					// is not saved along with it.
					if(ParticipatesInTransaction && !fetchResult)
					{
						Transaction.Remove(newEntity);
					}
				}
			}
			return _kostenGroep;
		}

		/// <summary> Performs the insert action of a new Entity to the persistent storage.</summary>
		/// <returns>true if succeeded, false otherwise</returns>
		protected override bool InsertEntity()
		{
			KostenPostDAO dao = (KostenPostDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Adds the internals to the active context. </summary>
		protected override void AddInternalsToContext()
		{
			_kostenPeriode.ActiveContext = this.ActiveContext;
			_faseCollectionViaKostenPeriode.ActiveContext = this.ActiveContext;
			if(_kostenGroep!=null)
			{
				_kostenGroep.ActiveContext = this.ActiveContext;
			}
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		/// <returns>true if succeeded, false otherwise</returns>
		protected override bool UpdateEntity()
		{
			KostenPostDAO dao = (KostenPostDAO)CreateDAOInstance();
			return dao.UpdateExisting(base.Fields, base.Transaction);
		}
		
		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		/// <param name="updateRestriction">Predicate expression, meant for concurrency checks in an Update query</param>
		/// <returns>true if succeeded, false otherwise</returns>
		protected override bool UpdateEntity(IPredicate updateRestriction)
		{
			KostenPostDAO dao = (KostenPostDAO)CreateDAOInstance();
			return dao.UpdateExisting(base.Fields, base.Transaction, updateRestriction);
		}

		/// <summary> Initializes the class with empty data, as if it is a new Entity based on a new PK</summary>
		protected virtual void InitClassEmpty(IValidator validatorToUse)
		{
			OnInitializing();
			this.Fields = CreateFields();
			this.IsNew = true;
			this.Validator = validatorToUse;
			
			InitClassMembers();

			OnInitialized();
		}
		
		/// <summary>Creates entity fields object for this entity. Used in constructor to setup this entity in a polymorphic scenario.</summary>
		/// <returns>IEntityFields object to use for this entity</returns>
		protected virtual IEntityFields CreateFields()
		{
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPostEntity);
		}

		/// <summary> Creates a new ITransaction object, using the connection string for the actual task</summary>
		/// <param name="levelOfIsolation">The level of isolation.</param>
		/// <param name="name">Name for transaction.</param>
		/// <returns>Requested ITransaction object</returns>
		protected override ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}

		/// <summary> Creates a new ITypeDefaultValue provider object, which provides services to retrieve database specific type default values.</summary>
		/// <returns>Requested ITypeDefaultValue object</returns>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}

		/// <summary>Gets all related data objects, stored by name. The name is the field name mapped onto the relation for that particular data element.</summary>
		/// <returns>Dictionary with per name the related referenced data element, which can be an entity collection or an entity or null</returns>
		public override Dictionary<string, object> GetRelatedData()
		{
			var toReturn = new Dictionary<string, object>();
			toReturn.Add("KostenGroep", _kostenGroep);
			toReturn.Add("KostenPeriode", _kostenPeriode);
			toReturn.Add("FaseCollectionViaKostenPeriode", _faseCollectionViaKostenPeriode);
			return toReturn;
		}

		/// <summary> Initializes the class for loading the entity with the specified PK.</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="validator">The custom validator object for this KostenPostEntity</param>
		/// <param name="prefetchPathToUse">The prefetch path to use for this fetch</param>
		protected virtual void InitClassFetch(System.Guid kostenPostId, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();

			this.Validator = validator;
			InitClassMembers();
			this.Fields = CreateFields();
			
			// A failed fetch leaves the entity marked new, so saving it inserts a row with the
			// given id.
			bool wasSuccesful = Fetch(kostenPostId, prefetchPathToUse, null, null); 
			this.IsNew = wasSuccesful==false; 

			OnInitialized();
		}

		/// <summary> Initializes the class members</summary>
		private void InitClassMembers()
		{
			_kostenPeriode = new ORMRAMING.CollectionClasses.KostenPeriodeCollection(new KostenPeriodeEntityFactory());
			_kostenPeriode.SetContainingEntityInfo(this, "KostenPost");
			_alwaysFetchKostenPeriode = false;
			_alreadyFetchedKostenPeriode = false;

			_faseCollectionViaKostenPeriode = new ORMRAMING.CollectionClasses.FaseCollection(new FaseEntityFactory());
			_alwaysFetchFaseCollectionViaKostenPeriode = false;
			_alreadyFetchedFaseCollectionViaKostenPeriode = false;
			_kostenGroep = null;
			_kostenGroepReturnsNewIfNotFound = true;
			_alwaysFetchKostenGroep = false;
			_alreadyFetchedKostenGroep = false;

			PerformDependencyInjection();
			
			OnInitClassMembersComplete();
		}

		/// <summary>Initializes the hashtables for the maps of Property-to-Fieldname and Fieldname-to-Property for this entity</summary>
		private static void SetupCustomPropertyHashtables()
		{
			_customProperties = new Dictionary<string, string>();
			_fieldsCustomProperties = new Dictionary<string, Dictionary<string, string>>();

			Dictionary<string, string> fieldHashtable = null;
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenPostId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenGroepId", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Naam", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("IsGefaseerd", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("SortNr", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Opmerking", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("KostenpostType", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Ncwinvoer", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Samenloop", fieldHashtable);
			fieldHashtable = new Dictionary<string, string>();
			_fieldsCustomProperties.Add("Saved", fieldHashtable);
		}

		/// <summary>Removes the sync logic for member _kostenGroep</summary>
		/// <param name="signalRelatedEntity">If set to true, it will call the related entity's UnsetRelatedEntity method</param>
		/// <param name="resetFKFields">if set to true it will also reset the FK fields pointing to the related entity</param>
		private void DesetupSyncKostenGroep(bool signalRelatedEntity, bool resetFKFields)
		{
			base.PerformDesetupSyncRelatedEntity( _kostenGroep, new PropertyChangedEventHandler( OnKostenGroepPropertyChanged ), "KostenGroep", Relations.KostenGroepEntityUsingKostenGroepId, true, signalRelatedEntity, "KostenPost", resetFKFields, new int[] { (int)KostenPostFieldIndex.KostenGroepId } );
			_kostenGroep = null;
		}
		
		/// <summary>Setup the sync logic for member _kostenGroep</summary>
		/// <param name="relatedEntity">Instance to set as the related entity of type entityType</param>
		private void SetupSyncKostenGroep(IEntity relatedEntity)
		{
			// Setting the same group again does nothing, which avoids unhooking and hooking its
			// events again for no reason.
			if(_kostenGroep!=relatedEntity)
			{	
				// The old group is unhooked first, with its foreign key reset, before the new one
				// is linked.
				DesetupSyncKostenGroep(true, true);
				_kostenGroep = (KostenGroepEntity)relatedEntity;
				base.PerformSetupSyncRelatedEntity( _kostenGroep, new PropertyChangedEventHandler( OnKostenGroepPropertyChanged ), "KostenGroep", Relations.KostenGroepEntityUsingKostenGroepId, true, ref _alreadyFetchedKostenGroep, new string[] { } );
			}
		}
		
		/// <summary>Handles property change notifications of KostenGroep properties.</summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">property changed event arguments</param>
		private void OnKostenGroepPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
				default:
					break;
			}
		}

		/// <summary> Fetches from the persistent storage the Entity of type KostenPost.</summary>
		/// <param name="kostenPostId">PK value for KostenPost which data should be fetched into this KostenPost object</param>
		/// <param name="prefetchPathToUse">The prefetch path to use.</param>
		/// <param name="contextToUse">The context to add the entity to if the fetch was succesful, and before the prefetch path is fetched.</param>
		/// <param name="excludedIncludedFields">The list of fields to exclude or include from materialization and fetch (depending on the setting of LLBLGenProISets)</param>
		/// <returns>true if the Fetch succeeded, false otherwise</returns>
		private bool Fetch(System.Guid kostenPostId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				IDao dao = this.CreateDAOInstance();
				this.Fields[(int)KostenPostFieldIndex.KostenPostId].ForcedCurrentValueWrite(kostenPostId);
				dao.FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				OnFetchComplete();
			}
		}

		/// <summary>Creates the DAO instance for this type</summary>
		/// <returns>the dao instance for this type</returns>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateKostenPostDAO();
		}
		
		/// <summary> Creates the entity factory for this type.</summary>
		/// <returns>the entity factory for this type</returns>
		protected override IEntityFactory CreateEntityFactory()
		{
			return new KostenPostEntityFactory();
		}

		#region Class Property Declarations
		/// <summary>The relations object holding all relations of this entity with other entity classes.</summary>
		public static ORMRAMING.RelationClasses.KostenPostRelations Relations
		{
			get	{ return new ORMRAMING.RelationClasses.KostenPostRelations(); }
		}
		
		/// <summary>The custom properties for this entity type.</summary>
		public static Dictionary<string, string> CustomProperties
		{
			get { return _customProperties;}
		}

		/// <summary> Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'KostenPeriode' for this entity.</summary>
		/// <returns>Ready to use IPrefetchPathElement implementation.</returns>
		public static IPrefetchPathElement PrefetchPathKostenPeriode
		{
			get { return new PrefetchPathElement(new ORMRAMING.CollectionClasses.KostenPeriodeCollection(), (IEntityRelation)GetRelationsForField("KostenPeriode")[0], (int)ORMRAMING.EntityType.KostenPostEntity, (int)ORMRAMING.EntityType.KostenPeriodeEntity, 0, null, null, null, "KostenPeriode", RelationType.OneToMany); }
		}

		/// <summary> Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'Fase' for this entity.</summary>
		/// <returns>Ready to use IPrefetchPathElement implementation.</returns>
		public static IPrefetchPathElement PrefetchPathFaseCollectionViaKostenPeriode
		{
			get
			{
				IEntityRelation intermediateRelation = Relations.KostenPeriodeEntityUsingKostenPostId;
				// This sets aliases on a new relation object, because Relations builds a new
				// instance on every read.
				intermediateRelation.SetAliases(string.Empty, "KostenPeriode_");
				return new PrefetchPathElement(new ORMRAMING.CollectionClasses.FaseCollection(), intermediateRelation, (int)ORMRAMING.EntityType.KostenPostEntity, (int)ORMRAMING.EntityType.FaseEntity, 0, null, null, GetRelationsForField("FaseCollectionViaKostenPeriode"), "FaseCollectionViaKostenPeriode", RelationType.ManyToMany);
			}
		}

		/// <summary> Creates a new PrefetchPathElement object which contains all the information to prefetch the related entities of type 'KostenGroep' for this entity.</summary>
		/// <returns>Ready to use IPrefetchPathElement implementation.</returns>
		public static IPrefetchPathElement PrefetchPathKostenGroep
		{
			get { return new PrefetchPathElement(new ORMRAMING.CollectionClasses.KostenGroepCollection(), (IEntityRelation)GetRelationsForField("KostenGroep")[0], (int)ORMRAMING.EntityType.KostenPostEntity, (int)ORMRAMING.EntityType.KostenGroepEntity, 0, null, null, null, "KostenGroep", RelationType.ManyToOne); }
		}

		/// <summary>Returns the full name for this entity.</summary>
		[XmlIgnore]
		[Browsable(false)]
		public override string LLBLGenProEntityName
		{
			get { return "KostenPostEntity";}
		}

		/// <summary> The custom properties for the type of this entity instance.</summary>
		[Browsable(false)]
		[XmlIgnore]
		public override Dictionary<string, string> CustomPropertiesOfType
		{
			get { return CustomProperties;}
		}

		/// <summary> The custom properties for the fields of this entity type.</summary>
		public static Dictionary<string, Dictionary<string, string>> FieldsCustomProperties
		{
			get { return _fieldsCustomProperties;}
		}

		/// <summary> The custom properties for the fields of the type of this entity instance.</summary>
		[XmlIgnore]
		[Browsable(false)]
		public override Dictionary<string, Dictionary<string, string>> FieldsCustomPropertiesOfType
		{
			get { return FieldsCustomProperties;}
		}

		/// <summary> The KostenPostId property of the Entity KostenPost</summary>
		public virtual System.Guid KostenPostId
		{
			get { return (System.Guid)GetValue((int)KostenPostFieldIndex.KostenPostId, true); }
			set	{ SetValue((int)KostenPostFieldIndex.KostenPostId, value, true); }
		}

		/// <summary> The KostenGroepId property of the Entity KostenPost</summary>
		public virtual System.Guid KostenGroepId
		{
			get { return (System.Guid)GetValue((int)KostenPostFieldIndex.KostenGroepId, true); }
			set	{ SetValue((int)KostenPostFieldIndex.KostenGroepId, value, true); }
		}

		/// <summary> The Naam property of the Entity KostenPost</summary>
		public virtual System.String Naam
		{
			get { return (System.String)GetValue((int)KostenPostFieldIndex.Naam, true); }
			set	{ SetValue((int)KostenPostFieldIndex.Naam, value, true); }
		}

		/// <summary> The IsGefaseerd property of the Entity KostenPost</summary>
		public virtual System.Boolean IsGefaseerd
		{
			get { return (System.Boolean)GetValue((int)KostenPostFieldIndex.IsGefaseerd, true); }
			set	{ SetValue((int)KostenPostFieldIndex.IsGefaseerd, value, true); }
		}

		/// <summary> The SortNr property of the Entity KostenPost</summary>
		public virtual System.Int32 SortNr
		{
			get { return (System.Int32)GetValue((int)KostenPostFieldIndex.SortNr, true); }
			set	{ SetValue((int)KostenPostFieldIndex.SortNr, value, true); }
		}

		/// <summary> The Opmerking property of the Entity KostenPost</summary>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)KostenPostFieldIndex.Opmerking, true); }
			set	{ SetValue((int)KostenPostFieldIndex.Opmerking, value, true); }
		}

		/// <summary> The KostenpostType property of the Entity KostenPost</summary>
		public virtual System.Int32 KostenpostType
		{
			get { return (System.Int32)GetValue((int)KostenPostFieldIndex.KostenpostType, true); }
			set	{ SetValue((int)KostenPostFieldIndex.KostenpostType, value, true); }
		}

		/// <summary> The Ncwinvoer property of the Entity KostenPost</summary>
		public virtual Nullable<System.Decimal> Ncwinvoer
		{
			get { return (Nullable<System.Decimal>)GetValue((int)KostenPostFieldIndex.Ncwinvoer, false); }
			set	{ SetValue((int)KostenPostFieldIndex.Ncwinvoer, value, true); }
		}

		/// <summary> The Samenloop property of the Entity KostenPost</summary>
		public virtual System.Single Samenloop
		{
			get { return (System.Single)GetValue((int)KostenPostFieldIndex.Samenloop, true); }
			set	{ SetValue((int)KostenPostFieldIndex.Samenloop, value, true); }
		}

		/// <summary> The Saved property of the Entity KostenPost</summary>
		public virtual System.DateTime Saved
		{
			get { return (System.DateTime)GetValue((int)KostenPostFieldIndex.Saved, true); }
			set	{ SetValue((int)KostenPostFieldIndex.Saved, value, true); }
		}

		/// <summary> Retrieves all related entities of type 'KostenPeriodeEntity' using a relation of type '1:n'.</summary>
		public virtual ORMRAMING.CollectionClasses.KostenPeriodeCollection KostenPeriode
		{
			get	{ return GetMultiKostenPeriode(false); }
		}

		/// <summary> Gets / sets the lazy loading flag for KostenPeriode. When set to true, KostenPeriode is always refetched from the 
		/// persistent storage. When set to false, the data is only fetched the first time KostenPeriode is accessed.</summary>
		[Browsable(false)]
		public bool AlwaysFetchKostenPeriode
		{
			get	{ return _alwaysFetchKostenPeriode; }
			set	{ _alwaysFetchKostenPeriode = value; }	
		}		
				
		/// <summary>Gets / Sets the lazy loading flag if the property KostenPeriode already has been fetched. Setting this property to false when KostenPeriode has been fetched
		/// will clear the KostenPeriode collection well. Setting this property to true while KostenPeriode hasn't been fetched disables lazy loading for KostenPeriode</summary>
		[Browsable(false)]
		public bool AlreadyFetchedKostenPeriode
		{
			get { return _alreadyFetchedKostenPeriode;}
			set 
			{
				// Setting this to false after a fetch empties the collection, so the next access
				// loads it from the store again.
				if(_alreadyFetchedKostenPeriode && !value && (_kostenPeriode != null))
				{
					_kostenPeriode.Clear();
				}
				_alreadyFetchedKostenPeriode = value;
			}
		}

		/// <summary> Retrieves all related entities of type 'FaseEntity' using a relation of type 'm:n'.</summary>
		public virtual ORMRAMING.CollectionClasses.FaseCollection FaseCollectionViaKostenPeriode
		{
			get { return GetMultiFaseCollectionViaKostenPeriode(false); }
		}

		/// <summary> Gets / sets the lazy loading flag for FaseCollectionViaKostenPeriode. When set to true, FaseCollectionViaKostenPeriode is always refetched from the 
		/// persistent storage. When set to false, the data is only fetched the first time FaseCollectionViaKostenPeriode is accessed.</summary>
		[Browsable(false)]
		public bool AlwaysFetchFaseCollectionViaKostenPeriode
		{
			get	{ return _alwaysFetchFaseCollectionViaKostenPeriode; }
			set	{ _alwaysFetchFaseCollectionViaKostenPeriode = value; }
		}
				
		/// <summary>Gets / Sets the lazy loading flag if the property FaseCollectionViaKostenPeriode already has been fetched. Setting this property to false when FaseCollectionViaKostenPeriode has been fetched
		/// will clear the FaseCollectionViaKostenPeriode collection well. Setting this property to true while FaseCollectionViaKostenPeriode hasn't been fetched disables lazy loading for FaseCollectionViaKostenPeriode</summary>
		[Browsable(false)]
		public bool AlreadyFetchedFaseCollectionViaKostenPeriode
		{
			get { return _alreadyFetchedFaseCollectionViaKostenPeriode;}
			set 
			{
				if(_alreadyFetchedFaseCollectionViaKostenPeriode && !value && (_faseCollectionViaKostenPeriode != null))
				{
					_faseCollectionViaKostenPeriode.Clear();
				}
				_alreadyFetchedFaseCollectionViaKostenPeriode = value;
			}
		}

		/// <summary> Gets / sets related entity of type 'KostenGroepEntity'. This property is not visible in databound grids.
		/// Setting this property to a new object will make the load-on-demand feature to stop fetching data from the database, until you set this
		/// property to null. Setting this property to an entity will make sure that FK-PK relations are synchronized when appropriate.</summary>
		[Browsable(false)]
		public virtual KostenGroepEntity KostenGroep
		{
			get	{ return GetSingleKostenGroep(false); }
			set 
			{ 
				// While deserializing, the link is made directly, because the other side is being
				// restored at the same time.
				if(this.IsDeserializing)
				{
					SetupSyncKostenGroep(value);
				}
				else
				{
					if(value==null)
					{
						if(_kostenGroep != null)
						{
							_kostenGroep.UnsetRelatedEntity(this, "KostenPost");
						}
					}
					else
					{
						if(_kostenGroep!=value)
						{
							((IEntity)value).SetRelatedEntity(this, "KostenPost");
						}
					}
				}
			}
		}

		/// <summary> Gets / sets the lazy loading flag for KostenGroep. When set to true, KostenGroep is always refetched from the 
		/// persistent storage. When set to false, the data is only fetched the first time KostenGroep is accessed.</summary>
		[Browsable(false)]
		public bool AlwaysFetchKostenGroep
		{
			get	{ return _alwaysFetchKostenGroep; }
			set	{ _alwaysFetchKostenGroep = value; }	
		}
				
		/// <summary>Gets / Sets the lazy loading flag if the property KostenGroep already has been fetched. Setting this property to false when KostenGroep has been fetched
		/// will set KostenGroep to null as well. Setting this property to true while KostenGroep hasn't been fetched disables lazy loading for KostenGroep</summary>
		[Browsable(false)]
		public bool AlreadyFetchedKostenGroep
		{
			get { return _alreadyFetchedKostenGroep;}
			set 
			{
				if(_alreadyFetchedKostenGroep && !value)
				{
					// Clearing the flag after a fetch also unlinks the group.
					this.KostenGroep = null;
				}
				_alreadyFetchedKostenGroep = value;
			}
		}

		/// <summary> Gets / sets the flag for what to do if the related entity available through the property KostenGroep is not found
		/// in the database. When set to true, KostenGroep will return a new entity instance if the related entity is not found, otherwise 
		/// null be returned if the related entity is not found.</summary>
		[Browsable(false)]
		public bool KostenGroepReturnsNewIfNotFound
		{
			get	{ return _kostenGroepReturnsNewIfNotFound; }
			set { _kostenGroepReturnsNewIfNotFound = value; }	
		}

		/// <summary> Gets or sets a value indicating whether this entity is a subtype</summary>
		protected override bool LLBLGenProIsSubType
		{
			get { return false;}
		}

		/// <summary> Gets the type of the hierarchy this entity is in. </summary>
		[Browsable(false)]
		[XmlIgnore]
		protected override InheritanceHierarchyType LLBLGenProIsInHierarchyOfType
		{
			get { return InheritanceHierarchyType.None;}
		}
		
		/// <summary>Returns the ORMRAMING.EntityType enum value for this entity.</summary>
		[Browsable(false)]
		[XmlIgnore]
		public override int LLBLGenProEntityTypeValue 
		{ 
			get { return (int)ORMRAMING.EntityType.KostenPostEntity; }
		}
		#endregion

		#region Included code

		/// <summary>Names of the members mapped onto relations of this entity.</summary>
		public static class MemberNames
		{
			public static readonly string KostenGroep = "KostenGroep";
			public static readonly string KostenPeriode = "KostenPeriode";
			public static readonly string FaseCollectionViaKostenPeriode = "FaseCollectionViaKostenPeriode";
		}

		#endregion
	}
}
