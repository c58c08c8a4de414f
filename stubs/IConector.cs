// Stand-in for Dalrazo.Datos.IConector, from the maker's data library, which can't be had here.
// Only the member that Dalrazo.Rf calls; a caller of the library hands an implementation in.
using System.Data;

namespace Dalrazo.Datos {

	public interface IConector {
		IDbConnection Conexion { get; }
	}

}
