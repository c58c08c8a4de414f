/*
 * Static entry points that open a list-of-values form over a plain array of items, with or without
 * a data connection. Every overload funnels into FormularioLov.Abrir. It fills in a default
 * ConfiguracionLov when none is given, unwraps an IConector to its Conexion, and casts the
 * returned object back to T.
 */
using Dalrazo.Datos;
using Dalrazo.Rf.Lov;
using System.Data;

namespace Dalrazo.Rf {

	public static class ListaDeValores {

		public static T Mostrar<T>(string p_titulo, ColumnaLov<T>[] p_columnas, T[] p_valores) where T : class {
			return Mostrar<T>(p_titulo, p_columnas, p_valores, new ConfiguracionLov());
		}

		public static T Mostrar<T>(string p_titulo, ColumnaLov<T>[] p_columnas, T[] p_valores, ConfiguracionLov p_configuracion) where T : class {
			// Passes a null connection, as these overloads take no connector.
			return (T)FormularioLov.Abrir(null, p_titulo, p_columnas, p_valores, p_configuracion);
		}

		public static T Mostrar<T>(IConector p_conector, string p_titulo, ColumnaLov<T>[] p_columnas, T[] p_valores) where T : class {
			return Mostrar<T>(p_conector, p_titulo, p_columnas, p_valores, new ConfiguracionLov());
		}

		public static T Mostrar<T>(IConector p_conector, string p_titulo, ColumnaLov<T>[] p_columnas, T[] p_valores, ConfiguracionLov p_configuracion) where T : class {
			return Mostrar<T>(p_conector.Conexion, p_titulo, p_columnas, p_valores, p_configuracion);
		}

		public static T Mostrar<T>(IDbConnection p_conexion, string p_titulo, ColumnaLov<T>[] p_columnas, T[] p_valores, ConfiguracionLov p_configuracion) where T : class {
			return (T)FormularioLov.Abrir(p_conexion, p_titulo, p_columnas, p_valores, p_configuracion);
		}

	}

}
