/*
 * Stands in for the simulator's client library (ZusiFahrpultLib): the namespace of its operating
 * and display elements, which the gauges import but take nothing from.
 */
namespace ZusiFahrpultLib.Bedien_Anzeigeelemente
{
    // A namespace exists in an assembly only through a type in it.
    internal static class NamespaceAnchor
    {
    }
}
