// Stand-in for Dalrazo.Windows.Forms.CuadroTexto, from the maker's control library, which can't
// be had here: a plain TextBox with the one member that Dalrazo.Rf sets.
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms {

	public class CuadroTexto : TextBox {
		public Control Siguiente { get; set; }
	}

}
