// gi 메시지 WSServerCommandReq, SWServerCommandAck 의 서버 명령 (char 로 전송)
public enum eServerCommand
{
	eSERVER_COMMAND_START = 0,
}
