using UnityEngine;

/// <summary>
/// Holds colour parts; no per-frame work.
/// </summary>
public class MonsterColors : MonoBehaviour {
	public RandomVertexCol myFace;
	public RandomVertexCol myBody;
	public RandomVertexCol myBody2;
	
	void Awake()
	{
		enabled = false;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
