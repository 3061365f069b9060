// Stands in for the TalkingData Game Analytics SDK: no analytics are sent.
public class TalkingDataGA
{
	public static void DoSDKCallQuit()
	{
	}
}
