namespace Ralvovo.Model
{
    /// <summary>
    /// A list reply: {statusCode, msg, count, data}.
    /// </summary>
    public class TableResult<T0, T1, T2, T3>
    {
        public TableResult(T0 statusCode, T1 msg, T2 count, T3 data)
        {
            this.statusCode = statusCode;
            this.msg = msg;
            this.count = count;
            this.data = data;
        }

        public T0 statusCode { get; set; }
        public T1 msg { get; set; }
        public T2 count { get; set; }
        public T3 data { get; set; }
    }

    /// <summary>
    /// A plain reply: {statusCode, msg}.
    /// </summary>
    public class JsonResult<T0, T1>
    {
        public JsonResult(T0 statusCode, T1 msg)
        {
            this.statusCode = statusCode;
            this.msg = msg;
        }

        public T0 statusCode { get; set; }
        public T1 msg { get; set; }
    }
}
