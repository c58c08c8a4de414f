/*
 * A modal pick-one-from-a-list dialog. It takes an in-memory array of values and a set of column
 * descriptors, builds one grid column per descriptor, and fills the grid with the values that
 * match a LIKE-style pattern from the search box. When the dialog closes with the accept button's
 * result, it returns the value behind the selected row. Abrir is the entry point: it builds the
 * form, shows it modally and reads the selection before the form is disposed. Typing restarts a
 * short timer, so filtering runs after a pause, while keys pressed in the search box move the grid
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Dalrazo.Rf.Componentes;

namespace Dalrazo.Rf.Lov {

    /// <summary>
    /// Each grid row is a FilaDataGridView that carries its source object, so the selection maps
    /// back to the original element of Valores however the rows were filtered.
    /// </summary>
    internal class FormularioLov : FormularioBase {
        private FocoInicial focoInicial;

        private TableLayoutPanel tableLayoutTable1;
        private TableLayoutPanel tablaCampoBusqueda;
        private Dalrazo.Windows.Forms.CuadroTexto textoBuscar;
        private Dalrazo.Windows.Forms.Boton botonBuscar;
        private Dalrazo.Windows.Forms.Tabla tabla;
        private Dalrazo.Windows.Forms.Boton botonAceptar;
        private Dalrazo.Windows.Forms.Prompts prompts;
        /// <summary>
        /// Used to delay searching. Its 400 ms interval is set in InitializeComponent, and Buscar
        /// stops it, so one pause in typing gives at most one search.
        /// </summary>
        private Timer timer1;

        public IColumnaLov[] Columnas { get; private set; }
        public Object[] Valores { get; private set; }

        public FormularioLov( IDbConnection p_conexion,
                              String p_titulo,
                              IColumnaLov[] p_columnas,
                              Object[] p_valores,
                              ConfiguracionLov p_configuracion) {
            InitializeComponent();
            // Size changes, column creation and the first row fill are laid out once, by
            // ResumeLayout(true) in the finally block, even if GenerarColumnas throws
            // NotSupportedException.
            SuspendLayout();

            try {
                tablaCampoBusqueda.Visible = p_configuracion.CampoBusqueda;

                Font = System.Drawing.SystemFonts.MessageBoxFont;
                Text = p_titulo;
                Columnas = p_columnas;
                Valores = p_valores;

                // A null Ancho or Alto keeps the designer size, a 240x320 client area.
                if (p_configuracion.Ancho != null) Width = p_configuracion.Ancho.Value;
                if (p_configuracion.Alto != null) Height = p_configuracion.Alto.Value;

                // Columns must exist before Buscar, because CrearFila adds cells in the same order
                // as Columnas and expects matching grid columns.
                GenerarColumnas(p_columnas);
                // Fills the grid with the search box's starting text, so the dialog opens already
                // populated.
                Buscar("%");

                if (p_configuracion.CampoBusqueda) {
                    focoInicial = UtilidadesForms.EstablecerFoco(this, textoBuscar);
                }

            } finally {
                ResumeLayout(true);
            }
        }

        /// <summary>
        /// Builds one cell per descriptor in Columnas order. That order has to match the columns
        /// GenerarColumnas added, or values land under the wrong headers.
        /// </summary>
        private static FilaDataGridView CrearFila(Object valor, IColumnaLov[] columnas) {
            var fila = new FilaDataGridView(valor);
            var celdas = columnas.Select(c => CrearCelda(valor, c));

            foreach ( var celda in celdas)
                fila.Cells.Add(celda);

            return fila;
        }

        private static DataGridViewCell CrearCelda(Object valor, IColumnaLov columna) {
            // The cell type must agree with the column type: CheckBox columns get check box cells,
            // and every other type gets a text cell.
            var celda = columna.Configuracion.Tipo == TipoColumna.CheckBox ? (DataGridViewCell)new DataGridViewCheckBoxCell() : new DataGridViewTextBoxCell();
            celda.Value = columna.ObtenerValor(valor);
            return celda;
        }

        private void GenerarColumnas(IColumnaLov[] columnas) {
            foreach (var columna in columnas) {
                var configuracion = columna.Configuracion;
                DataGridViewColumn c;

                switch (configuracion.Tipo) {
                    case TipoColumna.Texto: c = new DataGridViewTextBoxColumn(); break;
                    case TipoColumna.CheckBox: c = new DataGridViewCheckBoxColumn(); break;
                    default: throw new NotSupportedException();
                }

                c.HeaderText = columna.Titulo;

                switch (configuracion.Alineacion) {
                    case AlineacionColumna.Izquierda: c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; break;
                    case AlineacionColumna.Centrado: c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter; break;
                    case AlineacionColumna.Derecha: c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; break;
                }

                var estilo = configuracion.Estilo;

                // Width rules in order of precedence. The Rellenar flag means fill. Otherwise a
                // percentage Ancho becomes a fill weight, so weights of 30 and 70 split the free
                // width 3:7. Any other Ancho is a width in pixels. With no Ancho, the column sizes
                // to its cells.
                if ((estilo & EstiloColumna.Rellenar) == EstiloColumna.Rellenar)
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                else if (configuracion.Ancho != null) {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;

                    if (configuracion.UnidadAncho == UnidadAncho.Porcentual) {
                        c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        c.FillWeight = configuracion.Ancho.Value;
                    } else
                        c.Width = configuracion.Ancho.Value;
                } else
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                tabla.Columns.Add(c);
            }
        }

        private void Buscar(String patron) {
            timer1.Stop();

            // A null or blank pattern becomes "%". A pattern not ending in "%" or "_" gets "%"
            // appended, so "ab" becomes "ab%" while "ab_" is left as typed.
            if (patron == null || patron.Trim() == "") patron = "%";
            if (!patron.EndsWith("%") && !patron.EndsWith("_")) patron += "%";

            // Every search re-filters the whole Valores array and rebuilds all rows. The new rows
            // are built before the grid is cleared.
            var resultado = from valor in Valores where Filtrar(valor, patron) select valor;
            var filas = resultado.Select(valor => CrearFila(valor, Columnas)).ToArray();

            tabla.SuspendLayout();
            tabla.Rows.Clear();
            tabla.Rows.AddRange(filas);
            tabla.ResumeLayout();
        }

        /// <summary>
        /// A value matches if any one column's value, turned into text with Convert.ToString,
        /// matches the pattern. A null value gives an empty string, and a check box value gives
        /// "True" or "False".
        /// </summary>
        private Boolean Filtrar(Object valor, String patron) {
            foreach (var columna in Columnas)
                if (FuncionOracleLike.OracleLike(Convert.ToString(columna.ObtenerValor(valor)), patron))
                    return true;

            return false;
        }

        /// <summary>
        /// MultiSelect is off, so at most one row is selected; with none, the result is null.
        /// </summary>
        private Object ObtenerValorSeleccionado() {
            if (tabla.SelectedRows.Count == 0)
                return null;
            else {
                var fila = (FilaDataGridView)tabla.SelectedRows[0];
                return fila.Valor;
            }
        }

        /// <summary>
        /// Returns null when the dialog ends with any other result, or when it is accepted with no
        /// row selected. The selection is read inside the using block, before the form is disposed.
        /// </summary>
        public static Object Abrir( IDbConnection p_conexion,
                                    String p_titulo,
                                    IColumnaLov[] p_columnas,
                                    Object[] p_valores,
                                    ConfiguracionLov p_configuracion) {

            using (var formulario = new FormularioLov(p_conexion, p_titulo, p_columnas, p_valores, p_configuracion)) {
                var resultado = formulario.ShowDialog();

                // Each accept path (Return, double-click, the Aceptar button) sets the form's
                // DialogResult to this button's value, which is OK.
                if (resultado == formulario.botonAceptar.DialogResult)
                    return formulario.ObtenerValorSeleccionado();
            }

            return null;
        }

        private void botonBuscar_Click(Object sender, EventArgs e) {
            Buscar(textoBuscar.Text);
        }

        /// <summary>
        /// Restarting the timer on each change means the search runs 400 ms after the last
        /// keystroke, not after the first.
        /// </summary>
        private void textoBuscar_TextChanged(Object sender, EventArgs e) {
            timer1.Stop();
            timer1.Start();
        }

        private void textoBuscar_KeyDown(Object sender, KeyEventArgs e) {
            // Return first runs a search still pending from typing at once instead of waiting for
            // the timer; otherwise the row chosen with the arrow keys stands. It confirms only if a
            // row is still selected after that.
            if (e.KeyCode == Keys.Return && tabla.SelectedRows.Count > 0) {
                if (timer1.Enabled)
                    Buscar(textoBuscar.Text);
                tabla.Focus();

                if (tabla.SelectedRows.Count > 0)
                    this.DialogResult = botonAceptar.DialogResult;
            } else if (tabla.Rows.Count > 0) {
                // With nothing selected, navigation starts from the first row.
                // DisplayedRowCount(false) counts only fully visible rows.
                var actual = tabla.SelectedRows.Count == 0 ? tabla.Rows[0] : tabla.SelectedRows[0];
                var filasVisibles = tabla.DisplayedRowCount(false);

                switch (e.KeyCode) {
                    case Keys.Up:
                        if (actual.Index > 0) {
                            actual.Selected = false;
                            var destino = tabla.Rows[actual.Index - 1];
                            destino.Selected = true;

                            // The grid scrolls only when the new row would be above the first
                            // visible row.
                            if (destino.Index <= tabla.FirstDisplayedScrollingRowIndex)
                                tabla.FirstDisplayedScrollingRowIndex = destino.Index;
                        }

                        // Suppressing the key press leaves the search box alone, so the key only
                        // moves the grid selection.
                        e.SuppressKeyPress = true;
                        break;

                    case Keys.Down:
                        if (actual.Index < tabla.Rows.Count - 1) {
                            actual.Selected = false;
                            var destino = tabla.Rows[actual.Index + 1];
                            destino.Selected = true;

                            // With row 10 first displayed and 5 rows visible, moving to row 15
                            // scrolls so that row 11 is first and row 15 is the last fully visible
                            // row.
                            if (destino.Index >= tabla.FirstDisplayedScrollingRowIndex + filasVisibles)
                                tabla.FirstDisplayedScrollingRowIndex = destino.Index - filasVisibles + 1;
                        }

                        e.SuppressKeyPress = true;
                        break;

                    case Keys.PageUp:
                        if (actual.Index > 0) {
                            actual.Selected = false;
                            // Jumps one page less one row and clamps at 0. From row 20 with 8 rows
                            // visible, row 13 is selected and scrolled to the top.
                            var destino = tabla.Rows[Math.Max(actual.Index - filasVisibles + 1, 0)];
                            destino.Selected = true;
                            tabla.FirstDisplayedScrollingRowIndex = destino.Index;
                        }

                        e.SuppressKeyPress = true;
                        break;

                    case Keys.PageDown:
                        if (actual.Index < tabla.Rows.Count - 1) {
                            actual.Selected = false;
                            // Same step downward, clamped at the last row, and the destination is
                            // scrolled to the top.
                            var destino = tabla.Rows[Math.Min(actual.Index + filasVisibles - 1, tabla.Rows.Count - 1)];
                            destino.Selected = true;
                            tabla.FirstDisplayedScrollingRowIndex = destino.Index;
                        }

                        e.SuppressKeyPress = true;
                        break;
                }
            }
        }

        private void timer1_Tick(Object sender, EventArgs e) {
            Buscar(textoBuscar.Text);
        }

        private void tabla_KeyDown(Object sender, KeyEventArgs e) {
            // Return in the grid accepts whether or not a row is selected; Abrir then returns null
            // if none is.
            if (e.KeyCode == Keys.Return)
                this.DialogResult = botonAceptar.DialogResult;
        }

        private void tabla_CellDoubleClick(Object sender, DataGridViewCellEventArgs e) {
            // A RowIndex of -1 is the header row, so double-clicking a header does not close the
            // dialog.
            if (e.RowIndex >= 0 && e.RowIndex < tabla.Rows.Count)
                this.DialogResult = botonAceptar.DialogResult;
        }

        private void tabla_CellFormatting(Object sender, DataGridViewCellFormattingEventArgs e) {
            // Makes the built-in selection colors match the normal colors, so the only visible
            // highlight is the one drawn in tabla_RowPostPaint.
            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
        }

        private void tabla_RowPostPaint(Object sender, DataGridViewRowPostPaintEventArgs e) {
            var grid = (DataGridView)sender;

            // Draws a translucent Highlight fill (alpha 30) and a 1-pixel border across the full
            // grid width. Width and height are reduced by one so the border's right and bottom
            // edges stay inside the row.
            if (grid.Rows[e.RowIndex].Selected) {
                var anchoRejilla = grid.Width;
                var area = grid.GetRowDisplayRectangle(e.RowIndex, false);
                var rect = new System.Drawing.Rectangle(area.X, area.Y, anchoRejilla - 1, area.Height - 1);

                using (var brocha = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(30, System.Drawing.SystemColors.Highlight)))
                    e.Graphics.FillRectangle(brocha, rect);

                ControlPaint.DrawBorder( e.Graphics, rect,
                                         System.Drawing.SystemColors.Highlight, 1, ButtonBorderStyle.Solid,
                                         System.Drawing.SystemColors.Highlight, 1, ButtonBorderStyle.Solid,
                                         System.Drawing.SystemColors.Highlight, 1, ButtonBorderStyle.Solid,
                                         System.Drawing.SystemColors.Highlight, 1, ButtonBorderStyle.Solid);
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(Boolean disposing) {
            // components owns timer1, so disposing the form also disposes the timer.
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The search panel's row sizes to its content and the grid row takes the remaining height.
        /// marco1 is inherited from FormularioBase. textoBuscar.Text is set to "%" before
        /// TextChanged is attached, so that assignment does not start the timer.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            tableLayoutTable1 = new TableLayoutPanel();
            tablaCampoBusqueda = new TableLayoutPanel();
            textoBuscar = new Dalrazo.Windows.Forms.CuadroTexto();
            botonBuscar = new Dalrazo.Windows.Forms.Boton();
            tabla = new Dalrazo.Windows.Forms.Tabla();
            botonAceptar = new Dalrazo.Windows.Forms.Boton();
            prompts = new Dalrazo.Windows.Forms.Prompts();
            timer1 = new Timer(components);
            marco1.SuspendLayout();
            tableLayoutTable1.SuspendLayout();
            tablaCampoBusqueda.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tabla)).BeginInit();
            SuspendLayout();
            // 
            // marco1
            // 
            marco1.Controls.Add(tableLayoutTable1);
            marco1.Text = "";
            marco1.Controls.SetChildIndex(tableLayoutTable1, 0);
            // 
            // tableLayoutTable1
            // 
            tableLayoutTable1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            tableLayoutTable1.ColumnCount = 1;
            tableLayoutTable1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutTable1.Controls.Add(tablaCampoBusqueda, 0, 0);
            tableLayoutTable1.Controls.Add(tabla, 0, 1);
            tableLayoutTable1.Location = new System.Drawing.Point(6, 32);
            tableLayoutTable1.Name = "tableLayoutTable1";
            tableLayoutTable1.RowCount = 2;
            tableLayoutTable1.RowStyles.Add(new RowStyle());
            tableLayoutTable1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutTable1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutTable1.Size = new System.Drawing.Size(219, 250);
            tableLayoutTable1.TabIndex = 2;
            // 
            // tablaCampoBusqueda
            // 
            tablaCampoBusqueda.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            tablaCampoBusqueda.AutoSize = true;
            tablaCampoBusqueda.ColumnCount = 2;
            tablaCampoBusqueda.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tablaCampoBusqueda.ColumnStyles.Add(new ColumnStyle());
            tablaCampoBusqueda.Controls.Add(textoBuscar, 0, 0);
            tablaCampoBusqueda.Controls.Add(botonBuscar, 1, 0);
            tablaCampoBusqueda.Location = new System.Drawing.Point(0, 0);
            tablaCampoBusqueda.Margin = new Padding(0);
            tablaCampoBusqueda.Name = "tablaCampoBusqueda";
            tablaCampoBusqueda.RowCount = 1;
            tablaCampoBusqueda.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tablaCampoBusqueda.Size = new System.Drawing.Size(219, 23);
            tablaCampoBusqueda.TabIndex = 0;
            // 
            // textoBuscar
            // 
            textoBuscar.Anchor = ((AnchorStyles)((AnchorStyles.Left | AnchorStyles.Right)));
            textoBuscar.Location = new System.Drawing.Point(0, 1);
            textoBuscar.Margin = new Padding(0);
            textoBuscar.Name = "textoBuscar";
            textoBuscar.Siguiente = null;
            textoBuscar.Size = new System.Drawing.Size(166, 20);
            textoBuscar.TabIndex = 0;
            textoBuscar.Text = "%";
            textoBuscar.TextChanged += new EventHandler(textoBuscar_TextChanged);
            textoBuscar.KeyDown += new KeyEventHandler(textoBuscar_KeyDown);
            // 
            // botonBuscar
            // 
            prompts.SetItem(botonBuscar, "boton1");
            botonBuscar.Location = new System.Drawing.Point(169, 0);
            botonBuscar.Margin = new Padding(3, 0, 0, 0);
            botonBuscar.Name = "botonBuscar";
            botonBuscar.Size = new System.Drawing.Size(50, 23);
            botonBuscar.TabIndex = 1;
            botonBuscar.Text = "Buscar";
            botonBuscar.Click += new EventHandler(botonBuscar_Click);
            // 
            // tabla
            // 
            tabla.AllowUserToAddRows = false;
            tabla.AllowUserToDeleteRows = false;
            tabla.AllowUserToResizeRows = false;
            tabla.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            tabla.BorderStyle = BorderStyle.None;
            tabla.CellBorderStyle = DataGridViewCellBorderStyle.None;
            tabla.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(234, 234, 223);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            tabla.DefaultCellStyle = dataGridViewCellStyle1;
            tabla.GridColor = System.Drawing.Color.LightGray;
            tabla.Location = new System.Drawing.Point(0, 26);
            tabla.Margin = new Padding(0, 3, 0, 3);
            tabla.MultiSelect = false;
            tabla.Name = "tabla";
            tabla.ReadOnly = true;
            tabla.RowHeadersVisible = false;
            tabla.RowTemplate.Resizable = DataGridViewTriState.False;
            tabla.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tabla.Size = new System.Drawing.Size(219, 221);
            tabla.TabIndex = 2;
            tabla.CellDoubleClick += new DataGridViewCellEventHandler(tabla_CellDoubleClick);
            tabla.KeyDown += new KeyEventHandler(tabla_KeyDown);
            tabla.CellFormatting += new DataGridViewCellFormattingEventHandler(tabla_CellFormatting);
            tabla.RowPostPaint += new DataGridViewRowPostPaintEventHandler(tabla_RowPostPaint);
            // 
            // botonAceptar
            // 
            botonAceptar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            botonAceptar.DialogResult = DialogResult.OK;
            prompts.SetItem(botonAceptar, "boton2");
            botonAceptar.Location = new System.Drawing.Point(156, 292);
            botonAceptar.Margin = new Padding(0);
            botonAceptar.Name = "botonAceptar";
            botonAceptar.Size = new System.Drawing.Size(75, 23);
            botonAceptar.TabIndex = 0;
            botonAceptar.Text = "Aceptar";
            // 
            // prompts
            // 
            prompts.Formato = "*NET_LOV";
            // 
            // timer1
            // 
            timer1.Interval = 400;
            timer1.Tick += new EventHandler(timer1_Tick);
            // 
            // FormularioLov
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(240, 320);
            Controls.Add(botonAceptar);
            Name = "FormularioLov";
            Text = "";
            Controls.SetChildIndex(marco1, 0);
            Controls.SetChildIndex(botonAceptar, 0);
            marco1.ResumeLayout(false);
            tableLayoutTable1.ResumeLayout(false);
            tableLayoutTable1.PerformLayout();
            tablaCampoBusqueda.ResumeLayout(false);
            tablaCampoBusqueda.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(tabla)).EndInit();
            ResumeLayout(false);
        }
    }
}
