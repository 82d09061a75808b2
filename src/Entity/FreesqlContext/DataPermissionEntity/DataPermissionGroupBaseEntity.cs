using FreeSql.DataAnnotations;

using Newtonsoft.Json;


namespace RALVAVEX.FreesqlContext {
    /// <summary>
    /// 数据权限组基础类
    /// </summary>
    public abstract class DataPermissionGroupBaseEntity:BaseEntity {


        /// <summary>
        /// 授权组id
        /// </summary>
        [JsonProperty]
        [Column(Name = "auth_group_ids", DbType = "int8[]", Position = 12)]
        public long[] AuthGroupIds { get; set; }



        /// <summary>
        /// 授权部门id
        /// </summary>
        [JsonProperty]
        [Column(Name = "auth_department_ids", DbType = "int8[]", Position = 13)]
        public long[] AuthDepartmentIds { get; set; }




        /// <summary>
        /// 授权公司id
        /// </summary>
        [JsonProperty]

        [Column(Name = "auth_company_ids", DbType = "int8[]", Position = 14)]
        public long[] AuthCompanyIds { get; set; }




        /// <summary>
        /// 授权的岗位
        /// </summary>
        [JsonProperty]

        [Column(Name = "auth_position_ids", DbType = "int8[]", Position = 15)]
        public long[] AuthPositionIds { get; set; }
       



    }
}
