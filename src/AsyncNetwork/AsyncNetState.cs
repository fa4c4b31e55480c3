namespace AsyncNetwork
{
    // AsyncSocketBase 의 연결 상태
    public enum AsyncNetState
    {
        NetIdle,
        NetConnecting,
        NetConnected,
    }
}
