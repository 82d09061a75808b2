using FreeSql;

using System;
using System.Data;
using System.Runtime.CompilerServices;
namespace RALVAVEX.FreesqlContext.Factory
{
    /// <summary>
    /// 事务工厂接口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IUnitOfWorkFactory<T> where T : FreeDBContext {

        /// <summary>
        /// 当前事务Id
        /// </summary>
        Guid CurrentTransactionId { get; }

        /// <summary>
        /// ORM实例
        /// </summary>
        IFreeSql Orm { get; }



        /// <summary>
        /// 返回事务管理器
        /// </summary>
        /// <returns></returns>
        UnitOfWorkManager GetUowMananger();

        /// <summary>
        /// Unit定义属性
        /// </summary>
        UnitOfWorkManager UowManger { get; }

        /// <summary>
        /// 开启事务方法
        /// </summary>
        /// <param name="propagation">开启方式:Required默认 []</param>
        /// <param name="isolationLevel">指定事务的隔离级别。默认null</param>
        /// <param name="methodName">类与方法名 :自动录入无需填写</param>
        /// <param name="callerFilePath">调用方文件路径 :自动录入无需填写</param>
        /// <param name="lineNumber">开始事务时的行数</param>
        /// <returns>返回事务包装器</returns>
        IUnitOfWorkWrapper<T> Begin(Propagation propagation = Propagation.Required, IsolationLevel? isolationLevel = null, [CallerMemberName] string methodName = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int lineNumber = 0);



        /// <summary>
        /// 添加一个事务后的事件
        /// </summary>
        /// <param name="eventType">指定事务执行前：消息队列or消息通知</param>
        /// <param name="transactionId">事务Id</param>
        void AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType eventType, string transactionId);


        /// <summary>
        /// 添加事务后的相关事件
        /// </summary>
        /// <param name="transactionId"></param>
        /// <param name="transactionMessage"></param>
        void AddUnitOfWorkAfterMQDataEvent(string transactionId, Domain.TransactionMessageModel transactionMessage);

        
    }
}
