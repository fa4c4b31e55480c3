// gi 메시지 SWServerCommandAck 의 명령 결과 (char 로 전송)
public enum eServerCommandResult
{
	eSERVER_COMMAND_RESULT_NOT_REGISTERD = 0,
}
