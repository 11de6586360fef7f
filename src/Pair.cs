/*
 * An empty generic class over two types; it stores nothing.
 */
namespace DgLib
{
    public class Pair<T1, T2>
    {
    }
}
