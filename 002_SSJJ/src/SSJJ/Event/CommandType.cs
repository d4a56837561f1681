namespace SSJJ.Event {
    /// Event 事件
    /// 由 IModule 发布，IModule 或 IController 监听。
    /// SingleProvider 单一Provider
    /// 由一个 Provider 处理请求并返回结果。客户端返回的第一个结果即被做为服务器返回结果，忽略返回的其他结果。
    /// 一般来说，客户端的第一个请求应最大可能在服务器处理并作出响应，且响应消息应最小化，保证第一个发送回来的结果被作为最后结果。
    /// MultProvider 多Provider
    /// 由多个 Provider 从装饰环向内逐级处理，最后一个 Provider 处理请求并返回结果。其他 Provider 可以依次向内调用。
    public enum CommandType {
        /// <summary>
        /// Numeric values 0 to 2 are fixed, so reordering would change any stored or transmitted
        /// command type.
        /// </summary>
        Event = 0,
        SingleProvider = 1,
        MultProvider = 2
    }
}
