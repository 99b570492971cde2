///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using ORMKENTALLEN.DaoClasses;

namespace ORMKENTALLEN.FactoryClasses
{
	/// <summary>Generic factory for DAO objects.</summary>
	public static class DAOFactory
	{
		/// <summary>Creates a new KentalDAO object</summary>
		public static KentalDAO CreateKentalDAO()
		{
			return new KentalDAO();
		}

		/// <summary>Creates a new KentalGroepDAO object</summary>
		public static KentalGroepDAO CreateKentalGroepDAO()
		{
			return new KentalGroepDAO();
		}

		/// <summary>Creates a new RnBsettingDAO object</summary>
		public static RnBsettingDAO CreateRnBsettingDAO()
		{
			return new RnBsettingDAO();
		}
	}
}
