/// <summary>
/// Plain data class, on no GameObject: InfiniteWallManager makes one per InfiniteWallManager.sectionFloors
/// floors; Wall.parentSection and PlayerController.wallSectionBelong point at it.
/// </summary>
[System.Serializable]
public class WallSection
{
	public int sectionId;
}
