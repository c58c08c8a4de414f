/*
 * Checks OracleLike against LIKE patterns. % matches any run of characters, including an empty
 * one, and _ matches exactly one. Matching ignores case and must cover the whole text, and a null
 * text still matches %.
 */
using Dalrazo.Rf.Lov;
using Xunit;

namespace Dalrazo.Rf.Pruebas {

	public class PruebasFuncionOracleLike {

		[Theory]
		[InlineData("abcabd", "%abd", true)]
		[InlineData("ABC", "a%", true)]
		[InlineData(null, "%", true)]
		[InlineData("abc", "a_", false)]
		[InlineData("abc", "a_c", true)]
		[InlineData("abc", "abcd", false)]
		[InlineData("ab", "%_b", true)]
		[InlineData("abc", "%_", true)]
		[InlineData("abc", "%%", true)]
		[InlineData("axb", "a%%b", true)]
		[InlineData("abc", "%x", false)]
		public void OracleLike_SigueLasReglasDeLike(string p_texto, string p_patron, bool p_esperado) {
			Assert.Equal(p_esperado, p_texto.OracleLike(p_patron));
		}

	}

}
