using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity AlgParticipantEntity</summary>
	public class AlgParticipantFields
	{
		/// <summary>Creates a new AlgParticipantEntity.AlgParticipantId field instance</summary>
		public static EntityField AlgParticipantId
		{
			// A new field instance is made on each access, so predicates built from it don't share
			// state.
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.AlgParticipantId);}
		}

		/// <summary>Creates a new AlgParticipantEntity.SettingAlgemeenId field instance</summary>
		public static EntityField SettingAlgemeenId
		{
			// Participants belong to a general settings row through this foreign key.
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.SettingAlgemeenId);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Rol field instance</summary>
		public static EntityField Rol
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Rol);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Naam field instance</summary>
		public static EntityField Naam
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Naam);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Cp field instance</summary>
		public static EntityField Cp
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Cp);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Tel field instance</summary>
		public static EntityField Tel
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Tel);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Email field instance</summary>
		public static EntityField Email
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Email);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Adres field instance</summary>
		public static EntityField Adres
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Adres);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Referentiecode field instance</summary>
		public static EntityField Referentiecode
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Referentiecode);}
		}

		/// <summary>Creates a new AlgParticipantEntity.Dossiernr field instance</summary>
		public static EntityField Dossiernr
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgParticipantFieldIndex.Dossiernr);}
		}
		
	}
}
