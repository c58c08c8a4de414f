// Stand-in for Dalrazo.Windows.Forms.Boton, from the maker's control library, which can't be had
// here: a plain Button.
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms {

	public class Boton : Button {
	}

}
