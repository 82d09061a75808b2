using FreeSql.DataAnnotations;

using Newtonsoft.Json;

using System;

namespace RALVAVEX.FreesqlContext {



    /// <summary>
    /// 数据权限基础实体类
    /// </summary>
    public abstract class DataPermissionBaseEntity: BaseEntity {



        /// <summary>
        /// 创建人id
        /// </summary>
        [JsonProperty]
        [Column(Name = "auid", DbType = "int8", Position = 11)]
        public long Auid { get; set; }





        /// <summary>
        /// 用户所在的组id.创建人的
        /// </summary>
        [JsonProperty]
        [Column(Name = "u_group_id", DbType = "int8", Position = 12)]
        public long UGroupId { get; set; }



        /// <summary>
        /// 用户所在的部门id
        /// </summary>
        [JsonProperty]
        [Column(Name = "u_department_id", DbType = "int8", Position = 13)]
        public long UDepartmentId { get; set; }


        /// <summary>
        /// 用户所在的公司id
        /// </summary>
        [JsonProperty]
        [Column(Name = "u_company_id", DbType = "int8", Position = 14)]
        public long UCompanyId { get; set; }


        /// <summary>
        /// 用户所在的职级
        /// </summary>
        [JsonProperty]
        [Column(Name = "u_position_id", DbType = "int4", Position = 15)]
        public long UPositionId { get; set; }


        /// <summary>
        /// 授权结束日期
        /// </summary>
        [JsonProperty]
        [Column(Name = "auth_end", DbType = "timestamp",  Position = 103)]
        public DateTime AuthEnd { get; set; }


       




    }
}
