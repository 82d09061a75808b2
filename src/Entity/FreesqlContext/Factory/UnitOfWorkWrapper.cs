/*
 * Wraps one unit of work together with the transaction id the factory assigned, and reports each
 * end to the factory so queued after-events fire or are dropped. Commit and Dispose act only in
 * the outermost wrapper, while Rollback acts in any wrapper.
 */
using FreeSql;

using System;

namespace RALVAVEX.FreesqlContext.Factory
{
    /// <summary>
    /// 事务包装类：只有最外层的包装提交事务
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class UnitOfWorkWrapper<T> : IUnitOfWorkWrapper<T> where T : FreeDBContext {
        private readonly UnitOfWorkFactory<T> _factory;
        private readonly IUnitOfWork _unitOfWork;
        private readonly bool _isOutermost;

        internal UnitOfWorkWrapper(UnitOfWorkFactory<T> factory, IUnitOfWork unitOfWork, Guid transactionId, bool isOutermost) {
            _factory = factory;
            _unitOfWork = unitOfWork;
            TransactionId = transactionId;
            _isOutermost = isOutermost;
        }

        /// <summary>
        /// 当前事务Id
        /// </summary>
        public Guid TransactionId { get; }

        /// <summary>
        /// 提交事务，之后执行事务后的事件
        /// </summary>
        public void Commit() {
            if (_isOutermost) {
                // Commits before calling EndTransaction, so handlers already see the committed
                // rows.
                _unitOfWork.Commit();
                _factory.EndTransaction(TransactionId, true);
            }
        }

        /// <summary>
        /// 回滚，丢弃事务后的事件
        /// </summary>
        public void Rollback() {
            // An inner wrapper's Rollback also rolls back the shared unit and drops the whole
            // transaction's queued events.
            _unitOfWork.Rollback();
            _factory.EndTransaction(TransactionId, false);
        }

        /// <summary>
        /// 回滚未提交的事务
        /// </summary>
        public void Dispose() {
            if (_isOutermost) {
                _unitOfWork.Dispose();
                // If Commit already ran, the unit is already closed, and EndTransaction finds no
                // events left to drop.
                _factory.EndTransaction(TransactionId, false);
            }
        }
    }
}
