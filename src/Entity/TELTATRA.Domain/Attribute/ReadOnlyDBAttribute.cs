using System;

namespace RALVAVEX.Domain {

    /// <summary>
    /// 只读数据库
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false ,Inherited =true)]
    public class ReadOnlyDBAttribute :Attribute {

    }
}
