using System;

namespace SYBETRO.Tools
{
    /// <summary>
    /// A value computed on first read and kept until <see cref="Reset"/>; the next read computes it
    /// anew. Reads as its value: <c>(string)lazy</c>, as a string argument, or through ToString().
    /// </summary>
    public class ResettableLazy<T>
    {
        private readonly object _sync = new object();
        private readonly Func<T> _factory;
        private bool _hasValue;
        private T _value;

        public ResettableLazy(Func<T> factory)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        public T Value
        {
            get
            {
                lock (_sync)
                {
                    if (!_hasValue)
                    {
                        _value = _factory();
                        _hasValue = true;
                    }

                    return _value;
                }
            }
        }

        public void Reset()
        {
            lock (_sync)
            {
                _hasValue = false;
                _value = default(T);
            }
        }

        public static implicit operator T(ResettableLazy<T> lazy) => lazy == null ? default(T) : lazy.Value;

        public override string ToString() => Value?.ToString() ?? "";
    }
}
