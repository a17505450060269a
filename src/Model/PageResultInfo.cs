using Ralvovo.Core;

namespace Ralvovo.Model
{
    /// <summary>
    /// A JSON reply: {statusCode, msg}.
    /// </summary>
    public class PageResultInfo<T0, T1> : ModelMsg<T0, T1>
    {
        public PageResultInfo(T0 statusCode, T1 msg) : base(statusCode, msg)
        {
        }
    }

    /// <summary>
    /// A JSON reply with data: {statusCode, msg, data}.
    /// </summary>
    public class PageResultInfoWithData<T0, T1, T2> : PageResultInfo<T0, T1>
    {
        public PageResultInfoWithData(T0 statusCode, T1 msg, T2 data) : base(statusCode, msg)
        {
            this.data = data;
        }

        public T2 data { get; set; }
    }

    /// <summary>
    /// One page of a list: {statusCode, msg, total (all rows), data (this page)}.
    /// </summary>
    public class PageResultInfoWithDataAndTotal<T0, T1, T2, T3> : PageResultInfo<T0, T1>
    {
        public PageResultInfoWithDataAndTotal(T0 statusCode, T1 msg, T2 total, T3 data) : base(statusCode, msg)
        {
            this.total = total;
            this.data = data;
        }

        public T2 total { get; set; }
        public T3 data { get; set; }
    }
}
