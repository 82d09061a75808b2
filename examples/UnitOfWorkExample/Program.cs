/*
 * Runs a demo against the database named by the first argument. One unit of work recreates
 * example_note, inserts two notes, queues a notification event and a queue-message event, and
 * commits, so the handler given to the factory prints both events. A second unit inserts a third
 * note, queues an event and rolls back, so neither that row nor its event survives. At the end,
 * the remarks are read back one row at a time outside any transaction.
 */
using RALVAVEX.Domain;
using RALVAVEX.FreesqlContext;
using RALVAVEX.FreesqlContext.Factory;

using System;

namespace UnitOfWorkExample
{
    /// <summary>
    /// 示例实体：租户的便签
    /// </summary>
    public class Note : BaseTenantEntity {
    }

    /// <summary>
    /// 示例上下文
    /// </summary>
    public class ExampleContext : FreeDBContext {
        public ExampleContext(DataProvider dataProvider, string connectionString) : base(dataProvider, connectionString, false) {
        }
    }

    /// <summary>
    /// 用法：UnitOfWorkExample [PostgreSQL|MySql|SqlServer] [链接字符串，默认取环境变量 ENTITY_TEST_CONNECTION]
    /// </summary>
    public static class Program {
        public static void Main(string[] args) {
            // Enum.Parse is case-sensitive and throws on a name that is not a DataProvider member;
            // with no arguments, PostgreSQL is used.
            var dataProvider = args.Length > 0 ? Enum.Parse<DataProvider>(args[0]) : DataProvider.PostgreSQL;
            var connectionString = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("ENTITY_TEST_CONNECTION")
                ?? "Server=localhost;User ID=entity;Password=entity;Database=entity_test";
            var factory = new UnitOfWorkFactory<ExampleContext>(new ExampleContext(dataProvider, connectionString),
                (eventType, transactionId, message) => Console.WriteLine($"after commit: {eventType} {transactionId} {message?.QueueName} {message?.Body}"));

            void Execute(string sql) {
                // This only works inside a Begin block, because Current is null otherwise. The
                // first call opens the connection and transaction, and later calls reuse them, so
                // every statement in the block commits or rolls back together.
                factory.Orm.Ado.ExecuteNonQuery(sql, factory.UowManger.Current.GetOrBeginTransaction());
            }

            void Insert(Note note) {
                Execute($"INSERT INTO example_note (id, tenant_id, remark) VALUES ({note.Id}, {note.TenantId}, '{note.Remark}')");
            }

            using (var unitOfWork = factory.Begin()) {
                Execute("DROP TABLE IF EXISTS example_note");
                Execute("CREATE TABLE example_note (id BIGINT PRIMARY KEY, tenant_id BIGINT, remark VARCHAR(100))");
                Insert(new Note { Id = 1, TenantId = 1, Remark = "first" });
                Insert(new Note { Id = 2, TenantId = 1, Remark = "second" });
                // The same string must be passed to both Add calls, because EndTransaction looks
                // the events up by TransactionId.ToString().
                var transactionId = unitOfWork.TransactionId.ToString();
                factory.AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType.消息通知, transactionId);
                factory.AddUnitOfWorkAfterMQDataEvent(transactionId, new TransactionMessageModel { QueueName = "example_queue", Body = "notes added" });
                unitOfWork.Commit();
            }

            using (var unitOfWork = factory.Begin()) {
                Insert(new Note { Id = 3, TenantId = 1, Remark = "rolled back" });
                factory.AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType.消息通知, unitOfWork.TransactionId.ToString());
                unitOfWork.Rollback();
            }

            // ExecuteScalar returns null once OFFSET passes the last row, and that ends the loop.
            // For example, OFFSET 0 gives "first", 1 gives "second", and 2 stops, because note 3
            // was rolled back.
            for (var i = 0; factory.Orm.Ado.ExecuteScalar($"SELECT remark FROM example_note ORDER BY id LIMIT 1 OFFSET {i}") is string remark; i++) {
                Console.WriteLine($"row: {remark}");
            }
        }
    }
}
