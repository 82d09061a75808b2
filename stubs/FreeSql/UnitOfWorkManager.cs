// 替身：代替 FreeSql.DbContext 的 UnitOfWorkManager 与 IUnitOfWork，事务由 ADO.NET 链接开启、提交与回滚。
using System;
using System.Data;
using System.Data.Common;

namespace FreeSql {

    /// <summary>
    /// 事务传播方式
    /// </summary>
    public enum Propagation {
        /// <summary>
        /// 有当前事务则加入，否则新建
        /// </summary>
        Required
    }

    /// <summary>
    /// 工作单元
    /// </summary>
    public interface IUnitOfWork : IDisposable {

        /// <summary>
        /// 返回事务，第一次调用时打开链接并开启事务
        /// </summary>
        DbTransaction GetOrBeginTransaction();

        /// <summary>
        /// 提交事务
        /// </summary>
        void Commit();

        /// <summary>
        /// 回滚
        /// </summary>
        void Rollback();
    }

    /// <summary>
    /// 工作单元管理器
    /// </summary>
    public class UnitOfWorkManager {
        private readonly IFreeSql _orm;

        /// <summary>
        /// 当前打开的工作单元
        /// </summary>
        public IUnitOfWork Current { get; private set; }

        /// <summary>
        /// 工作单元管理器
        /// </summary>
        public UnitOfWorkManager(IFreeSql orm) {
            _orm = orm;
        }

        /// <summary>
        /// 开启工作单元，Required时加入当前的工作单元
        /// </summary>
        public IUnitOfWork Begin(Propagation propagation = Propagation.Required, IsolationLevel? isolationLevel = null) {
            // The propagation argument is ignored: every call returns the open unit or creates
            // one. FreeSql's Propagation also has values such as Supports, Never and Nested, each
            // with its own behaviour.
            return Current ??= new UnitOfWork(this, isolationLevel ?? IsolationLevel.Unspecified);
        }

        private class UnitOfWork : IUnitOfWork {
            private readonly UnitOfWorkManager _manager;
            private readonly IsolationLevel _isolationLevel;
            private DbConnection _connection;
            private DbTransaction _transaction;

            public UnitOfWork(UnitOfWorkManager manager, IsolationLevel isolationLevel) {
                _manager = manager;
                _isolationLevel = isolationLevel;
            }

            public DbTransaction GetOrBeginTransaction() {
                if (_transaction == null) {
                    _connection = _manager._orm.Ado.CreateConnection();
                    _connection.Open();
                    _transaction = _connection.BeginTransaction(_isolationLevel);
                }
                return _transaction;
            }

            public void Commit() {
                _transaction?.Commit();
                Dispose();
            }

            public void Rollback() {
                _transaction?.Rollback();
                Dispose();
            }

            public void Dispose() {
                _transaction?.Dispose();
                _connection?.Dispose();
                _transaction = null;
                _connection = null;
                if (_manager.Current == this) {
                    _manager.Current = null;
                }
            }
        }
    }
}
