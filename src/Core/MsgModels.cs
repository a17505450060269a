namespace Ralvovo.Core
{
    /// <summary>
    /// A reply of a code and a message: {statusCode, msg}.
    /// </summary>
    public class ModelMsg<T1, T2>
    {
        public ModelMsg(T1 statusCode, T2 msg)
        {
            this.statusCode = statusCode;
            this.msg = msg;
        }

        public T1 statusCode { get; set; }
        public T2 msg { get; set; }
    }

    /// <summary>
    /// A reply of a code, a message and data: {statusCode, msg, data}.
    /// </summary>
    public class ArrayMsg<T1, T2, T3>
    {
        public ArrayMsg(T1 statusCode, T2 msg, T3 data)
        {
            this.statusCode = statusCode;
            this.msg = msg;
            this.data = data;
        }

        public T1 statusCode { get; set; }
        public T2 msg { get; set; }
        public T3 data { get; set; }
    }

    /// <summary>
    /// A page reply: {statusCode, msg, count (all rows), data (this page)}.
    /// </summary>
    public class ArrayMsg<T1, T2, T3, T4>
    {
        public ArrayMsg(T1 statusCode, T2 msg, T3 count, T4 data)
        {
            this.statusCode = statusCode;
            this.msg = msg;
            this.count = count;
            this.data = data;
        }

        public T1 statusCode { get; set; }
        public T2 msg { get; set; }
        public T3 count { get; set; }
        public T4 data { get; set; }
    }
}
