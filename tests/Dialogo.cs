using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Modal dialogs share Application.OpenForms, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalrazo.Rf.Pruebas {

	public class Pais {
		public string Codigo { get; set; }
		public string Nombre { get; set; }
		public bool Europeo { get; set; }
	}

	/// <summary>
	/// Works the picker that a public call opens: a timer started before the call finds the open
	/// dialog and hands it to the test's action; a dialog the action leaves open is closed.
	/// </summary>
	internal static class Dialogo {

		public static readonly Pais[] Paises = {
			new Pais { Codigo = "ES", Nombre = "España", Europeo = true },
			new Pais { Codigo = "FR", Nombre = "Francia", Europeo = true },
			new Pais { Codigo = "AR", Nombre = "Argentina", Europeo = false },
		};

		public static T Abrir<T>(Func<T> p_mostrar, Action<Form> p_accion) {
			ExceptionDispatchInfo error = null;
			using (var timer = new System.Windows.Forms.Timer { Interval = 50 }) {
				timer.Tick += (s, e) => {
					var formulario = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
					if (formulario == null) return;
					timer.Stop();
					try {
						p_accion(formulario);
					} catch (Exception ex) {
						error = ExceptionDispatchInfo.Capture(ex);
					}
					if (formulario.DialogResult == DialogResult.None || error != null) formulario.Close();
				};
				timer.Start();
				var resultado = p_mostrar();
				if (error != null) error.Throw();
				return resultado;
			}
		}

		public static TControl Control<TControl>(Form p_formulario, string p_nombre) where TControl : Control {
			return (TControl)p_formulario.Controls.Find(p_nombre, true).Single();
		}

		public static string[] Codigos(Form p_formulario) {
			return Control<DataGridView>(p_formulario, "tabla").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
		}

		public static void Tecla(Control p_control, Keys p_tecla) {
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p_control, new object[] { new KeyEventArgs(p_tecla) });
		}

		/// <summary>
		/// Lets the dialog's own timers run for p_milisegundos.
		/// </summary>
		public static void Esperar(int p_milisegundos) {
			var reloj = Stopwatch.StartNew();
			while (reloj.ElapsedMilliseconds < p_milisegundos) {
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

	}

}
