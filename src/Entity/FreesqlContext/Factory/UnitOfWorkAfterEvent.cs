namespace RALVAVEX.FreesqlContext.Factory
{
    /// <summary>
    /// 事务后事件类型
    /// </summary>
    public enum UnitOfWorkAfterEventType {

        /// <summary>
        /// 消息通知
        /// </summary>
        消息通知,
        /// <summary>
        /// 消息队列
        /// </summary>
        消息队列
    }
}
