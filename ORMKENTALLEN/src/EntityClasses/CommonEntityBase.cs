///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.Runtime.Serialization;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMKENTALLEN.EntityClasses
{
	/// <summary>Common base class which is the base class for all generated entities which aren't a subtype of another entity.</summary>
	[Serializable]
	public abstract partial class CommonEntityBase : EntityBase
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
