// gi 메시지 ServerStatusInfo 의 서버 상태 (char 로 전송)
public enum eServerStatus
{
	eSERVER_STATUS_NOT_REGISTERD = 0,
}
