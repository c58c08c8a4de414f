/*
 * Builds four countries, opens the list-of-values picker over them with the fluent builder and
 * three columns, and prints the picked country's code and name. If the picker is closed without a
 * choice, it prints a notice instead. The columns appear in the order of the Columna calls, and
 * the picker returns the chosen record itself.
 */
using System;
using Dalrazo.Rf;
using Dalrazo.Rf.Lov;

namespace Ejemplo {

	/// <summary>
	/// Opens the picker over a few countries and writes the one picked.
	/// </summary>
	public class Pais {
		public string Codigo { get; set; }
		public string Nombre { get; set; }
		public bool Europeo { get; set; }
	}

	public static class Programa {

		/// <summary>
		/// Windows Forms dialogs need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main() {
			var paises = new[] {
				new Pais { Codigo = "ES", Nombre = "España", Europeo = true },
				new Pais { Codigo = "FR", Nombre = "Francia", Europeo = true },
				new Pais { Codigo = "AR", Nombre = "Argentina", Europeo = false },
				new Pais { Codigo = "MX", Nombre = "México", Europeo = false },
			};

			var pais = paises.ListaDeValores()
				.Titulo("Países")
				.Columna(c => c.Titulo("Código").Selector(p => p.Codigo).Ancho(60))
				.Columna(c => c.Titulo("Nombre").Selector(p => p.Nombre).Estilo(EstiloColumna.Rellenar))
				.Columna(c => c.Titulo("Europa").Selector(p => p.Europeo).Tipo(TipoColumna.CheckBox).Alineacion(AlineacionColumna.Centrado))
				.Mostrar();

			// Mostrar returns null when the dialog closes without acceptance.
			Console.WriteLine(pais == null ? "Ninguno elegido" : "Elegido: " + pais.Codigo + " " + pais.Nombre);
		}

	}

}
