///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using ORMRAMING.DaoClasses;

namespace ORMRAMING.FactoryClasses
{
	/// <summary>Generic factory for DAO objects.</summary>
	public static class DAOFactory
	{
		/// <summary>Creates a new AlgInvoerItemDAO object</summary>
		public static AlgInvoerItemDAO CreateAlgInvoerItemDAO()
		{
			return new AlgInvoerItemDAO();
		}

		/// <summary>Creates a new AlgParticipantDAO object</summary>
		public static AlgParticipantDAO CreateAlgParticipantDAO()
		{
			return new AlgParticipantDAO();
		}

		/// <summary>Creates a new FaseDAO object</summary>
		public static FaseDAO CreateFaseDAO()
		{
			return new FaseDAO();
		}

		/// <summary>Creates a new InflatieDAO object</summary>
		public static InflatieDAO CreateInflatieDAO()
		{
			return new InflatieDAO();
		}

		/// <summary>Creates a new KostenGroepDAO object</summary>
		public static KostenGroepDAO CreateKostenGroepDAO()
		{
			return new KostenGroepDAO();
		}

		/// <summary>Creates a new KostenPeriodeDAO object</summary>
		public static KostenPeriodeDAO CreateKostenPeriodeDAO()
		{
			return new KostenPeriodeDAO();
		}

		/// <summary>Creates a new KostenPostDAO object</summary>
		public static KostenPostDAO CreateKostenPostDAO()
		{
			return new KostenPostDAO();
		}

		/// <summary>Creates a new RnBsettingDAO object</summary>
		public static RnBsettingDAO CreateRnBsettingDAO()
		{
			return new RnBsettingDAO();
		}

		/// <summary>Creates a new SettingAlgemeenDAO object</summary>
		public static SettingAlgemeenDAO CreateSettingAlgemeenDAO()
		{
			return new SettingAlgemeenDAO();
		}

		/// <summary>Creates a new SettingFaseringDAO object</summary>
		public static SettingFaseringDAO CreateSettingFaseringDAO()
		{
			return new SettingFaseringDAO();
		}

		/// <summary>Creates a new SettingFinancieelDAO object</summary>
		public static SettingFinancieelDAO CreateSettingFinancieelDAO()
		{
			return new SettingFinancieelDAO();
		}
	}
}
