/*
 * Moves the focus to a control the first time a form is shown. EstablecerFoco hooks a FocoInicial
 * to the form's Shown event, and the handler unhooks itself before focusing, so later Shown events
 * leave the focus alone.
 */
using System;
using System.Windows.Forms;

namespace Dalrazo.Rf.Componentes {

	internal static class UtilidadesForms {

		/// <summary>
		/// Gives p_control the focus when p_formulario is first shown.
		/// </summary>
		public static FocoInicial EstablecerFoco(Form p_formulario, Control p_control) {
			return new FocoInicial(p_formulario, p_control);
		}

	}

	internal class FocoInicial {
		private readonly Control control;

		public FocoInicial(Form p_formulario, Control p_control) {
			control = p_control;
			p_formulario.Shown += formulario_Shown;
		}

		private void formulario_Shown(Object sender, EventArgs e) {
			((Form)sender).Shown -= formulario_Shown;
			control.Focus();
		}
	}

}
