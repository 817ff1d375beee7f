/*
 * Builds a terrain at start from two averaged Perlin octaves with a radial falloff, centred on the
 * origin, then optionally rings it with cubePrefab copies and disables itself. The heights are
 * squeezed into the top usedPercentage of terrainHeight, and the terrain is lowered so that the
 * base of that band sits at world y 0.
 */
using UnityEngine;

public class CreatorScriptx : MonoBehaviour {
	public GameObject player;
	public GameObject cubePrefab;
	private Vector3 currentPosition;
	public float radius;
	public float numberOfThings;
	public bool doCircle;

	private float[,] terrainNoise;
	public TerrainData mainTerrainData;
	public float terrainHeight;
	public float noiseSmooth;
	public float extend;
	public int terrainRes;
	private Terrain mainTerrain;
	private float yOffset;
	public float usedPercentage;
	private Vector2 currentPosition2;
	private Vector2 terrainCentre;
	public float power;

	public Material terrainMaterial;
	// Use this for initialization
	void Start () 
	{
		// Lowers the terrain so a normalised height of 1 - p lands at y 0, with p =
		// usedPercentage/100. With terrainHeight 100 and usedPercentage 20, yOffset is -80, and a
		// height of 0.8 gives -80 + 80 = 0.
		yOffset = terrainHeight*usedPercentage/100 - terrainHeight;
		
		terrainNoise = new float[terrainRes,terrainRes];
		terrainCentre.x = terrainRes/2;
		terrainCentre.y = terrainRes/2;
		
		mainTerrain = Terrain.CreateTerrainGameObject(mainTerrainData).GetComponent<Terrain>();
		mainTerrain.terrainData.heightmapResolution = terrainRes;
		// Gives a square side of radius*extend, and the position below shifts it by half that side
		// so the centre sits at x/z zero.
		mainTerrain.terrainData.size = new Vector3(radius*extend, terrainHeight, radius*extend);
		mainTerrain.transform.position = new Vector3(-radius*(extend/2),yOffset,-radius*(extend/2));
		mainTerrain.materialTemplate = terrainMaterial;
		// Random offsets sample a different patch of the noise field on each run.
		var rand = Random.Range(0f,9f);
		var rand2 = Random.Range(0f,9f);
		for (var x = 0; x < terrainRes; x++)
		{
			for (var y = 0; y < terrainRes; y++)
			{
				currentPosition2.x = x;
				currentPosition2.y = y;
				// A larger noiseSmooth stretches the noise into broader hills. The second octave
				// uses twice the smoothing, which halves its frequency, and averaging the two
				// keeps the value roughly within 0 to 1.
				terrainNoise[x,y] = Mathf.PerlinNoise(x/(terrainRes*noiseSmooth)+rand, y/(terrainRes*noiseSmooth)+rand2);
				terrainNoise[x,y] += Mathf.PerlinNoise(x/(terrainRes*(noiseSmooth*2f))+rand, y/(terrainRes*(noiseSmooth*2f))+rand2);
				terrainNoise[x,y] /= 2;
				// Maps the noise into [1 - p, 1]. With p 0.2, noise 0.5 becomes 0.8 + 0.1 = 0.9,
				// which sits 10 units above y 0 in the example above.
				terrainNoise[x,y] = 1-(usedPercentage/100) + terrainNoise[x,y]*(usedPercentage/100);
				// The falloff is 1 at the centre cell and reaches 0 at terrainRes/2 cells away and
				// beyond. Raising it to power shapes the slope, and cells at the rim drop to the
				// terrain's lowered base.
				terrainNoise[x,y] *= Mathf.Pow(Mathf.Clamp01(1 - Vector2.Distance(currentPosition2, terrainCentre)/(terrainRes/2)),power)/Mathf.Pow(1,power);
			}
		}
		
		mainTerrain.terrainData.SetHeights(0,0,terrainNoise);
	
		
		if (doCircle)
		{
			// The angle step is 2π/(numberOfThings-1), so 5 things gives steps of π/2 around a
			// circle of radius on the y 0 plane.
			for (float i = 0; i < Mathf.PI*2; i+= (Mathf.PI*2/(numberOfThings-1)))
			{
				currentPosition.x = Mathf.Sin(i)*radius;
				currentPosition.y = 0;
				currentPosition.z = Mathf.Cos(i)*radius;
				Instantiate(cubePrefab, currentPosition, Quaternion.identity);
			}
		}
		enabled = false;
	}

	void Update () {
	
	}
}
