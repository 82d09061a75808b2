using System;

namespace RALVAVEX.Domain
{
    /// <summary>
    /// SendTime is stamped with the local DateTime.Now when the model is created, not when it is
    /// sent, unless reassigned. PrefetchCount defaults to 1.
    /// </summary>
    public class TransactionMessageModel
    {

        /// <summary>
        /// 自有的MQ记录ID
        /// </summary>
        public string MQGuid { get; set; }

        /// <summary>
        /// 是否延时
        /// </summary>
        public TimeSpan? DeleyTime { get; set; }

        /// <summary>
        /// Any object can be carried. Its shape must be agreed between publisher and consumer.
        /// </summary>
        public object Body { get; set; }

        /// <summary>
        /// 发布应用名称
        /// </summary>
        public string PublishAppName { get; set; }

        /// <summary>
        /// 事务整体ID
        /// </summary>
        public string TransactionId { get; set; }


        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime SendTime { get; set; }= DateTime.Now;


        /// <summary>
        /// 预取数量
        /// </summary>
        public int PrefetchCount { get; set; } = 1;
        /// <summary>
        /// 主题
        /// </summary>
        public string RoutingKey { get; set; }


        /// <summary>
        /// 队列名称
        /// </summary>
        public string QueueName { get; set; }


        /// <summary>
        /// 交换机名称
        /// </summary>
        public string ExchangeName { get; set; }


        /// <summary>
        /// 交换机类型
        /// </summary>
        public int ExchangeType { get; set; }

   
    }
}
