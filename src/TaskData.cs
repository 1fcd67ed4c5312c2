using System.Collections.Generic;

/// <summary>
/// The task of the current run: a WenHao pickup hands out the next famous building of the list,
/// whose floor count has to be climbed from where the player stands; the ruler arrow shows the
/// progress and UIControler pays the coins or score at the target floor.
/// </summary>
public class TaskData
{
	// Height of one floor in world units (the player's y is 3.9 at floor 0).
	public const float floorHeight = 1f;

	public bool hasTask;
	public bool taskIsCoinType;
	public int currentTaskIndex;
	public FamousBuildingData famousBuildingData = new FamousBuildingData();

	public void Reset ()
	{
		hasTask = false;
		currentTaskIndex = -1;
		famousBuildingData = new FamousBuildingData();
	}

	public void SetTask (bool isCoinType)
	{
		List<FamousBuildingData> taskList = ConstantData.taskData[(int)Game.systemLanguage].taskList;
		currentTaskIndex = (currentTaskIndex + 1) % taskList.Count;
		taskIsCoinType = isCoinType;
		hasTask = true;
		famousBuildingData.currentTarget = Game.gameDataManager.lastPlayFloorsNum + taskList[currentTaskIndex].floor;
		famousBuildingData.lastTargetHeight = Game.player.transform.position.y - 3.9f;
		famousBuildingData.segmentDis = taskList[currentTaskIndex].floor * floorHeight;
	}
}

/// <summary>
/// A famous building of the task list (floor count, name, coin and score reward); as
/// TaskData.famousBuildingData it also holds the run's target floor and the ruler segment.
/// </summary>
public class FamousBuildingData
{
	public int floor;
	public string name;
	public int jinBiShu;
	public int fenShu;

	public int currentTarget;
	public float lastTargetHeight;
	public float segmentDis;
}
