/*
 * Optional width, height and search-field switch for a list-of-values dialog.
 */
namespace Dalrazo.Rf {

	public class ConfiguracionLov {
		public int? Ancho { get; set; }
		public int? Alto { get; set; }
		public bool CampoBusqueda { get; set; }

		public ConfiguracionLov() {
			CampoBusqueda = true;
		}
	}

}
