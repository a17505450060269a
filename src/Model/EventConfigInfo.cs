namespace Ralvovo.Model
{
    /// <summary>
    /// The scheduled events (App_Data/config/events.config): whether they run, how often (minutes) the runner looks, and the list.
    /// </summary>
    public class EventConfigInfo
    {
        public int BSPEventState { get; set; }
        public int BSPEventPeriod { get; set; } = 5;
        public List<EventInfo> BSPEventList { get; set; } = new List<EventInfo>();
    }

    /// <summary>
    /// One event: TimeType 0 runs it at the minute of the day TimeValue, 1 every TimeValue minutes.
    /// </summary>
    public class EventInfo
    {
        public string Key { get; set; } = "";
        public string Title { get; set; } = "";
        public int TimeType { get; set; }
        public int TimeValue { get; set; }
        public string ClassName { get; set; } = "";
        public string Code { get; set; } = "";
        public int Enabled { get; set; }
    }
}
