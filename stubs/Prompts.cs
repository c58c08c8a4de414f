// Stand-in for Dalrazo.Windows.Forms.Prompts, from the maker's control library, which can't be
// had here: it keeps the format and the item name given for each control, and shows nothing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dalrazo.Windows.Forms {

	public class Prompts : Component {
		private readonly Dictionary<Control, string> items = new Dictionary<Control, string>();

		public string Formato { get; set; }

		public void SetItem(Control p_control, string p_item) {
			items[p_control] = p_item;
		}
	}

}
