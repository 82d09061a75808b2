using System;

namespace RALVAVEX.FreesqlContext.Factory
{
    /// <summary>
    /// 事务包装类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IUnitOfWorkWrapper<T> : IDisposable where T : FreeDBContext {

        /// <summary>
        /// 当前事务Id
        /// </summary>
        Guid TransactionId { get; }

        /// <summary>
        /// 提交事务
        /// </summary>
        void Commit();

        /// <summary>
        /// 回滚
        /// </summary>
        void Rollback();
    }
}
