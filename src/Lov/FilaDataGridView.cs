/*
 * A grid row that keeps the object it was built to show.
 */
using System;
using System.Windows.Forms;

namespace Dalrazo.Rf.Lov
{
    //Tipo de fila utilizado
    internal class FilaDataGridView : DataGridViewRow
    {
        /// <summary>
        /// Set only by the constructor. Whatever is passed, null included, is stored as given.
        /// </summary>
        public Object Valor { get; private set; }

        public FilaDataGridView(object valor)
        {
            this.Valor = valor;
        }
    }
}
