/*
 * Runs the unit-of-work factory against PostgreSQL, recreating the uow_test table for every test.
 * The tests check that only an outermost commit keeps rows and that rollback and dispose keep
 * none. They check that nested Required units share the outer id and transaction. They check that
 * queued after-events reach the handler in order once the rows are committed, and never after a
 * rollback or a dispose. They also check that context options choose the connection type, echo SQL
 * only when tracking is on, and bound how long a command may run.
 */
using FreeSql;

using Microsoft.Data.SqlClient;

using MySqlConnector;

using Npgsql;

using RALVAVEX.Domain;
using RALVAVEX.FreesqlContext;
using RALVAVEX.FreesqlContext.Factory;

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

using Xunit;

namespace Entity.Tests {

    /// <summary>
    /// 在 PostgreSQL 上测试事务工厂；链接字符串取自环境变量 ENTITY_TEST_CONNECTION
    /// </summary>
    public class UnitOfWorkFactoryTests {

        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("ENTITY_TEST_CONNECTION")
            ?? "Server=localhost;User ID=entity;Password=entity;Database=entity_test";

        public class TestContext : FreeDBContext {
            public TestContext(DataProvider dataProvider, bool isOpenSqlTrack = false, int sqlTimeoutMilliseconds = 2000, bool isUseAutoSyncStructure = false)
                : base(dataProvider, ConnectionString, isOpenSqlTrack, sqlTimeoutMilliseconds, isUseAutoSyncStructure) {
            }
        }

        private readonly List<string> _events = new();
        private readonly UnitOfWorkFactory<TestContext> _factory;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with an empty table and
        /// an empty _events list. The handler also records Names() at the moment it runs, to show
        /// which rows were already committed.
        /// </summary>
        public UnitOfWorkFactoryTests() {
            _factory = new UnitOfWorkFactory<TestContext>(new TestContext(DataProvider.PostgreSQL),
                (eventType, transactionId, message) => _events.Add($"{eventType} {transactionId} {message?.QueueName} {Names()}"));
            _factory.Orm.Ado.ExecuteNonQuery("DROP TABLE IF EXISTS uow_test; CREATE TABLE uow_test (name text)");
        }

        private void Insert(string name) {
            // Only valid inside a Begin block, since Current is null outside one.
            _factory.Orm.Ado.ExecuteNonQuery($"INSERT INTO uow_test VALUES ('{name}')", _factory.UowManger.Current.GetOrBeginTransaction());
        }

        private string Names() {
            // Reads on its own connection, so it sees committed rows only. string_agg over no rows
            // gives NULL, which arrives as DBNull and becomes null through "as string"; the rows
            // "outer" and "inner" give "inner,outer".
            return _factory.Orm.Ado.ExecuteScalar("SELECT string_agg(name, ',' ORDER BY name) FROM uow_test") as string;
        }

        [Fact]
        public void Commit_KeepsRows_RollbackAndDispose_KeepNothing() {
            Guid first;
            using (var unitOfWork = _factory.Begin()) {
                Insert("committed");
                first = _factory.CurrentTransactionId;
                Assert.Equal(unitOfWork.TransactionId, first);
                unitOfWork.Commit();
            }
            // Commit disposed the unit and cleared the manager's Current, so CurrentTransactionId
            // falls back to Guid.Empty.
            Assert.Equal(Guid.Empty, _factory.CurrentTransactionId);
            using (var unitOfWork = _factory.Begin()) {
                Assert.NotEqual(first, unitOfWork.TransactionId);
                Insert("rolled back");
                unitOfWork.Rollback();
            }
            // Disposing without Commit closes the transaction uncommitted, so "disposed" is rolled
            // back along with "rolled back".
            using (_factory.Begin()) {
                Insert("disposed");
            }
            Assert.Equal("committed", Names());
        }

        [Fact]
        public void RequiredInsideOpenUnit_JoinsIt_AndLeavesCommitToOuter() {
            using var outer = _factory.Begin();
            Insert("outer");
            // Current is already set, so this wrapper is not the outermost: it keeps the outer id,
            // and its Commit and Dispose do nothing.
            using (var inner = _factory.Begin(Propagation.Required)) {
                Assert.Equal(outer.TransactionId, inner.TransactionId);
                Insert("inner");
                inner.Commit();
            }
            Assert.Equal(outer.TransactionId, _factory.CurrentTransactionId);
            // Both rows are still uncommitted, so the separate read in Names() finds an empty
            // table.
            Assert.Null(Names());
            outer.Commit();
            Assert.Equal("inner,outer", Names());
        }

        [Fact]
        public void AfterEvents_ReachHandlerAfterCommitInOrder_NeverAfterRollback() {
            using (var unitOfWork = _factory.Begin()) {
                Insert("a");
                var id = _factory.CurrentTransactionId.ToString();
                _factory.AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType.消息通知, id);
                _factory.AddUnitOfWorkAfterMQDataEvent(id, new TransactionMessageModel { QueueName = "q" });
                Assert.Empty(_events);
                unitOfWork.Commit();
                // The notification event has no message, which leaves an empty queue name between
                // two spaces. "a" in both entries shows the row was committed before the handler
                // ran.
                Assert.Equal(new[] { $"消息通知 {id}  a", $"消息队列 {id} q a" }, _events);
            }
            _events.Clear();
            using (var unitOfWork = _factory.Begin()) {
                _factory.AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType.消息通知, unitOfWork.TransactionId.ToString());
                unitOfWork.Rollback();
            }
            using (var unitOfWork = _factory.Begin()) {
                // This unit is disposed without Commit, which ends it as not committed and drops
                // its event.
                _factory.AddUnitOfWorkAfterEvent(UnitOfWorkAfterEventType.消息通知, unitOfWork.TransactionId.ToString());
            }
            // A fresh unit gets a new id with no queued events, so committing it must not call the
            // handler either.
            _factory.Begin().Commit();
            Assert.Empty(_events);
        }

        [Fact]
        public void ContextOption_PicksDatabase_TracksSql_BoundsCommands() {
            // CreateConnection only constructs the connection object, so the MySql and SqlServer
            // cases need no server of those kinds.
            Assert.IsType<MySqlConnection>(new UnitOfWorkFactory<TestContext>(new TestContext(DataProvider.MySql)).Orm.Ado.CreateConnection());
            Assert.IsType<SqlConnection>(new UnitOfWorkFactory<TestContext>(new TestContext(DataProvider.SqlServer)).Orm.Ado.CreateConnection());
            Assert.IsType<NpgsqlConnection>(_factory.Orm.Ado.CreateConnection());
            Assert.False(_factory.Orm.IsAutoSyncStructure);
            // The arguments turn on SQL tracking, set a 1000 ms timeout and enable auto sync; 1000
            // ms rounds to a CommandTimeout of 1 second.
            var tracked = new UnitOfWorkFactory<TestContext>(new TestContext(DataProvider.PostgreSQL, true, 1000, true));
            Assert.True(tracked.Orm.IsAutoSyncStructure);
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try {
                _factory.Orm.Ado.ExecuteScalar("SELECT 'untracked'");
                tracked.Orm.Ado.ExecuteScalar("SELECT 'tracked'");
                // pg_sleep(3) outlasts the 1 second limit, so the command fails, yet its text was
                // already printed before it ran.
                Assert.ThrowsAny<DbException>(() => tracked.Orm.Ado.ExecuteScalar("SELECT pg_sleep(3)"));
            } finally {
                // Console output is process-wide, so it is restored even when an assertion inside
                // the try block fails.
                Console.SetOut(console);
            }
            // Exactly two lines are expected: the untracked factory prints nothing, and the
            // tracked one prints both of its commands.
            Assert.Equal($"SELECT 'tracked'{Environment.NewLine}SELECT pg_sleep(3){Environment.NewLine}", output.ToString());
        }
    }
}
