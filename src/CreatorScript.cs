/*
 * Fills a gridSize grid with buildingPrefab copies parented to this object, leaving a cell empty
 * when Random.value does not exceed emptyChance, then statically batches them; MasterControl calls
 * Generate from its Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatorScript : MonoBehaviour {
	public GameObject buildingPrefab;
	private GameObject currentPrefab;
	public float buildingSpacing;
	public Vector2 gridSize;
	public float emptyChance;
	private Vector3 currentPosition;
	public List<Transform> doorways = new List<Transform>();

	void Awake()
	{
		// Nothing runs per frame; the component only serves Generate.
		enabled = false;
	}

	public void Generate () 
	{
		for (var x = 0; x < gridSize.x; x++)
		{
			for (var y = 0; y < gridSize.y; y++)
			{
				if (Random.value > emptyChance)
				{
					// Centres the grid on world x/z zero, not on this object: gridSize.x 4 with
					// spacing 10 gives x = -20, -10, 0, 10.
					currentPosition.x = (x - gridSize.x/2) * buildingSpacing;
					currentPosition.y = transform.position.y;
					currentPosition.z = (y - gridSize.y/2) * buildingSpacing;
					currentPrefab = Instantiate(buildingPrefab, currentPosition, Quaternion.identity) as GameObject;
					currentPrefab.transform.parent = transform;
					currentPrefab.name = "Building";
				}
			}
		}
		// Runs after every building exists so all the new children are combined.
		StaticBatchingUtility.Combine(gameObject);
	}

	void Update () {
	
	}

}
