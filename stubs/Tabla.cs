// Stand-in for Dalrazo.Windows.Forms.Tabla, from the maker's control library, which can't be had
// here: a plain DataGridView.
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms {

	public class Tabla : DataGridView {
	}

}
