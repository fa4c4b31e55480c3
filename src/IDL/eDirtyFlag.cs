namespace IDL
{
	// idlbase 메시지 DirtyFlag 의 플래그 (char 로 전송)
	public enum eDirtyFlag
	{
		eDIRTY_NONE = 0,
	}
}
