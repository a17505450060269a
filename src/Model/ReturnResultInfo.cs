namespace Ralvovo.Model
{
    /// <summary>
    /// A reply of a code and a message: {code, msg}.
    /// </summary>
    public class ReturnResultInfo<T0, T1>
    {
        public ReturnResultInfo(T0 code, T1 msg) { this.code = code; this.msg = msg; }
        public T0 code { get; set; }
        public T1 msg { get; set; }
    }

    /// <summary>
    /// A page reply: {code, msg, count, data}.
    /// </summary>
    public class JsonResultInfo<T0, T1, T2, T3> : ReturnResultInfo<T0, T1>
    {
        public JsonResultInfo(T0 code, T1 msg, T2 count, T3 data) : base(code, msg) { this.count = count; this.data = data; }
        public T2 count { get; set; }
        public T3 data { get; set; }
    }

    public class Return_OnlyMsg<T0, T1> : ReturnResultInfo<T0, T1>
    {
        public Return_OnlyMsg(T0 code, T1 msg) : base(code, msg) { }
    }

    public class Return_State<T0, T1, T2, T3> : JsonResultInfo<T0, T1, T2, T3>
    {
        public Return_State(T0 code, T1 msg, T2 count, T3 data) : base(code, msg, count, data) { }
    }
}
