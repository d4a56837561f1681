namespace SSJJ.Server {
    /** 
    * 客户端与服务器关闭类型
    */
    public enum CloseType
    {
        /**
        * 未知关闭
        */
        UNKOWN = 0,
        /**
        * 己方主动关闭
        */
        MY_POSSITIVE = 1,
        /** 
        * 己方被动关闭
        */
        MY_PASSIVE = 2,
        /**
        * 对方主动关闭
        */
        THEIR_POSSITIVE = 3,
        /** 
        * 对方被动关闭
        */
        THEIR_PASSIVE = 4
    }
}
