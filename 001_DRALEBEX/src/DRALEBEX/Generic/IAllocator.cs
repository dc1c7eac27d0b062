/*
 * Contract for getting and returning instances of a reference type T, with a count.
 */
namespace DRALEBEX.Generic {
    public interface IAllocator <T> where T: class, new() {
        T Get();
        void Put( T item );
        int Count { get; }
    }
}
