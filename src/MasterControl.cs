/*
 * Runs each scene as a static singleton. In play scenes, Awake loads newline-split text lists,
 * builds the city unless endScene is set, and drops the player onto terrain. On the skipCity title
 * screen it instead waits for a click and loads the next scene. A screen fade, which also drives
 * the master volume, runs in and out. Falling below y -50 fades out and then reloads the scene, or
 * loads "Mid" once passedThroughGate has been set by the gate trigger. ShowText and HideText put
 * random lines onto two text meshes for the monster conversations.
 */
using UnityEngine;
using System.Collections;

public class MasterControl : MonoBehaviour {
	public TextMesh textMesh1;
	public TextMesh textMesh2;
	public bool gotoSecret;
	public bool passedThroughGate;

	private int rando;
	private int rando2;
	public bool endScene;
	//speak arrays
	public string[] spokenArray;
	public string[] secretsArray;
	public string[] titleArray;
	public string[] domainArray;
	public string[] nameArray;
	public TextAsset spokenTexts; 
	public TextAsset secretsTexts; 
	public TextAsset titleTexts; 
	public TextAsset domainTexts; 
	public TextAsset nameTexts; 
	public static MasterControl instance;
	public CreatorScript city;
	public GameObject player;
	public Vector3 playerStart;
	private RaycastHit rayHit;
	private bool placed;
	public Material fadeMaterial;
	public Renderer fadeRenderer;

	public MouseLook camLook;
	public MouseLook charLook;
	public CharacterMotor cMotor;
	public HeadBobber bob;

	public GameObject textObj;

	private bool fading;
	public bool success;
	public bool skipCity;
	// Use this for initialization
	void Awake () {
		// Volume starts muted and is raised by the fade-in coroutine.
		AudioListener.volume = 0;
		Screen.showCursor = false;
		instance = this;

		// The text lists, city and player placement are needed only when skipCity is off.
		if (!skipCity)
		{
			Screen.lockCursor = true;
			spokenArray = spokenTexts.text.Split(new char[] { '\n'});
			secretsArray = secretsTexts.text.Split(new char[] { '\n'});
			
			domainArray = domainTexts.text.Split(new char[] { '\n'});
			nameArray = nameTexts.text.Split(new char[] { '\n'});
			titleArray = titleTexts.text.Split(new char[] { '\n'});
			
			if (!endScene)
			{
				city.Generate();
			}
			
			// A ray from y 100 that is 150 long reaches down to y -50, the same height at which
			// Update treats the player as fallen.
			playerStart.y = 100;
			// Makes up to 100 tries, each shifting x and z by up to 10 units, until a ray hits
			// something tagged "Terrain". The player is then set 1.25 above the hit point. If no
			// try hits, the player is not moved.
			for (var x = 0; !placed && x < 100; x++)
			{
				if (Physics.Raycast(playerStart, Vector3.down, out rayHit, 150f) && rayHit.collider.tag == "Terrain")
				{
					playerStart.y = rayHit.point.y+1.25f;
					player.transform.position = playerStart;
					placed = true;
				}
				playerStart.x += Random.Range(-10f, 10f);
				playerStart.z += Random.Range(-10f, 10f);
			}
		}
		else
		{
			fadeMaterial.SetFloat("_Alpha", 1);
			FadeIn();
			StartCoroutine(StartScreen());
			// Disabling this component stops Update, so the fall check does not run on the title
			// screen.
			enabled = false;
		}
	}
	private IEnumerator StartScreen()
	{
		// Waits out the roughly one-second fade-in before clicks are accepted.
		yield return new WaitForSeconds(1.25f);
		while (!success)
		{
			yield return null;
			if (Input.GetMouseButtonDown(0))
			{
				// Setting success stops this loop and also stops FadeOutC from loading a scene
				// itself.
				success = true;
				FadeOut();
				Screen.showCursor = false;
				Screen.lockCursor = true;
				// Gives the roughly one-second fade-out time to finish before the scene changes.
				yield return new WaitForSeconds(1.25f);
				if (!gotoSecret)
				{
					Application.LoadLevel("Main");
				}
				else
				{
					Application.LoadLevel("End");
				}
				
			}
		}
	}

	public void FadeIn()
	{
		StartCoroutine(FadeInC());
	}
	public void FadeOut()
	{
		StartCoroutine(FadeOutC());
	}
	/// <summary>
	/// Called while a monster is talking, to stop movement, head bob and both look axes;
	/// UnFreezeChar restores them.
	/// </summary>
	public void FreezeChar()
	{
		bob.enabled = false;
		cMotor.enabled = false;
		charLook.enabled = false;
		camLook.enabled = false;
	}
	public void UnFreezeChar()
	{
		bob.enabled = true;
		cMotor.enabled = true;
		charLook.enabled = true;
		camLook.enabled = true;
	}
	
	private IEnumerator FadeInC()
	{
		var fade = 1f;
		// Fade falls by Time.deltaTime each frame, so it lasts about one second, while the volume
		// rises in step.
		while (fade > 0)
		{
			AudioListener.volume = 1f - fade;
			fade -= Time.deltaTime;
			fadeMaterial.SetFloat("_Alpha", fade);
			yield return null;
		}
		// The overlay is hidden once fully transparent; FadeOutC turns it back on first.
		fadeRenderer.enabled = false;
	}

	
	private IEnumerator FadeOutC()
	{
		var fade = 0f;
		fadeRenderer.enabled = true;
		while (fade < 1)
		{
			AudioListener.volume = 1 - fade;
			fade += Time.deltaTime;
			fadeMaterial.SetFloat("_Alpha", fade);
			yield return null;
		}
		// Only play scenes change the scene here; on the title screen, StartScreen does it
		// instead.
		if (!success)
		{
			if (passedThroughGate)
			{
				Application.LoadLevel("Mid");
			}
			else
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}

	}

	public void HideText()
	{
		// HideText and ShowText differ only in the text object's local z, -2 against 2.
		textObj.transform.localPosition = new Vector3(0,-0.19f,-2);
	}
	public void ShowText(int speakType)
	{
		if (speakType == 0)
		{
			rando = Random.Range(0, spokenArray.Length);
			rando2 = rando;
			// Rerolls until the second index differs so the two meshes show different lines, which
			// needs at least two entries.
			while(rando == rando2)
			{
				rando2 = Random.Range(0, spokenArray.Length);
			}
			
			textMesh1.text = spokenArray[rando];
			textMesh2.text = spokenArray[rando2];
		}
		else if (speakType == 1)
		{
			rando = Random.Range(0, secretsArray.Length);
			rando2 = rando;
			while(rando == rando2)
			{
				rando2 = Random.Range(0, secretsArray.Length);
			}
			
			textMesh1.text = secretsArray[rando];
			textMesh2.text = secretsArray[rando2];
		}
		else if (speakType == 2)
		{
			// Type 2 is the introduction: a made-up name, then a title.
			textMesh1.text = "I am " + GetName();
			textMesh2.text = GetTitle();
		}
		textObj.transform.localPosition = new Vector3(0,-0.19f,2);
	}
	private string GetTitle()
	{
		// Builds "<title> of <domain>" from one random entry of each list.
		var gotText = titleArray[Random.Range(0,titleArray.Length)];
		gotText += " of ";
		gotText += domainArray[Random.Range(0,domainArray.Length)];
		return gotText;
	}
	private string GetName()
	{
		var newText = nameArray[Random.Range(0,nameArray.Length)];
		newText += nameArray[Random.Range(0,nameArray.Length)];
		// Names join two fragments, plus a third 80% of the time, with only the first letter
		// upper-cased.
		if (Random.value < 0.8f)
		{
			newText += nameArray[Random.Range(0,nameArray.Length)];
		}
		return char.ToUpper(newText[0]) + newText.Substring(1);
	}
	void Start()
	{
		HideText();
		fadeMaterial.SetFloat("_Alpha", 1);
		FadeIn();
	}
	// Update is called once per frame
	void Update () {
		// The fading flag keeps the fall from starting the fade-out more than once.
		if (player.transform.position.y < -50 && !fading)
		{
			fading = true;
			FadeOut();
		}
	}
}
