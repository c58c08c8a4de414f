/*
 * Names the two units a width can use: pixels or percent.
 */
namespace Dalrazo.Rf.Lov
{
    public enum UnidadAncho
    {
        Pixeles,
        Porcentual,
    }
}
