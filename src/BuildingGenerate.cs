/*
 * Builds a random tower once, in Awake, under this object. Each floor gets four corner pieces
 * turned in 90 degree steps, and corners that have a door point get chains of ramps. Some floors
 * also get an extra floor slab with a monster, and the top gets a slab, a monster and a globe. All
 * placement starts from transform.position, and the component disables itself when done.
 */
using UnityEngine;

public class BuildingGenerate : MonoBehaviour {

	public GameObject[] buildingPrefabs;
	public GameObject rampPrefab;
	public GameObject floorPrefab;
	public GameObject monsterPrefab;
	public GameObject globePrefab;
	
	private GameObject currentPrefab;
	private Vector3 currentPosition = Vector3.zero;
	private Vector3 currentRotation = Vector3.zero;
	private Vector3 rampRotation = Vector3.zero;
	
	
	public int numberOfFloors;
	public int minFloors = 4;
	public bool noMonster;
	
	void Awake () {
		currentPosition = transform.position;
		currentRotation.x = -90;
		
		// Integer Random.Range excludes the upper bound, so an inspector value of 10 with
		// minFloors 4 gives 4 to 9 floors.
		numberOfFloors = Random.Range(minFloors, numberOfFloors);
		
		for(int f = 0; f < numberOfFloors; f++) {
			for(int r = 0; r < 4; r++) {
				currentPosition = transform.position;
				// Floors are 5 units apart, so floor 3 sits 15 above the base.
				currentPosition.y += f * 5;
				currentRotation = Vector3.zero;
				currentRotation.y = r * 90;
				currentRotation.x = -90;
				
				currentPrefab = Instantiate(buildingPrefabs[Random.Range(0, buildingPrefabs.Length)], currentPosition, Quaternion.Euler(currentRotation)) as GameObject;
				currentPrefab.transform.parent = transform;
				currentPrefab.name = "Corner";
				
				if(f > 0 && currentPrefab.transform.FindChild("DoorPos") != null) {
					rampRotation = currentRotation;
					// Floor f gets f ramps. Each ramp is placed at the DoorPos of the piece made
					// just before it, first the corner and then each new ramp, and the heading
					// turns by -90, 0 or +90 degrees after each one.
					for(int d = f; d > 0; d--) {
						currentPosition = currentPrefab.transform.Find("DoorPos").transform.position;
						
						currentPrefab = Instantiate(rampPrefab, currentPosition, Quaternion.Euler(rampRotation)) as GameObject;
						currentPrefab.transform.parent = transform;
						currentPrefab.name = "Ramp";
						
						rampRotation.y += Random.Range(-1, 2) * 90;
					}
				}
			}
			
			// Only floors 4 and up, and never the top one, can get an extra slab.
			if(Random.value < 0.2f && f > 3 && f != numberOfFloors -1) { // 20% chance floor drops
				currentPosition = transform.position;
				currentPosition.y += f * 5;
				
				currentPrefab = Instantiate(floorPrefab, currentPosition, Quaternion.identity) as GameObject;
				currentPrefab.name = "Floor";
				currentPrefab.transform.parent = transform;
				
				if(!noMonster) {
					currentPrefab = Instantiate(monsterPrefab, currentPosition, Quaternion.identity) as GameObject;
					currentPrefab.name = "Monster";
				}
			}
		}
		
		currentPosition = transform.position;
		currentPosition.y += (numberOfFloors - 1) * 5;
		currentPrefab = Instantiate(floorPrefab, currentPosition, Quaternion.identity) as GameObject;
		currentPrefab.name = "Floor";
		currentPrefab.transform.parent = transform;
		
		if(!noMonster) {
			currentPrefab = Instantiate(monsterPrefab, currentPosition, Quaternion.identity) as GameObject;
			currentPrefab.name = "Monster";
		}
		
		currentPosition.y += 15;
		currentPrefab = Instantiate(globePrefab, currentPosition, Quaternion.identity) as GameObject;
		currentPrefab.name = "Globe";
		
		enabled = false;
	}
	
	void Update () {
	
	}
}
