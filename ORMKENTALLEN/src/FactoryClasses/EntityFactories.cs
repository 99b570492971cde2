///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.EntityClasses;

namespace ORMKENTALLEN.FactoryClasses
{
	/// <summary>Factory to create new, empty KentalEntity objects.</summary>
	[Serializable]
	public class KentalEntityFactory : EntityFactoryBase<KentalEntity>
	{
		/// <summary>CTor</summary>
		public KentalEntityFactory() : base("KentalEntity", ORMKENTALLEN.EntityType.KentalEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty KentalGroepEntity objects.</summary>
	[Serializable]
	public class KentalGroepEntityFactory : EntityFactoryBase<KentalGroepEntity>
	{
		/// <summary>CTor</summary>
		public KentalGroepEntityFactory() : base("KentalGroepEntity", ORMKENTALLEN.EntityType.KentalGroepEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty RnBsettingEntity objects.</summary>
	[Serializable]
	public class RnBsettingEntityFactory : EntityFactoryBase<RnBsettingEntity>
	{
		/// <summary>CTor</summary>
		public RnBsettingEntityFactory() : base("RnBsettingEntity", ORMKENTALLEN.EntityType.RnBsettingEntity)
		{
		}
	}
}
