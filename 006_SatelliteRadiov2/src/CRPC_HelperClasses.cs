/*
 * Declares the callback signatures that SIMPL+ code assigns to the menu, taking no argument, one
 * or two integers, or one or two SIMPL# strings.
 */
namespace Satellite_Radio_v2
{
    public delegate void DelegateFn2Int(int myInt1, int myInt2);

    public delegate void DelegateFn2Strings(
        Crestron.SimplSharp.SimplSharpString myString1,
        Crestron.SimplSharp.SimplSharpString myString2
        );

    public delegate void DelegateFnInt(int myInt);

    public delegate void DelegateFnNoParams();

    public delegate void DelegateFnString(
        Crestron.SimplSharp.SimplSharpString myString
        );
}
