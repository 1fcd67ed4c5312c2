using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Lives on any GameObject of the game scene (e.g. the Game root); Game.infiniteWallManager points at it.
/// Templates, looked up by name in Awake and then switched off (Instantiate copies them):
/// - the children of "WallPrefabs": each child with a Wall is the template of its wallType (the first
///   such child is the plain wall used on the first floors and around a fly landing), each child with a
///   WallEdgeController is an edge piece placed on every row, a child with a ZhuanQiangCiController is
///   the wall spike placed on some rows;
/// - the children of "NobodyThrowObjs", in order: nobodyThrowObjs (7: 0-3 MoTian, 4-6 MiGong);
/// - the children of "Pickups" (the task pickups and the hat): every pickupFloors-th row gets a copy of
///   the next one in turn, never on the safe rows; a taken pickup is gone, so copies are not pooled.
/// A piece keeps its template's x and z; rows are PlayerController.floorHeight apart, row of floor 0 at
/// the player's start height. Pieces return to the pools themselves (Wall, WallEdgeController,
/// ZhuanQiangCiController) once passed, and are taken from the pools before new copies are made.
/// DestroyAllObjects removes every copy, and the objects the opening windows dropped.
/// </summary>
public class InfiniteWallManager : MonoBehaviour
{
	public Dictionary<eWallType, Queue<Wall>> wallQueueMap = new Dictionary<eWallType, Queue<Wall>>();
	public Dictionary<eWallEdgeType, Queue<WallEdgeController>> wallEdgeQueueMap = new Dictionary<eWallEdgeType, Queue<WallEdgeController>>();
	public Queue<GameObject> qiangMianCiQueue = new Queue<GameObject>();
	public Dictionary<eWallType, Queue<GameObject>> nobodyThrowObjQueueMap = new Dictionary<eWallType, Queue<GameObject>>();
	public GameObject[] nobodyThrowObjs;
	public int whichFloorData;				// the floor table of this run: index into hazardPercent
	public int[] hazardPercent = { 20, 30, 40 };	// chance in % that a row gets a wall other than the plain one
	public int qiangMianCiPercent = 10;
	public int pickupFloors = 10;
	public int safeFloors = 3;
	public int sectionFloors = 50;			// floors per WallSection
	public float fillAbove = 24f;			// rows are kept placed up to this height above the player
	public int safeLandFloorCount;
	private int safeLandFloor = -100;
	private List<eWallType> wallTypes = new List<eWallType>();
	private Dictionary<eWallType, GameObject> wallTemplates = new Dictionary<eWallType, GameObject>();
	private List<WallEdgeController> edgeTemplates = new List<WallEdgeController>();
	private GameObject qiangMianCiTemplate;
	private List<GameObject> pickupTemplates = new List<GameObject>();
	private List<string> droppedNames = new List<string>();
	private int nextPickup;
	private List<GameObject> spawned = new List<GameObject>();
	private List<WallSection> sections = new List<WallSection>();
	private int nextRow;
	private bool running;
	private const int rowsBelow = 3;

	void Awake ()
	{
		foreach (eWallType t in Enum.GetValues(typeof(eWallType)))
		{
			wallQueueMap[t] = new Queue<Wall>();
			nobodyThrowObjQueueMap[t] = new Queue<GameObject>();
		}
		GameObject prefabs = GameObject.Find("WallPrefabs");
		for (int i = 0; i < prefabs.transform.childCount; i++)
		{
			GameObject child = prefabs.transform.GetChild(i).gameObject;
			Wall wall = child.GetComponent<Wall>();
			WallEdgeController edge = child.GetComponent<WallEdgeController>();
			if (wall != null && !wallTemplates.ContainsKey(wall.wallType))
			{
				wallTemplates[wall.wallType] = child;
				wallTypes.Add(wall.wallType);
			}
			else if (edge != null)
			{
				edgeTemplates.Add(edge);
				wallEdgeQueueMap[edge.edgeType] = new Queue<WallEdgeController>();
			}
			else if (child.GetComponent<ZhuanQiangCiController>() != null)
			{
				qiangMianCiTemplate = child;
			}
		}
		foreach (OpenWindowControler window in prefabs.GetComponentsInChildren<OpenWindowControler>(true))
		{
			droppedNames.Add(window.droppingObjPrefab.name + "(Clone)");
		}
		prefabs.SetActiveRecursively(false);
		foreach (Transform pickup in GameObject.Find("Pickups").transform)
		{
			pickupTemplates.Add(pickup.gameObject);
		}
		GameObject throwObjs = GameObject.Find("NobodyThrowObjs");
		nobodyThrowObjs = new GameObject[throwObjs.transform.childCount];
		for (int i = 0; i < nobodyThrowObjs.Length; i++)
		{
			nobodyThrowObjs[i] = throwObjs.transform.GetChild(i).gameObject;
		}
		throwObjs.SetActiveRecursively(false);
	}

	/// <summary>New run (Game.Restart): clears the building, picks a floor table and fills the rows.</summary>
	public void Restart ()
	{
		DestroyAllObjects();
		whichFloorData = Random.Range(0, hazardPercent.Length);
		safeLandFloorCount = 0;
		safeLandFloor = -100;
		nextRow = 0;
		nextPickup = 0;
		running = true;
		Update();
	}

	public void DestroyAllObjects ()
	{
		foreach (GameObject go in spawned) Destroy(go);
		spawned.Clear();
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
		{
			if (droppedNames.Contains(go.name)) Destroy(go);
		}
		foreach (Queue<Wall> q in wallQueueMap.Values) q.Clear();
		foreach (Queue<WallEdgeController> q in wallEdgeQueueMap.Values) q.Clear();
		qiangMianCiQueue.Clear();
		foreach (Queue<GameObject> q in nobodyThrowObjQueueMap.Values)
		{
			foreach (GameObject go in q) Destroy(go);
			q.Clear();
		}
		sections.Clear();
		running = false;
	}

	/// <summary>The fly items land the player this many floors higher, on plain walls.</summary>
	public void SetSafeLandFloorCount (int count)
	{
		safeLandFloorCount = count;
		safeLandFloor = Game.playerController.floor + count;
	}

	public WallSection SectionOf (int floor)
	{
		int id = floor < 0 ? 0 : floor / sectionFloors;
		while (sections.Count <= id)
		{
			WallSection section = new WallSection();
			section.sectionId = sections.Count;
			sections.Add(section);
		}
		return sections[id];
	}

	void Update ()
	{
		if (!running) return;
		float top = Game.player.transform.position.y + fillAbove;
		while (Game.playerController.startPos.y + (nextRow - rowsBelow) * Game.playerController.floorHeight < top)
		{
			PlaceRow(nextRow - rowsBelow);
			nextRow++;
		}
	}

	void PlaceRow (int floor)
	{
		float y = Game.playerController.startPos.y + floor * Game.playerController.floorHeight;
		bool safe = floor < safeFloors || (floor >= safeLandFloor - 2 && floor <= safeLandFloor + 2);
		eWallType type = wallTypes[0];
		if (!safe && wallTypes.Count > 1 && Random.Range(0, 100) < hazardPercent[whichFloorData])
		{
			type = wallTypes[Random.Range(1, wallTypes.Count)];
		}
		Wall wall = wallQueueMap[type].Count > 0 ? wallQueueMap[type].Dequeue() : Copy(wallTemplates[type]).GetComponent<Wall>();
		wall.parentSection = SectionOf(floor);
		Place(wall.gameObject, wallTemplates[type], y);
		foreach (WallEdgeController template in edgeTemplates)
		{
			Queue<WallEdgeController> q = wallEdgeQueueMap[template.edgeType];
			Place(q.Count > 0 ? q.Dequeue().gameObject : Copy(template.gameObject), template.gameObject, y);
		}
		if (qiangMianCiTemplate != null && !safe && Random.Range(0, 100) < qiangMianCiPercent)
		{
			Place(qiangMianCiQueue.Count > 0 ? qiangMianCiQueue.Dequeue() : Copy(qiangMianCiTemplate), qiangMianCiTemplate, y);
		}
		if (pickupTemplates.Count > 0 && !safe && floor % pickupFloors == 0)
		{
			GameObject pickup = pickupTemplates[nextPickup++ % pickupTemplates.Count];
			Place(Copy(pickup), pickup, y);
		}
	}

	GameObject Copy (GameObject template)
	{
		GameObject go = Instantiate(template) as GameObject;
		spawned.Add(go);
		return go;
	}

	void Place (GameObject go, GameObject template, float y)
	{
		Vector3 p = template.transform.position;
		go.transform.position = new Vector3(p.x, y, p.z);
		go.SetActiveRecursively(true);
	}
}
