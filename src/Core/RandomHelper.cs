namespace Ralvovo.Core
{
    public static class RandomHelper
    {
        private static long _lastId;
        private static readonly object _lock = new object();

        /// <summary>
        /// A new unique record id: the time in milliseconds with a sequence, always growing.
        /// </summary>
        public static long GetId()
        {
            lock (_lock)
            {
                long id = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 100;
                _lastId = id > _lastId ? id : _lastId + 1;
                return _lastId;
            }
        }

        public static string GetRndNumString(int length) => string.Concat(Enumerable.Range(0, length).Select(_ => Random.Shared.Next(10)));

        /// <summary>
        /// An id for the index-th record made in one batch; every call gives a new id, so the indexes of a batch never share one.
        /// </summary>
        public static long GetId(int index) => GetId();
    }
}
