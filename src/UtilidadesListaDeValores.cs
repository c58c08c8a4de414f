/*
 * Fluent extension methods that start a chain from an array, wrap it in one node per setting, then
 * show it. Mostrar runs GeneradorLov over the chain and turns the collected definitions into
 * ColumnaLov objects and a fresh ConfiguracionLov. It then hands them to FormularioLov.Abrir,
 * casting the result to T.
 */
using System;
using System.Data;
using System.Linq;
using Dalrazo.Datos;
using Dalrazo.Rf.Lov;

namespace Dalrazo.Rf {

	public static class UtilidadesListaDeValores {
		
		public static ListaDeValores<T> ListaDeValores<T>(this T[] p_valores) where T : class {
			return new LovValores<T>(p_valores);
		}

		public static ListaDeValores<T> Titulo<T>(this ListaDeValores<T> p_listaDeValores, string p_titulo) where T : class {
			return new LovTitulo<T>(p_listaDeValores, p_titulo);
		}

		public static ListaDeValores<T> Columna<T>(this ListaDeValores<T> p_listaDeValores, Func<DefinicionColumna<T>, DefinicionColumna<T>> p_definirColumna) where T : class {
			// The callback receives a new empty definition; whatever it returns is stored, even if
			// it is another instance.
			var definicionColumna = p_definirColumna(new DefinicionColumna<T>());
			return new LovColumna<T>(p_listaDeValores, definicionColumna);
		}

		public static ListaDeValores<T> Alto<T>(this ListaDeValores<T> p_listaDeValores, int p_alto) where T : class {
			return new LovAlto<T>(p_listaDeValores, p_alto);
		}

		public static ListaDeValores<T> Ancho<T>(this ListaDeValores<T> p_listaDeValores, int p_ancho) where T : class {
			return new LovAncho<T>(p_listaDeValores, p_ancho);
		}

		public static ListaDeValores<T> SinCampoBusqueda<T>(this ListaDeValores<T> listaDeValores) where T : class {
			return new LovSinCampoBusqueda<T>(listaDeValores);
		}

		public static T Mostrar<T>(this ListaDeValores<T> p_listaDeValores, IConector p_conector) where T : class {
			// Unwraps the connector to its Conexion and delegates to the IDbConnection overload.
			return Mostrar<T>(p_listaDeValores, p_conector.Conexion);
		}

		public static T Mostrar<T>(this ListaDeValores<T> p_listaDeValores, IDbConnection p_conexion) where T : class {
			var generadorLov = new GeneradorLov<T>();
			p_listaDeValores.Aceptar(generadorLov);

			// Each ColumnaLov receives the definition's configuracion object itself, not a copy.
			var columnas = generadorLov.DefinicionesColumna.Select(columna => new ColumnaLov<T>(columna.titulo, columna.selector, columna.configuracion)).ToArray();
			var configuracion = new ConfiguracionLov { Ancho = generadorLov.Configuracion.Ancho, Alto = generadorLov.Configuracion.Alto, CampoBusqueda = generadorLov.Configuracion.CampoBusqueda };
			return (T)FormularioLov.Abrir(p_conexion, generadorLov.Titulo, columnas, generadorLov.Valores, configuracion);
		}

		public static T Mostrar<T>(this ListaDeValores<T> p_listaDeValores) where T : class {
			// The cast picks the IDbConnection overload; a bare null would be ambiguous with the
			// IConector one.
			return Mostrar<T>(p_listaDeValores, null as IDbConnection);
		}

	}

}
