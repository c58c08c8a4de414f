/*
 * Describes a column by its settings and title, and maps a given object to that column's value.
 */
namespace Dalrazo.Rf.Lov
{
    public interface IColumnaLov
    {
        #region Public Properties

        ConfiguracionColumna Configuracion { get; }

        string Titulo { get; }
        #endregion

        #region Public Methods

        object ObtenerValor(object obj);

        #endregion
    }
}
