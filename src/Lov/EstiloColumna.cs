/*
 * A flag set of column styles, so values can be combined bitwise.
 */
using System;

namespace Dalrazo.Rf.Lov
{
    [Flags]
    public enum EstiloColumna
    {
        Rellenar = 0x01
    }
}
