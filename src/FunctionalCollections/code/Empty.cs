/*
 * Defines a field-less readonly marker struct, exposed through one shared static instance.
 */
namespace FunctionalCollections
{
    public readonly struct Empty
    {
        public static Empty Instance { get; } = new();
    }
}
