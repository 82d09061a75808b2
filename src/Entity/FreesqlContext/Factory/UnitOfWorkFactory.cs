/*
 * Builds one ORM instance and unit-of-work manager from a context's options, then hands out
 * wrappers around units of work. Each outermost Begin gets a fresh Guid, and nested Begin calls
 * reuse it. Callers queue after-events under that Guid's string form. When the outermost wrapper
 * commits, rolls back or is disposed, it calls EndTransaction, which removes the list and passes
 * its entries in insertion order to the afterCommit handler, but only on commit. _transactionId
 * and _afterEvents are shared by every wrapper this factory creates.
 */
using FreeSql;

using RALVAVEX.Domain;

using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
namespace RALVAVEX.FreesqlContext.Factory
{
    /// <summary>
    /// 事务工厂
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class UnitOfWorkFactory<T> : IUnitOfWorkFactory<T> where T : FreeDBContext {
        private readonly Action<UnitOfWorkAfterEventType, string, TransactionMessageModel> _afterCommit;
        /// <summary>
        /// Keyed by the transaction id string, each list keeps events in the order they were added;
        /// EndTransaction removes the whole list at once.
        /// </summary>
        private readonly Dictionary<string, List<(UnitOfWorkAfterEventType, TransactionMessageModel)>> _afterEvents = new();
        /// <summary>
        /// Set only when an outermost unit begins and left in place after it ends, which is why
        /// CurrentTransactionId also checks UowManger.Current.
        /// </summary>
        private Guid _transactionId;

        /// <summary>
        /// 按上下文的链接配置创建ORM实例与事务管理器
        /// </summary>
        /// <param name="context">数据库上下文</param>
        /// <param name="afterCommit">事务提交后的事件处理：事件类型、事务Id、消息（消息通知时为null）</param>
        public UnitOfWorkFactory(T context, Action<UnitOfWorkAfterEventType, string, TransactionMessageModel> afterCommit = null) {
            var option = context.ContextOption;
            // The (DataType) cast maps by underlying number, not by name, so each DataProvider
            // value lands on the DataType member with the same number.
            Orm = new FreeSqlBuilder()
                .UseConnectionString((DataType)option.DataProvider, option.ConnectionString)
                .UseAutoSyncStructure(option.IsUseAutoSyncStructure)
                .UseMonitorCommand(command => {
                    // Rounds milliseconds up to whole seconds: 2000 gives 2, 1500 gives 2, 1 gives
                    // 1, and 0 gives 0, which ADO.NET treats as no limit.
                    command.CommandTimeout = (option.SqlTimeoutMilliseconds + 999) / 1000;
                    if (option.IsOpenSqlTrack) {
                        // The text is printed before the command runs, so commands that later fail
                        // or time out still appear.
                        Console.WriteLine(command.CommandText);
                    }
                })
                .Build();
            UowManger = new UnitOfWorkManager(Orm);
            _afterCommit = afterCommit;
        }

        /// <summary>
        /// 当前事务Id
        /// </summary>
        public Guid CurrentTransactionId => UowManger.Current == null ? Guid.Empty : _transactionId;

        /// <summary>
        /// ORM实例
        /// </summary>
        public IFreeSql Orm { get; }

        /// <summary>
        /// Unit定义属性
        /// </summary>
        public UnitOfWorkManager UowManger { get; }

        /// <summary>
        /// 返回事务管理器
        /// </summary>
        public UnitOfWorkManager GetUowMananger() {
            return UowManger;
        }

        /// <summary>
        /// 开启事务方法：已有事务时Required加入它，事务Id相同
        /// </summary>
        public IUnitOfWorkWrapper<T> Begin(Propagation propagation = Propagation.Required, IsolationLevel? isolationLevel = null, [CallerMemberName] string methodName = "", [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int lineNumber = 0) {
            // Read before UowManger.Begin, because Begin sets Current and would hide whether a
            // unit was already open.
            var isOutermost = UowManger.Current == null;
            var unitOfWork = UowManger.Begin(propagation, isolationLevel);
            if (isOutermost) {
                // Nested Begin calls skip this, so they share the outer id and any events queued
                // under it.
                _transactionId = Guid.NewGuid();
            }
            return new UnitOfWorkWrapper<T>(this, unitOfWork, _transactionId, isOutermost);
        }

        /// <summary>
        /// 添加一个事务后的事件
        /// </summary>
        public void AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType eventType, string transactionId) {
            AddAfterEvent(transactionId, eventType, null);
        }

        /// <summary>
        /// 添加事务后的相关事件
        /// </summary>
        public void AddUnitOfWorkAfterMQDataEvent(string transactionId, TransactionMessageModel transactionMessage) {
            AddAfterEvent(transactionId, UnitOfWorkAfterEventType.消息队列, transactionMessage);
        }

        private void AddAfterEvent(string transactionId, UnitOfWorkAfterEventType eventType, TransactionMessageModel transactionMessage) {
            if (!_afterEvents.TryGetValue(transactionId, out var events)) {
                _afterEvents[transactionId] = events = new();
            }
            events.Add((eventType, transactionMessage));
        }

        /// <summary>
        /// 事务结束：提交时按添加顺序交给事件处理，否则丢弃
        /// </summary>
        internal void EndTransaction(Guid transactionId, bool isCommitted) {
            // The list is removed whether or not the unit committed, so rollback and dispose drop
            // it. A Dispose that follows Commit finds nothing, so each event reaches the handler
            // at most once.
            if (_afterEvents.Remove(transactionId.ToString(), out var events) && isCommitted) {
                foreach (var (eventType, transactionMessage) in events) {
                    // With no handler, committed events are removed and not delivered.
                    _afterCommit?.Invoke(eventType, transactionId.ToString(), transactionMessage);
                }
            }
        }
    }
}
