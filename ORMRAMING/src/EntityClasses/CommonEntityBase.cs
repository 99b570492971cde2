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
using System.Runtime.Serialization;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMRAMING.EntityClasses
{
	/// <summary>Common base class which is the base class for all generated entities which aren't a subtype of another entity.</summary>
	[Serializable]
	public abstract class CommonEntityBase : EntityBase
	{
		/// <summary>CTor</summary>
		protected CommonEntityBase() : base()
		{
		}

		/// <summary>Protected CTor for deserialization</summary>
		protected CommonEntityBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
