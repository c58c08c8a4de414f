/*
 * Exercises the picker through the static Mostrar overloads, with or without a configuration or
 * connector, and through the fluent builder from ListaDeValores(). Each test opens a real modal
 * dialog with Dialogo.Abrir and drives controls found by name: tabla, botonAceptar, textoBuscar
 * and botonBuscar. It then checks the record returned or the dialog's state, so renaming those
 * controls breaks these tests.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Dalrazo.Datos;
using Dalrazo.Rf.Lov;
using Xunit;
using static Dalrazo.Rf.Pruebas.Dialogo;

namespace Dalrazo.Rf.Pruebas {

	public class PruebasListaDeValores {

		/// <summary>
		/// Codigos reads cell 0, so Código must stay the first column for the search checks.
		/// </summary>
		private static readonly ColumnaLov<Pais>[] Columnas = {
			new ColumnaLov<Pais>("Código", p => p.Codigo),
			new ColumnaLov<Pais>("Nombre", p => p.Nombre),
		};

		/// <summary>
		/// Counts the reads of Conexion and returns null, which lets a test see the connection
		/// being asked for without any database.
		/// </summary>
		private class Conector : IConector {
			public int Lecturas;
			public IDbConnection Conexion { get { Lecturas++; return null; } }
		}

		[Fact]
		public void Mostrar_DevuelveElRegistroAceptado_ONullAlCerrar() {
			// Assert.Same shows that Aceptar returns the selected row's own record.
			var elegido = Abrir(() => ListaDeValores.Mostrar("Países", Columnas, Paises), f => {
				Control<DataGridView>(f, "tabla").Rows[1].Selected = true;
				Control<Button>(f, "botonAceptar").PerformClick();
			});
			// The empty action leaves DialogResult at None, so Abrir closes the dialog and Mostrar
			// returns null.
			var cerrado = Abrir(() => ListaDeValores.Mostrar("Países", Columnas, Paises, new ConfiguracionLov()), f => { });

			Assert.Same(Paises[1], elegido);
			Assert.Null(cerrado);
		}

		[Fact]
		public void Mostrar_ConConector_LeeSuConexionYDevuelveElElegido() {
			var conector = new Conector();
			Action<Form> aceptar = f => Control<Button>(f, "botonAceptar").PerformClick();

			// Nothing is selected, yet Aceptar returns Paises[0], so the grid starts on its first
			// row.
			Assert.Same(Paises[0], Abrir(() => ListaDeValores.Mostrar(conector, "Países", Columnas, Paises), aceptar));
			Assert.Same(Paises[0], Abrir(() => Paises.ListaDeValores().Columna(c => c.Titulo("Código").Selector(p => p.Codigo)).Mostrar(conector), aceptar));
			// One read per call: two calls give two reads.
			Assert.Equal(2, conector.Lecturas);
		}

		[Fact]
		public void Constructor_LaUltimaLlamadaGanaYLasColumnasSiguenSuOrden() {
			// Titulo, Ancho and Alto are each set twice and the later values win, while the
			// Columna calls add up in call order.
			Abrir(() => Paises.ListaDeValores()
				.Titulo("Primero").Ancho(200).Alto(500)
				.Columna(c => c.Titulo("Nombre").Selector(p => p.Nombre))
				.Columna(c => c.Titulo("Código").Selector(p => p.Codigo))
				.Titulo("Países").Ancho(500).Alto(200)
				.SinCampoBusqueda()
				.Mostrar(), f => {
				Assert.Equal("Países", f.Text);
				// A 500×200 form passes here, whereas the earlier 200×500 would fail.
				Assert.True(f.Width > f.Height);
				Assert.Equal(new[] { "Nombre", "Código" }, Control<DataGridView>(f, "tabla").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
				Assert.False(Control<TextBox>(f, "textoBuscar").Visible);
			});
		}

		[Fact]
		public void Configuracion_DaElTamanoYOcultaLaBusqueda() {
			var configuracion = new ConfiguracionLov { Ancho = 500, Alto = 200, CampoBusqueda = false };
			Abrir(() => ListaDeValores.Mostrar("Países", Columnas, Paises, configuracion), f => {
				Assert.True(f.Width > f.Height);
				Assert.False(Control<TextBox>(f, "textoBuscar").Visible);
			});
		}

		[Fact]
		public void Columnas_SiguenSuConfiguracion() {
			var columnas = new[] {
				new ColumnaLov<Pais>("Código", p => p.Codigo, new ConfiguracionColumna { Ancho = 80, Alineacion = AlineacionColumna.Derecha }),
				new ColumnaLov<Pais>("Nombre", p => p.Nombre, new ConfiguracionColumna { Ancho = 30, UnidadAncho = UnidadAncho.Porcentual }),
				new ColumnaLov<Pais>("Europa", p => p.Europeo, new ConfiguracionColumna { Tipo = TipoColumna.CheckBox, Estilo = EstiloColumna.Rellenar }),
			};
			Abrir(() => ListaDeValores.Mostrar("Países", columnas, Paises), f => {
				var tabla = Control<DataGridView>(f, "tabla");
				Assert.Equal(DataGridViewContentAlignment.MiddleRight, tabla.Columns[0].DefaultCellStyle.Alignment);
				Assert.Equal(80, tabla.Columns[0].Width);
				// With UnidadAncho.Porcentual, Ancho 30 becomes the fill weight in Fill mode
				// rather than a pixel width.
				Assert.Equal(30, tabla.Columns[1].FillWeight);
				Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, tabla.Columns[1].AutoSizeMode);
				// Rellenar gives Fill mode even without a percentage.
				Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, tabla.Columns[2].AutoSizeMode);
				Assert.IsType<DataGridViewCheckBoxColumn>(tabla.Columns[2]);
				var celda = Assert.IsType<DataGridViewCheckBoxCell>(tabla.Rows[2].Cells[2]);
				// Argentina's Europeo false shows as an unchecked cell holding false.
				Assert.Equal(false, celda.Value);
			});
		}

		[Fact]
		public void Columnas_DeOtroTipo_NoSeAdmiten() {
			// Mostrar is called without Abrir, so the throw must come before any dialog is shown.
			var columnas = new[] { new ColumnaLov<Pais>("Código", p => p.Codigo, new ConfiguracionColumna { Tipo = (TipoColumna)7 }) };
			Assert.Throws<NotSupportedException>(() => ListaDeValores.Mostrar("Países", columnas, Paises));
		}

		[Fact]
		public void Busqueda_FiltraTrasLaPausaOAlPulsarBuscar() {
			Abrir(() => ListaDeValores.Mostrar("Países", Columnas, Paises), f => {
				var texto = Control<TextBox>(f, "textoBuscar");
				// The search box holds the focus once the dialog is shown.
				Assert.True(texto.Focused);
				Assert.Equal(new[] { "ES", "FR", "AR" }, Codigos(f));

				texto.Text = "fran";
				// After 100 ms all three rows remain; by about 600 ms only FR does, so filtering
				// waits for a pause in typing.
				Esperar(100);
				Assert.Equal(3, Codigos(f).Length);
				Esperar(500);
				Assert.Equal(new[] { "FR" }, Codigos(f));

				texto.Text = "_r";
				// Buscar filters at once, with no pause, keeping FR and AR and dropping ES.
				Control<Button>(f, "botonBuscar").PerformClick();
				Assert.Equal(new[] { "FR", "AR" }, Codigos(f));

				// Text made only of spaces brings back all three rows.
				texto.Text = "  ";
				Control<Button>(f, "botonBuscar").PerformClick();
				Assert.Equal(3, Codigos(f).Length);
			});
		}

		[Fact]
		public void Eleccion_ConTeclasYDobleClic() {
			Func<Action<Form>, Pais> elegir = accion => Abrir(() => ListaDeValores.Mostrar("Países", Columnas, Paises), accion);
			Func<Form, int> fila = f => Control<DataGridView>(f, "tabla").SelectedRows[0].Index;

			// Keys pressed in the search box move the grid selection: Down twice goes from row 0
			// to row 2, and Return accepts that row.
			Assert.Same(Paises[2], elegir(f => {
				var texto = Control<TextBox>(f, "textoBuscar");
				Tecla(texto, Keys.Down);
				Tecla(texto, Keys.Down);
				Tecla(texto, Keys.Return);
			}));
			Assert.Same(Paises[1], elegir(f => {
				var texto = Control<TextBox>(f, "textoBuscar");
				// PageDown jumps to the last row (2 of 3); PageUp then Up reach row 0 and stay
				// there.
				Tecla(texto, Keys.PageDown);
				Assert.Equal(2, fila(f));
				Tecla(texto, Keys.PageUp);
				Tecla(texto, Keys.Up);
				Assert.Equal(0, fila(f));
				Tecla(texto, Keys.Down);
				Tecla(texto, Keys.Return);
			}));
			Assert.Same(Paises[2], elegir(f => {
				var texto = Control<TextBox>(f, "textoBuscar");
				texto.Text = "ar";
				// Return right after typing, with no pause, still returns Argentina.
				Tecla(texto, Keys.Return);
			}));
			Assert.Null(elegir(f => {
				var texto = Control<TextBox>(f, "textoBuscar");
				texto.Text = "zz";
				// When no row is left, Return accepts nothing; Abrir then closes the dialog and
				// null comes back.
				Tecla(texto, Keys.Return);
				Assert.Equal(DialogResult.None, f.DialogResult);
			}));
			Assert.Same(Paises[2], elegir(f => {
				var tabla = Control<DataGridView>(f, "tabla");
				tabla.CurrentCell = tabla.Rows[2].Cells[0];
				// Return in the grid accepts the row of the current cell.
				Tecla(tabla, Keys.Return);
			}));
			Assert.Same(Paises[1], elegir(f => {
				var tabla = Control<DataGridView>(f, "tabla");
				tabla.Rows[1].Selected = true;
				// The double-click handler is invoked through reflection on the cell at column 0,
				// row 1, and returns Francia.
				var alDobleClic = typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				alDobleClic.Invoke(tabla, new object[] { new DataGridViewCellEventArgs(0, 1) });
			}));
		}

	}

}
