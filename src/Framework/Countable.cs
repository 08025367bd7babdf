/*
 * Base for reference-counted objects: Retain and Release move a counter, and IsUnuse reports true
 * at zero or below.
 */
namespace Framework
{
    public abstract class Countable
    {
        protected int _referenceCount;

        public void Retain()
        {
            _referenceCount++;
        }

        public void Release()
        {
            _referenceCount--;
        }

        public bool IsUnuse()
        {
            return _referenceCount <= 0;
        }
    }
}
