/*
 * Builds a list-of-values description as an immutable chain of nodes, each wrapping the previous
 * one through Enlace, with LovValores at the innermost end. GeneradorLov walks the chain as a
 * visitor. Every wrapper first sends the visitor down its Enlace and only then applies its own
 * setting, so settings are applied innermost first. As a result the outermost setting of a kind
 * wins, and columns are collected in the order they were chained.
 */
using Dalrazo.Rf.Lov;

namespace Dalrazo.Rf {

	public abstract class ListaDeValores<T> where T : class {

		/// <summary>
		/// Double dispatch: each node calls the Visitar overload matching its own type.
		/// </summary>
		internal abstract void Aceptar(GeneradorLov<T> visitante);

	}

  internal class LovValores<T> : ListaDeValores<T> where T : class {

		public T[] Valores { get; private set; }

		public LovValores(T[] p_valores) {
			Valores = p_valores;
		}

		internal override void Aceptar(GeneradorLov<T> visitante) {
			visitante.Visitar(this);
		}

	}

  internal class LovTitulo<T> : ListaDeValores<T> where T : class {

		public ListaDeValores<T> Enlace { get; private set; }
		public string Titulo { get; private set; }

		public LovTitulo(ListaDeValores<T> p_enlace, string p_titulo) {
			Enlace = p_enlace;
			Titulo = p_titulo;
		}

		internal override void Aceptar(GeneradorLov<T> visitante) {
			visitante.Visitar(this);
		}

	}

  internal class LovColumna<T> : ListaDeValores<T> where T : class {

		public ListaDeValores<T> Enlace { get; private set; }
		public DefinicionColumna<T> DefinicionColumna { get; private set; }

		public LovColumna(ListaDeValores<T> enlace, DefinicionColumna<T> definicionColumna) {
			Enlace = enlace;
			DefinicionColumna = definicionColumna;
		}

		internal override void Aceptar(GeneradorLov<T> visitante) {
			visitante.Visitar(this);
		}

	}

  internal class LovAlto<T> : ListaDeValores<T> where T : class {

		public ListaDeValores<T> Enlace { get; private set; }
		public int Alto { get; private set; }

		public LovAlto(ListaDeValores<T> p_enlace, int p_alto) {
			Enlace = p_enlace;
			Alto = p_alto;
		}

		internal override void Aceptar(GeneradorLov<T> visitante) {
			visitante.Visitar(this);
		}

	}

  internal class LovAncho<T> : ListaDeValores<T> where T : class {

		public ListaDeValores<T> Enlace { get; private set; }
		public int Ancho { get; private set; }

		public LovAncho(ListaDeValores<T> p_enlace, int p_ancho) {
			Enlace = p_enlace;
			Ancho = p_ancho;
		}

		internal override void Aceptar(GeneradorLov<T> p_visitante) {
			p_visitante.Visitar(this);
		}

	}

  internal class LovSinCampoBusqueda<T> : ListaDeValores<T> where T : class {

		public ListaDeValores<T> Enlace { get; private set; }

		public LovSinCampoBusqueda(ListaDeValores<T> enlace) {
			Enlace = enlace;
		}

		internal override void Aceptar(GeneradorLov<T> p_visitante) {
			p_visitante.Visitar(this);
		}

	}

	internal class GeneradorLov<T> where T : class {

		public T[] Valores { get; private set; }
		public string Titulo { get; private set; }
		public System.Collections.Generic.List<DefinicionColumna<T>> DefinicionesColumna { get; private set; }
		public ConfiguracionLov Configuracion { get; private set; }

		/// <summary>
		/// Starts with an empty column list and a default configuration whose search field is on
		/// and whose size is unset.
		/// </summary>
		public GeneradorLov() {
			DefinicionesColumna = new System.Collections.Generic.List<DefinicionColumna<T>>();
			Configuracion = new ConfiguracionLov();
		}

		/// <summary>
		/// Innermost node of the chain, so it does not recurse; it only supplies the items.
		/// </summary>
		public void Visitar(LovValores<T> o) {
			Valores = o.Valores;
		}

		/// <summary>
		/// Recursing before assigning makes the later call win: for Titulo("A").Titulo("B") the
		/// inner node sets A, then the outer one overwrites it with B.
		/// </summary>
		public void Visitar(LovTitulo<T> o) {
			o.Enlace.Aceptar(visitante: this);
			Titulo = o.Titulo;
		}

		public void Visitar(LovColumna<T> o) {
			o.Enlace.Aceptar(visitante: this);
			// Added after the recursion, so columns keep chaining order: Columna(c1).Columna(c2)
			// yields c1 then c2.
			DefinicionesColumna.Add(o.DefinicionColumna);
		}

		public void Visitar(LovAlto<T> o) {
			o.Enlace.Aceptar(visitante: this);
			Configuracion.Alto = o.Alto;
		}

		public void Visitar(LovAncho<T> o) {
			o.Enlace.Aceptar(visitante: this);
			Configuracion.Ancho = o.Ancho;
		}

		public void Visitar(LovSinCampoBusqueda<T> o) {
			o.Enlace.Aceptar(visitante: this);
			Configuracion.CampoBusqueda = false;
		}

	}

}
