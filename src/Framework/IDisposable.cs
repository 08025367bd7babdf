/*
 * Disposal contract, extended by poolable objects that also take retain arguments and release.
 */
namespace Framework
{
    public interface IDisposable
    {
        void Dispose();
    }

    public interface IPoolable : IDisposable
    {
        void Retain(params object[] args);
        void Release();
    }
}
