/*
 * Contract for reporting progress as a pair of 64-bit sizes.
 */
namespace Framework
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}
