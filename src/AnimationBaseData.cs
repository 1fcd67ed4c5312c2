/// <summary>
/// Plain value record that holds an animation's ID and name, its front and back cancel time
/// segments, and its horizontal and vertical move distances, all set through the constructor.
/// </summary>
public struct AnimationBaseData
{
	public int animationID;
	public string animationName;
	public float frontCancelTimeSeg;
	public float backCancelTimeSeg;
	public float horizontalMoveDis;
	public float verticalMoveDis;
	
	public AnimationBaseData(int id, string name,float frontCancelTime,float backCancelTime,float hMoveDis, float vMoveDis)
	{
		animationID = id;
		animationName = name;
		frontCancelTimeSeg = frontCancelTime;
		backCancelTimeSeg = backCancelTime;
		horizontalMoveDis = hMoveDis;
		verticalMoveDis = vMoveDis;
	}
}
