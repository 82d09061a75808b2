// 替身：代替 FreeSql 的 FreeSqlBuilder 与 IFreeSql。SQL 交给 Npgsql、MySqlConnector 与 Microsoft.Data.SqlClient 执行；
// 按实体类同步表结构（CodeFirst）不在此实现，UseAutoSyncStructure 只保存该开关。
using Microsoft.Data.SqlClient;
using MySqlConnector;
using Npgsql;
using System;
using System.Data.Common;

namespace FreeSql {

    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DataType {
        /// <summary>
        /// MySql数据库
        /// </summary>
        MySql,

        /// <summary>
        /// SQLServer数据库
        /// </summary>
        SqlServer,

        /// <summary>
        /// PostgreSQL数据库
        /// </summary>
        PostgreSQL
    }

    /// <summary>
    /// ORM实例
    /// </summary>
    public interface IFreeSql {

        /// <summary>
        /// 执行SQL
        /// </summary>
        AdoProvider Ado { get; }

        /// <summary>
        /// 是否自动同步表结构
        /// </summary>
        bool IsAutoSyncStructure { get; }
    }

    /// <summary>
    /// ORM构建器
    /// </summary>
    public class FreeSqlBuilder {
        private readonly AdoProvider _ado = new AdoProvider();
        private bool _isAutoSyncStructure;

        /// <summary>
        /// 数据库类型与链接字符串
        /// </summary>
        public FreeSqlBuilder UseConnectionString(DataType dataType, string connectionString) {
            _ado.DataType = dataType;
            _ado.ConnectionString = connectionString;
            return this;
        }

        /// <summary>
        /// 是否自动同步表结构
        /// </summary>
        public FreeSqlBuilder UseAutoSyncStructure(bool value) {
            _isAutoSyncStructure = value;
            return this;
        }

        /// <summary>
        /// 每条命令执行前调用
        /// </summary>
        public FreeSqlBuilder UseMonitorCommand(Action<DbCommand> executing) {
            // Only the before-execution callback is kept; FreeSql's UseMonitorCommand also accepts
            // an optional callback that runs after each command.
            _ado.Executing = executing;
            return this;
        }

        /// <summary>
        /// 生成ORM实例
        /// </summary>
        public IFreeSql Build() {
            return new FreeSqlOrm(_ado, _isAutoSyncStructure);
        }

        private record FreeSqlOrm(AdoProvider Ado, bool IsAutoSyncStructure) : IFreeSql;
    }

    /// <summary>
    /// 执行SQL
    /// </summary>
    public class AdoProvider {
        internal DataType DataType;
        internal string ConnectionString;
        internal Action<DbCommand> Executing;

        /// <summary>
        /// 新建数据库链接
        /// </summary>
        public DbConnection CreateConnection() {
            // Any DataType other than MySql or SqlServer gets an Npgsql connection; FreeSql's own
            // DataType has further members, such as Oracle and Sqlite.
            return DataType switch {
                DataType.MySql => new MySqlConnection(ConnectionString),
                DataType.SqlServer => new SqlConnection(ConnectionString),
                _ => new NpgsqlConnection(ConnectionString)
            };
        }

        /// <summary>
        /// 执行SQL，返回影响行数；不给事务时用自己的链接
        /// </summary>
        public int ExecuteNonQuery(string sql, DbTransaction transaction = null) {
            return Execute(transaction, sql, command => command.ExecuteNonQuery());
        }

        /// <summary>
        /// 执行SQL，返回第一行第一列；不给事务时用自己的链接
        /// </summary>
        public object ExecuteScalar(string sql, DbTransaction transaction = null) {
            return Execute(transaction, sql, command => command.ExecuteScalar());
        }

        private TResult Execute<TResult>(DbTransaction transaction, string sql, Func<DbCommand, TResult> execute) {
            using var own = transaction == null ? CreateConnection() : null;
            own?.Open();
            using var command = (transaction?.Connection ?? own).CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql;
            Executing?.Invoke(command);
            return execute(command);
        }
    }
}
