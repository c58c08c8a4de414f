/*
 * Names the two kinds of column: text or check box.
 */
namespace Dalrazo.Rf.Lov
{
    public enum TipoColumna
    {
        Texto,
        CheckBox,
    }
}
