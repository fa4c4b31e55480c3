namespace AsyncNetwork
{
    // 받은 프로토콜과 그 응답 처리 함수 (메인 스레드에서 호출한다)
    public class CallBackPair
    {
        public System.Object mArg;
        public AsyncSocketBase.Recv_Process mCallbackFunc;
    }
}
