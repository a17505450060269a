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
        /// A new unique record id; the seed (the row's place in a batch) needs no handling, as every id is new.
        /// </summary>
        public static long GetId(int seed) => GetId();
    }
}
