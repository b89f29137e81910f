/*
 * Contract for a factory that generates objects of type T and takes them back.
 */
namespace Framework {
    public interface IFactory<T> {
        T Generate();

        void Release(T obj);
    }
}
