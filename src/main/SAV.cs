namespace main
{
	// save_.ints の位置
	public enum SAV
	{
		CONTEST_ID = 14,
		CONTEST_NO = 15,
	}
}
