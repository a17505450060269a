namespace Ralvovo.Model
{
    /// <summary>
    /// The state of a withdrawal request (the same numbers as User_WithdrawInfo.WithdrawStateMenu).
    /// </summary>
    public enum WithdrawState
    {
        待審核 = 0,
        处理中 = 1,
        失败 = 2,
        已转账 = 3
    }

    /// <summary>
    /// How the money is paid out: 0 by hand (offline), 1 by the system.
    /// </summary>
    public enum WithdrawTransfertype
    {
        线下 = 0,
        线上 = 1
    }
}
