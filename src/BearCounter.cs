/// <summary>
/// The count of bears killed, shared by every bear.
/// </summary>
public class BearCounter
{
	public static int killedBear=0;
}
