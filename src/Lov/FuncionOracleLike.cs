using System;

namespace Dalrazo.Rf.Lov
{
    public static class FuncionOracleLike
    {
        private static Boolean Iguales(Char a, Char b)
        {
            // Each character is compared as a one-character string so that case is ignored under
            // the current culture.
            return String.Equals(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// '%' matches any run of characters, including none, and '_' matches exactly one.
        /// </summary>
        public static unsafe Boolean OracleLike(this String texto, String patron)
        {
            // A null text is matched as if it were empty.
            if (texto == null)
                texto = "";
            // Fixed strings end in a '\0' that the loops below use as their end marker.
            fixed (Char* ptexto = texto)
            fixed (Char* ppatron = patron)
            {
                Char* ps = ptexto;
                Char* pp = ppatron;
                while (*pp != '\0')
                {
                    if (*pp == '%')
                    {
                        pp++;
                        // A run of '%' matches as one.
                        while (*pp == '%')
                            pp++;
                        //% al final
                        if (*pp == '\0')
                            return true;
                        //Busco la ocurrencia de pp en ps
                        // A '_' finds it at any character.
                        while (*ps != '\0' && *pp != '_' && !FuncionOracleLike.Iguales(*pp, *ps))
                            ps++;
                        //si no la encuentro, fallo el like
                        if (*ps == '\0')
                            return false;
                        //Pruebo si en esa posición funciona el like, para eso avanzo mientras alguna de las dos cadenas no termine
                        Char* psIniciadorDeLike = ps;
                        Char* ppIniciadorDeLike = pp;
                        // Matching stops at the next '%', leaving the rest of the pattern to the
                        // outer loop.
                        while (*ps != '\0' && *pp != '\0' && *pp != '%' && (Iguales(*pp, *ps) || *pp == '_'))
                        {
                            ps++;
                            pp++;
                        }
                        //si termine con las dos cadenas para exitoso el like
                        if (*ps == '\0' && *pp == '\0')
                            return true;
                        //si no me planto en el iniciador siguiente y sigo procesando
                        else if (*pp != '%')
                        {
                            ps = psIniciadorDeLike + 1;
                            // This points back at the '%', so the outer loop searches again from
                            // one character further on. For example, "abcabd" against "%abd" first
                            // fails at index 0 on 'c', then matches from index 3.
                            pp = ppIniciadorDeLike - 1;
                        }
                    }
                    else if (*ps != '\0' && (*pp == '_' || Iguales(*pp, *ps)))
                    {
                        ps++;
                        pp++;
                    }
                    else
                    {
                        return false;
                    }
                }
                // The whole pattern has been used, so the match holds only if the text is used up
                // too.
                return *ps == '\0';

            }
        }

    }
}
