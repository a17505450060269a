using Ralvovo.Core;

namespace Ralvovo.Model
{
    /// <summary>
    /// A list reply: {statusCode, msg, count, data}.
    /// </summary>
    public class TableResult<T0, T1, T2, T3> : ArrayMsg<T0, T1, T2, T3>
    {
        public TableResult(T0 statusCode, T1 msg, T2 count, T3 data) : base(statusCode, msg, count, data)
        {
        }
    }

    /// <summary>
    /// A plain reply: {statusCode, msg}.
    /// </summary>
    public class JsonResult<T0, T1> : ModelMsg<T0, T1>
    {
        public JsonResult(T0 statusCode, T1 msg) : base(statusCode, msg)
        {
        }
    }
}
