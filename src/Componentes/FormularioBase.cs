using System.Windows.Forms;

namespace Dalrazo.Rf.Componentes {

	/// <summary>
	/// Base dialog: a frame (marco1) over the client area above the bottom row of buttons, which
	/// the derived form fills with its own controls.
	/// </summary>
	internal class FormularioBase : Form {
		protected GroupBox marco1;

		public FormularioBase() {
			marco1 = new GroupBox();
			SuspendLayout();
			marco1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			marco1.Location = new System.Drawing.Point(4, 0);
			marco1.Name = "marco1";
			marco1.Size = new System.Drawing.Size(232, 288);
			ClientSize = new System.Drawing.Size(240, 320);
			Controls.Add(marco1);
			ResumeLayout(false);
		}
	}

}
