namespace AsyncNetwork
{
    // AsyncSocketBase.disconnected 로 전달되는 연결 종료 이유
    public enum DisconnectReason
    {
        Cannnot_Connect,
        Server_Disconnect,
        Client_Disconnect,
    }
}
