/*
 * Abstract base for persisted entities that maps shared columns with FreeSql Column attributes: an
 * identity int8 primary key at position 0, then remark, soft-delete flag and created, updated and
 * deleted audit columns at positions 97 to 104, so columns with lower positions in derived classes
 * come before them. CreatedAt and UpdatedAt are filled with local server time through ServerTime,
 * and CreatedAt has CanUpdate false, so updates leave it unchanged. It satisfies ISoftDeleteEntity
 * through IsDeleted and ICloneable through Clone.
 */
using FreeSql.DataAnnotations;
using Newtonsoft.Json;
using System;

namespace RALVAVEX.FreesqlContext {
    /// <summary>
    /// 基础实体类
    /// </summary>
    public abstract class BaseEntity : ICloneable, ISoftDeleteEntity {

        /// <summary>
        /// 唯一标识文件元数据在系统中的的标识符
        /// </summary>
        [JsonProperty]
        [Column(Name = "id", DbType = "int8",IsPrimary = true, IsIdentity = true,Position = 0)]
        public long Id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty]
        [Column(Name = "remark", DbType = "varchar", Position = 97)]
        public string Remark { get; set; }

        /// <summary>
        /// 逻辑删除相关字段
        /// </summary>
        [JsonProperty]
        [Column(Name = "is_deleted", DbType = "bool", Position = 98)]
        public bool IsDeleted { get; set; }


        /// <summary>
        /// 创建人id
        /// </summary>
        [JsonProperty]
        [Column(Name = "created_by", DbType = "int8", Position = 99)]
        public long CreatedBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [JsonProperty]
        [Column(Name = "created_at", DbType = "timestamp",ServerTime=DateTimeKind.Local,  CanUpdate = false,Position = 100)]
        public DateTime CreatedAt { get; set; }



        /// <summary>
        /// 修改人id
        /// </summary>
        [JsonProperty]
        [Column(Name = "updated_by", DbType = "int8", Position = 101)]
        public long? UpdatedBy { get; set; }


        /// <summary>
        /// 修改时间
        /// </summary>
        [JsonProperty]
        [Column(Name = "updated_at", DbType = "timestamp", ServerTime = DateTimeKind.Local, Position = 102)]
        public DateTime? UpdatedAt { get; set; }



        /// <summary>
        /// 删除人id,系统级别进行跨租户删除是使用
        /// </summary>
        [JsonProperty]
        [Column(Name = "deleted_by", DbType = "int8",  Position = 103)]
        public long? DeletedBy { get; set; }


        /// <summary>
        /// 删除时间
        /// </summary>
        [JsonProperty]
        [Column(Name = "deleted_at", DbType = "timestamp",  Position = 104)]
        public DateTime? DeletedAt { get; set; }

        /// <summary>
        /// Returns a shallow copy. Value fields are duplicated, while reference members such as
        /// Remark are shared between the original and the copy, and callers must cast the object
        /// back to the concrete type.
        /// </summary>
        public object Clone()
        {
            // MemberwiseClone creates an instance of the runtime subclass, so fields declared in
            // derived entities are copied too.
            return this.MemberwiseClone();
        }
    }
}
