/*
 * Supplies the attribute that C# extension methods need on frameworks lacking it.
 */
namespace System.Runtime.CompilerServices
{
    public class ExtensionAttribute : Attribute
    {
    }
}
