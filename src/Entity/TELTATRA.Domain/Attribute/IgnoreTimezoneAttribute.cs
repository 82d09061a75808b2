using System;

namespace RALVAVEX.Domain {

    /// <summary>
    /// 忽略时区
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreTimezoneAttribute : Attribute {

        /// <summary>
        /// 全部忽略
        /// </summary>
        public bool IsIgnoreAll { get; set; } = true;

        /// <summary>
        /// 不管哪个市区都去掉时区
        /// </summary>
        public IgnoreTimezoneAttribute() {
        }

        /// <summary>
        /// 指定国家不去掉时区
        /// </summary>
        /// <param name="notIgnoreCountryCode"></param>
        public IgnoreTimezoneAttribute(params string[] notIgnoreCountryCode) {
            // Any call to this overload turns off ignore-all, even with an explicit empty array.
            // When the parameterless constructor is used, NotIgnoreCountryCode stays null.
            IsIgnoreAll= false;
            NotIgnoreCountryCode = notIgnoreCountryCode;
        }

        /// <summary>
        /// 国家编码不忽略
        /// </summary>
         public string[] NotIgnoreCountryCode { get; set; }
    }
}
