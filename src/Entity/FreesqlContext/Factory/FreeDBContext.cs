/*
 * Connection settings for FreeSql contexts. The abstract FreeDBContext owns one
 * FreeDbContextOption, which carries the provider, connection string, timeout, SQL tracking and
 * schema auto-sync flags, and DataProvider names three database kinds. Each FreeDBContext
 * constructor either builds an option from its arguments or takes a ready-made one, and derived
 * contexts pick which through their base call.
 */
namespace RALVAVEX.FreesqlContext {

    public abstract class FreeDBContext {
        /// <summary>
        /// 链接配置
        /// </summary>
        public FreeDbContextOption ContextOption;
        /// <summary>
        /// This path gives a timeout of 2000 ms and leaves IsUseAutoSyncStructure false, because
        /// the matching option constructor sets neither from arguments.
        /// </summary>
        public FreeDBContext(DataProvider dataProvider, string connectionString, bool isOpenSqlTrack=false)
        {
            ContextOption = new FreeDbContextOption(dataProvider, connectionString, isOpenSqlTrack);
        }

        /// <summary>
        /// The timeout is passed through and auto-sync stays false. The option constructor takes
        /// the timeout before the tracking flag, which is the reverse of the order here.
        /// </summary>
        public FreeDBContext(DataProvider dataProvider, string connectionString, bool isOpenSqlTrack = false, int sqlTimeoutMilliseconds = 2000)
        {
            ContextOption = new FreeDbContextOption(dataProvider, connectionString,sqlTimeoutMilliseconds, isOpenSqlTrack);
        }


        /// <summary>
        /// Forwards all settings. The option constructor expects them in the order timeout,
        /// auto-sync, tracking, which differs from this signature's order.
        /// </summary>
        public FreeDBContext(DataProvider dataProvider, string connectionString,bool isOpenSqlTrack=false, int sqlTimeoutMilliseconds = 2000, bool isUseAutoSyncStructure = false)
        {
            ContextOption = new FreeDbContextOption(dataProvider, connectionString,sqlTimeoutMilliseconds,isUseAutoSyncStructure, isOpenSqlTrack);
        }

        /// <summary>
        /// Keeps the given instance without copying or null checks, so one option shared by several
        /// contexts shows any later change in each of them.
        /// </summary>
        public FreeDBContext(FreeDbContextOption option) {
            this.ContextOption=option;
        }
    }


   

    /// <summary>
    /// Mutable settings holder. SqlTimeoutMilliseconds is 2000 unless a constructor receives
    /// another value, and IsUseAutoSyncStructure stays false unless the five-argument constructor
    /// sets it.
    /// </summary>
    public class FreeDbContextOption {
        /// <summary>
        /// 是否开始SQL监控
        /// </summary>
        public bool IsOpenSqlTrack{ get; set; }

        /// <summary>
        /// 是否迁移数据库
        /// </summary>
        public bool IsUseAutoSyncStructure { get; set; }
        /// <summary>
        /// 链接字符串
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// sqltimeout 默认2s
        /// </summary>
        public int SqlTimeoutMilliseconds { get; set; } = 2000;

        /// <summary>
        /// 数据库提供类型
        /// </summary>
        public DataProvider DataProvider { get; set; }
        /// <summary>
        /// Sets the timeout to 2000 again after the initializer, so this overload always yields
        /// 2000 ms.
        /// </summary>
        public FreeDbContextOption(DataProvider dataProvider, string connectionString, bool isOpenSqlTrack=false) {
            this.DataProvider = dataProvider;
            this.ConnectionString = connectionString;
            IsOpenSqlTrack = isOpenSqlTrack;
            this.SqlTimeoutMilliseconds = 2000;
        }

        public FreeDbContextOption(DataProvider dataProvider, string connectionString,int sqlTimeoutMilliseconds, bool isOpenSqlTrack = false)
        {
            this.DataProvider = dataProvider;
            this.ConnectionString = connectionString;
            IsOpenSqlTrack = isOpenSqlTrack;
            this.SqlTimeoutMilliseconds = sqlTimeoutMilliseconds;
        }

        /// <summary>
        /// This is the only constructor that sets IsUseAutoSyncStructure.
        /// </summary>
        public FreeDbContextOption(DataProvider dataProvider, string connectionString,int sqlTimeoutMilliseconds, bool isUseAutoSyncStructure,bool isOpenSqlTrack=false) {
            this.DataProvider = dataProvider;
            this.ConnectionString = connectionString;
            this.IsUseAutoSyncStructure=isUseAutoSyncStructure;
            this.SqlTimeoutMilliseconds = sqlTimeoutMilliseconds;
            IsOpenSqlTrack=isOpenSqlTrack;

        }
    }



    /// <summary>
    /// 支持的数据类型枚举
    /// </summary>
    public enum DataProvider {
        /// <summary>
        /// Mysql数据库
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
}
