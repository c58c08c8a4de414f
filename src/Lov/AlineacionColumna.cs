/*
 * Names the three alignment choices: left, centred and right.
 */
namespace Dalrazo.Rf.Lov
{
    public enum AlineacionColumna
    {
        Izquierda,
        Centrado,
        Derecha
    }
}
