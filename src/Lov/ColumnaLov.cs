/*
 * Describes the columns of a list-of-values form. ConfiguracionColumna holds display settings, and
 * ColumnaLov pairs a heading with a function that pulls the shown value out of an item.
 * DefinicionColumna is a fluent builder whose fields are later handed to a ColumnaLov.
 */
using System;

namespace Dalrazo.Rf.Lov {

	public class ConfiguracionColumna {

		public int? Ancho { get; set; }
		public UnidadAncho UnidadAncho { get; set; }
		public AlineacionColumna Alineacion { get; set; }
		public EstiloColumna Estilo { get; set; }
		public TipoColumna Tipo { get; set; }

		public ConfiguracionColumna() {
		}
	}

	public class ColumnaLov<T> : IColumnaLov {

		public string Titulo { get; private set; }
		public ConfiguracionColumna Configuracion { get; private set; }
		public Func<T, object> Selector { get; private set; }

		public ColumnaLov(string titulo, Func<T, object> selector) {
			Titulo = titulo;
			Selector = selector;
			Configuracion = new ConfiguracionColumna();
		}

		public ColumnaLov(string titulo, Func<T, object> selector, ConfiguracionColumna configuracion) {
			Titulo = titulo;
			Selector = selector;
			Configuracion = configuracion;
		}

		/// <summary>
		/// Casts the untyped item to T before applying the selector; an object of another type
		/// throws InvalidCastException.
		/// </summary>
		object IColumnaLov.ObtenerValor(object obj) {
			return Selector((T)obj);
		}

	}

	public class DefinicionColumna<T> {

		internal string titulo;
		internal Func<T, object> selector;
		internal ConfiguracionColumna configuracion;

		/// <summary>
		/// A definition whose Titulo or Selector is never called keeps those fields null.
		/// </summary>
		public DefinicionColumna() {
			configuracion = new ConfiguracionColumna();
		}

		/// <summary>
		/// Each setter returns the same instance so calls can be chained inside the Columna
		/// callback.
		/// </summary>
		public DefinicionColumna<T> Titulo(string titulo) {
			this.titulo = titulo;
			return this;
		}

		public DefinicionColumna<T> Selector(Func<T, object> selector) {
			this.selector = selector;
			return this;
		}

		/// <summary>
		/// This overload always sets the unit to Pixeles; use the two-argument one for any other
		/// unit.
		/// </summary>
		public DefinicionColumna<T> Ancho(int ancho) {
			configuracion.Ancho = ancho;
			configuracion.UnidadAncho = UnidadAncho.Pixeles;
			return this;
		}

		public DefinicionColumna<T> Ancho(int ancho, UnidadAncho p_unidadAncho) {
			configuracion.Ancho = ancho;
			configuracion.UnidadAncho = p_unidadAncho;
			return this;
		}

		public DefinicionColumna<T> Alineacion(AlineacionColumna alineacion) {
			configuracion.Alineacion = alineacion;
			return this;
		}

		public DefinicionColumna<T> Estilo(EstiloColumna estilo) {
			configuracion.Estilo = estilo;
			return this;
		}

		public DefinicionColumna<T> Tipo(TipoColumna tipo) {
			configuracion.Tipo = tipo;
			return this;
		}

	}

}
