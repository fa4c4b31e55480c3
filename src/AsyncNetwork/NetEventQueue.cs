using ReaL;

namespace AsyncNetwork
{
    // 연결되기 전에 Send 된 프로토콜과 응답 처리 함수
    public class NetEventQueue
    {
        public Protocol mProtocol;
        public AsyncSocketBase.Recv_Process mRecvProcess;
    }
}
