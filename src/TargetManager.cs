using UnityEngine;
using System.Collections.Generic;

//Controls the spawning of targets
//Controls the hitting of targets
//Controls counting the number of targerts destroyed
public class TargetManager: MonoBehaviour
{
	public Transform[] 			targetPrefabs;
	
	public Vector3[] 			spawnPositions;
	public Transform 			spawnMap;
	
	public Transform[]			obstaclePrefabs;
	
	//Targets Variables
	//Variables for controlling spawn
	public List<Transform>		liveTargets = new List<Transform>();
	public List<Transform> 		targetsToRemove = new List<Transform>();
	public List<Transform>		targetsToFlip = new List<Transform>();
	public int					targetsHit;
	public int					goalTargets;
	public int					maxChain;
	
	//Variables for controlling flip pause
	public bool					flipDelayed = false;
	private float 				maxFlipDelay = 0.35f;
	private float 				flipDelay = 0.35f;
	
	//Counter for keeping track of spawnCounts
	private int					targetToFlipInd1;
	private int					targetToFlipInd2;
	
	//Pattern matching variables
	private bool				matchMade = false;
	private int 				lastColorUsed;
	
	//TargetCounter Vars
	public GUISkin 				TargetCounterSkin;
	public Font					targetCounterFont;
	public Color				tcTextColorBack;
	public Color				tcTextColorFront;
	private Rect				targetCounterRect_track;
	private Rect				targetCounterRect_goal;
	private Rect				targetCounterRect_chainBest;
	private Rect 				targetCounterRectA;
	private Rect				targetCounterRectB;
	private Rect				chainCounterRectA;
	private Rect				chainCounterRectB;
	
	//SoundVariables
	private AudioSource			targetAudioSource;
	public AudioClip 			shurikenHitWood_stick;
	
	public Transform 			targetBurstEffect;
	
	void Start()
	{
		//TargetCounter Rect Dimensions
		targetCounterRect_track = new Rect (Screen.width * 0.02f, Screen.height * 0.12f, Screen.width * 0.25f, Screen.height * 0.25f);
		targetCounterRect_goal = new Rect (Screen.width * 0.09f, Screen.height * 0.18f, Screen.width * 0.25f, Screen.height * 0.25f);
		targetCounterRect_chainBest = new Rect (Screen.width * 0.02f, Screen.height * 0.25f, Screen.width * 0.25f, Screen.height * 0.25f);
		
		// The AudioSource is added at runtime, so the hit sound methods need Start to have run
		// first.
		targetAudioSource = gameObject.AddComponent<AudioSource>();

	}
	
	void Update()
	{
		//If the GameMode is in FALL and the GT is in Normal (not unlimited)
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.FALL&&GameObject.FindWithTag("GameMode").GetComponent<FallModeManager>().currentGT == FallModeManager.GameType.FALL)
		{
			//Check for targets that are of gravity mode and have fallen too far and destroy them
			for(int i = 0; i < liveTargets.Count; i ++)
				if(liveTargets[i].rigidbody.useGravity)
					if(liveTargets[i].position.y < -30.0f) {
						// Destroy only marks the object for end of frame, so the Transform is
						// still valid for ClearTarget, which calls Destroy again and removes it
						// from liveTargets; removing while iterating forward skips the target that
						// slides into index i until the next frame.
						Destroy(liveTargets[i].gameObject);
						ClearTarget(liveTargets[i]);
					}
		}
		
		//If the GameMode is in MATCH and the GT is in Normal (not unlimited)
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE== MODE_TYPE.MATCH&&GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().currentGT == MatchModeManager.GameType.MATCHING)
		{
			// Flip delay state machine: flipDelay counts down from maxFlipDelay (0.35 s) by
			// deltaTime; at 0 either a mismatched pair is turned back and forgotten, or a matched
			// pair is destroyed, and both paths clear flipDelayed and refill the timer.
			if(flipDelayed) {
				//Controls the delay made before the flipped batch of targets
				//becomes solid (so the game doesn't end if two targets match)
				//or turns back (if they don't match)
				if(flipDelay > 0.0f) {
					flipDelay -= 1.0f * Time.deltaTime;
				}
				else {
					if(!matchMade)
					{
						foreach(Transform target in targetsToFlip)
						{
							//Turn around to solid side
							target.LookAt(new Vector3(target.transform.position.x, target.transform.position.y, 30.0f));
						}
						// Emptying targetsToFlip here lets the next pair start; targetsToRemove
						// was already emptied on mismatch in TargetFlippedByShuriken.
						EmptyTargetsToFlip();
						flipDelayed = false;
						flipDelay = maxFlipDelay;
					}
					else
					{
						// Destroys the matched pair and removes both from liveTargets, so
						// TargetsEliminated can become true afterwards.
						ClearTargetsToRemove();
						matchMade = false;
						flipDelayed = false;
						flipDelay = maxFlipDelay;
					}
				}
			}
		}
		
		// The clip is only swapped back to the hit sound while nothing is playing, so a clip
		// started by PlaySndClip is not cut short.
		if(!targetAudioSource.isPlaying)
		{
			targetAudioSource.clip = shurikenHitWood_stick;
		}
		
	}
	
	//Returns true if all targets have been eliminated
	public bool TargetsEliminated()
	{
		// An empty liveTargets list counts as all eliminated, including before anything was
		// spawned.
		if(liveTargets.Count == 0)
			return true;
		else
			return false;
	}
	
	//Returns true if all targets of a specific type have been eliminated
	public bool TargetsElimintatedByType(string type)
	{
		// Names are matched by prefix, so a type such as "Target1" also matches a clone named
		// "Target10..." if such prefabs exist.
		bool allEliminated = true;
		for(int i = 0; i < liveTargets.Count; i++)
		{
			if(liveTargets[i].name.StartsWith(type))
			{
				allEliminated = false;
			}
		}
		return allEliminated;
	}
	
	//Functions for spawning targets
	public void SpawnTarget(int targetType, int spawnPos)
	{
		// Spawn points are found by the name "SpawnPoint" plus the index, so spawnPos must name an
		// existing scene object or Find returns null and this throws.
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		// Looking at a point on z = 0 at the same height turns the target to face along the z
		// axis; the matching and flip code uses z = 30 for the other side.
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		liveTargets.Add(targetToPlace);
	}
	
	//Spawns target in a random spawn point excluding the specified one
	public void SpawnTargetEX(int targetType, int spawnPosToExclude)
	{
		//Grab a random point to spawn from
		int spawnPos = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
		
		//Re-grab if the newly grabbed is the excluded one
		while(spawnPos == spawnPosToExclude)
		{
			spawnPos = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
		}
		
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		liveTargets.Add(targetToPlace);
	}
	
	//Used for animations where the target should move and throw shurikens
	public void SpawnTarget_NonInteractive(int targetType, Vector3 spawnPos)
	{
		// This target is not added to liveTargets, so it is never counted, cleared or checked for
		// elimination.
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], spawnPos, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
	}
	
	//Used to spawn a prefab at a specified position and adds it to the list of live board targets (for Attention testing)
	public void SpawnTargetAtPos(int targetType, Vector3 spawnPos)
	{
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], spawnPos, Quaternion.identity);
		// Faces the target toward a point at y = 25 one unit ahead in z, tilting it upward rather
		// than toward the z plane.
		targetToPlace.LookAt(new Vector3(spawnPos.x, 25.0f, spawnPos.z+1.0f));
		
		liveTargets.Add(targetToPlace);
	}
	
	//Used to spawn istone prefab at a specified position and adds it to the list of live board targets (for Attention testing)
	public void SpawnISTONE(int targetType, Vector3 spawnPos)
	{
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], spawnPos, Quaternion.identity);
		// Same as SpawnTargetAtPos but looking one unit behind in z, so the piece faces the
		// opposite way.
		targetToPlace.LookAt(new Vector3(spawnPos.x, 25.0f, spawnPos.z-1.0f));
		
		liveTargets.Add(targetToPlace);
	}
	
	//Used to spawn talismin prefab at a specified position and adds it to the list of live board targets (for Attention testing)
	public void SpawnTalismin(int targetType, Vector3 spawnPos)
	{
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], spawnPos, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(spawnPos.x, 25.0f, spawnPos.z+1.0f));
		// Turns a further 90 degrees about its local y axis after the upward look.
		targetToPlace.Rotate(0.0f, 90.0f, 0.0f);
		
		liveTargets.Add(targetToPlace);
	}
	
	public void SpawnObstacle(int obsType, Vector3 spawnPos)
	{
		Transform obsToPlace = (Transform)Instantiate(obstaclePrefabs[obsType], spawnPos, Quaternion.identity);
		obsToPlace.LookAt(new Vector3(obsToPlace.transform.position.x, obsToPlace.transform.position.y, 0.0f));
	}
	
	public void SpawnTargetWithGravity(int targetType, int spawnPos)
	{
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		// Gravity targets are the ones Update destroys once they fall below y = -30 in normal fall
		// mode.
		targetToPlace.rigidbody.useGravity = true;
		
		liveTargets.Add(targetToPlace);
	}
	
	public void SpawnTargetHorzMovement(int targetType, int spawnPos)
	{
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		targetToPlace.gameObject.AddComponent<MovingTargetBehavior_Horizontal>();
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationA = GameObject.Find("SpawnPoint" + spawnPos).transform.position;
		
		//Spawns on top spawn points
		if(spawnPos <= spawnMap.GetChildCount()/2-1)
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos + (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().direction = Vector3.right;
			// currentDestination starts at destinationB so the first movement goes toward the
			// paired point rather than the spawn point.
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB;
		}
		//Spawns on bottom spawn points
		else
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos - (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().direction = Vector3.left;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB;
		}
		
		// The behaviour is activated only after both destinations and the direction are set.
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().active = true;
		
		liveTargets.Add(targetToPlace);
	}
	
	//Spawns targets in random Horizontal spawn points excluding the specified one
	public void SpawnTargetHorzMovementEX(int targetType, int spawnPosToExclude)
	{
		//Grab a random point to spawn from
		int spawnPos = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
		
		//Re-grab if the newly grabbed is the excluded one
		while(spawnPos == spawnPosToExclude)
		{
			spawnPos = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
		}
		
		
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		targetToPlace.gameObject.AddComponent<MovingTargetBehavior_Horizontal>();
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationA = GameObject.Find("SpawnPoint" + spawnPos).transform.position;
		
		//Spawns on top spawn points
		if(spawnPos <= spawnMap.GetChildCount()/2-1)
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos + (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().direction = Vector3.right;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB;
		}
		//Spawns on bottom spawn points
		else
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos - (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().direction = Vector3.left;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().destinationB;
		}
		
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Horizontal>().active = true;
		
		liveTargets.Add(targetToPlace);
	}
	
	public void SpawnTargetVertMovement(int targetType, int spawnPos)
	{
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		targetToPlace.gameObject.AddComponent<MovingTargetBehavior_Vertical>();
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationA = GameObject.Find("SpawnPoint" + spawnPos).transform.position;
		
		//Spawns on top spawn points
		if(spawnPos <= spawnMap.GetChildCount()/2-1)
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos + (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().direction = Vector3.down;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB;
		}
		//Spawns on bottom spawn points
		else
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos - (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().direction = Vector3.up;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB;
		}
		
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().active = true;
		
		liveTargets.Add(targetToPlace);
	}
	
	//Spawns targets in random Vertical spawn points excluding the specified one
	public void SpawnTargetVertMovementEX(int targetType, int spawnPosToExclude)
	{
		//Grab a random point to spawn from
		int spawnPos = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
		
		//Re-grab if the newly grabbed is the excluded one
		while(spawnPos == spawnPosToExclude)
		{
			spawnPos = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
		}
		
		
		Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnPos).transform.position, Quaternion.identity);
		targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
		
		targetToPlace.gameObject.AddComponent<MovingTargetBehavior_Vertical>();
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationA = GameObject.Find("SpawnPoint" + spawnPos).transform.position;
		
		//Spawns on top spawn points
		if(spawnPos <= spawnMap.GetChildCount()/2-1)
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos + (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().direction = Vector3.down;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB;
		}
		//Spawns on bottom spawn points
		else
		{
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB = GameObject.Find("SpawnPoint" + (spawnPos - (spawnMap.GetChildCount()/2))).transform.position;
			
			//Make sure to kick start movement in the right direction
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().direction = Vector3.up;
			targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().currentDestination = targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().destinationB;
		}
		
		targetToPlace.gameObject.GetComponent<MovingTargetBehavior_Vertical>().active = true;
		
		liveTargets.Add(targetToPlace);
	}
	
	//For spawning targets in random positions on board
	public void SpawnTargetRand(int targetType, int spawnCount)
	{
		//Number of spawn points that target will be placed in
		int[] spawnSpots = new int[0];
		if(spawnMap.tag == "SpawnMap")
		{
			spawnSpots = new int[spawnMap.GetChildCount()];
		}
		else if(spawnMap.tag == "SpawnMapPlus")
		{
			// A SpawnMapPlus map has one child that is never used as a spawn point, so only
			// indices 0 to count minus 2 are chosen.
			spawnSpots = new int[spawnMap.GetChildCount()-1];
		}
		
		//Setup list of all possible spawn points available
		List<int> choosableSpawns = new List<int>();
		for(int i = 0; i < spawnSpots.Length; i++)
		{
			choosableSpawns.Add(i);
		}
		
		//Assign targets to spawn points
		for(int i = 0; i < spawnCount; i++)
		{
			int ElementToRemove = UnityEngine.Random.Range(0, choosableSpawns.Count);
			int tempSpawn = choosableSpawns[ElementToRemove];
			choosableSpawns.RemoveAt(ElementToRemove);
			spawnSpots[i] = tempSpawn;
		}
		
		//Spawn targets
		for(int i = 0; i < spawnCount; i++)
		{
			Debug.Log("SpawnPoint" + spawnSpots[i]);
			Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnSpots[i]).transform.position, Quaternion.identity);
			targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
			
			liveTargets.Add(targetToPlace);
		}
	}
	
	//For spawning targets in random positions on board with a prefab in sequence
	public void SpawnTargetRandSequence(int targetType, int spawnCount)
	{
		//Number of spawn points that target will be placed in
		int[] spawnSpots = new int[0];
		if(spawnMap.tag == "SpawnMap")
		{
			spawnSpots = new int[spawnMap.GetChildCount()];
		}
		else if(spawnMap.tag == "SpawnMapPlus")
		{
			spawnSpots = new int[spawnMap.GetChildCount()-1];
		}
		
		//Setup list of all possible spawn points available
		List<int> choosableSpawns = new List<int>();
		for(int i = 0; i < spawnSpots.Length; i++)
		{
			choosableSpawns.Add(i);
		}
		
		//Assign targets to spawn points
		for(int i = 0; i < spawnCount; i++)
		{
			int ElementToRemove = UnityEngine.Random.Range(0, choosableSpawns.Count);
			int tempSpawn = choosableSpawns[ElementToRemove];
			choosableSpawns.RemoveAt(ElementToRemove);
			spawnSpots[i] = tempSpawn;
		}
		
		//Spawn targets
		for(int i = 0; i < spawnCount; i++)
		{
			Debug.Log("SpawnPoint" + spawnSpots[i]);
			Transform targetToPlace = (Transform)Instantiate(targetPrefabs[targetType], GameObject.Find("SpawnPoint" + spawnSpots[i]).transform.position, Quaternion.identity);
			targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
			// Each spawned target is rolled 180 degrees about z, and targetType rises by one per
			// target, so targetPrefabs needs targetType plus spawnCount entries in order; with
			// targetType 0 and spawnCount 3 prefabs 0, 1 and 2 are used.
			targetToPlace.Rotate(new Vector3(0.0f, 0.0f, 1.0f), 180.0f);
			
			liveTargets.Add(targetToPlace);
			
			targetType++;
		}
	}
	
	//For spawning targets in random positions on board in matches of two
	public void SpawnTargetRandMatching(int spawnCount, int numColors)
	{
		//Number of spawn points that target will be placed in
		int[] spawnSpots = new int[spawnMap.GetChildCount()];
		
		//Setup list of all possible spawn points available
		List<int> choosableSpawns = new List<int>();
		for(int i = 0; i < spawnMap.GetChildCount(); i++)
		{
			choosableSpawns.Add(i);
		}
		
		//Assign targets to spawn points
		for(int i = 0; i < spawnCount; i++)
		{
			int ElementToRemove = UnityEngine.Random.Range(0, choosableSpawns.Count);
			int tempSpawn = choosableSpawns[ElementToRemove];
			choosableSpawns.RemoveAt(ElementToRemove);
			spawnSpots[i] = tempSpawn;
		}
		
		//Spawn targets
		for(int i = 0; i < spawnCount; i+=2)
		{
			int spawnedColor = UnityEngine.Random.Range(0, numColors);
			
			// Each pair gets a different colour index from the pair before it; with numColors 1
			// and lastColorUsed 0 this loop never ends. lastColorUsed persists across calls.
			while(spawnedColor == lastColorUsed)
			{
				spawnedColor = UnityEngine.Random.Range(0, numColors);
			}
			
			Transform targetToPlace = (Transform)Instantiate(targetPrefabs[spawnedColor], GameObject.Find("SpawnPoint" + spawnSpots[i]).transform.position, Quaternion.identity);
			// Matching targets are spawned facing the z = 30 side, the face the flip code treats
			// as solid.
			targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 30.0f));
			
			liveTargets.Add(targetToPlace);
			
			Transform targetToPlaceTwo = (Transform)Instantiate(targetPrefabs[spawnedColor], GameObject.Find("SpawnPoint" + spawnSpots[i+1]).transform.position, Quaternion.identity);
			targetToPlaceTwo.LookAt(new Vector3(targetToPlaceTwo.transform.position.x, targetToPlaceTwo.transform.position.y, 30.0f));
			
			liveTargets.Add(targetToPlaceTwo);
			
			lastColorUsed = spawnedColor;
		}
	}
	
	//For spawning targets in random positions on board
	public void SpawnTargetRandMixup(int spawnCount)
	{
		//Number of spawn points that target will be placed in
		int[] spawnSpots = new int[spawnMap.GetChildCount()];
		
		//Setup list of all possible spawn points available
		List<int> choosableSpawns = new List<int>();
		for(int i = 0; i < spawnMap.GetChildCount(); i++)
		{
			choosableSpawns.Add(i);
		}
		
		//Assign targets to spawn points
		for(int i = 0; i < spawnCount; i++)
		{
			int ElementToRemove = UnityEngine.Random.Range(0, choosableSpawns.Count);
			int tempSpawn = choosableSpawns[ElementToRemove];
			choosableSpawns.RemoveAt(ElementToRemove);
			spawnSpots[i] = tempSpawn;
		}
		
		//Spawn targets
		for(int i = 0; i < spawnCount; i++)
		{
			int typeToSpawn;
			
			// Only the first shuffled spot gets prefab 0; every other spot gets prefab 1.
			if(i == 0)
			{
				typeToSpawn = 0;
			}
			else
			{
				typeToSpawn = 1;
			}
			
			Transform targetToPlace = (Transform)Instantiate(targetPrefabs[typeToSpawn], GameObject.Find("SpawnPoint" + spawnSpots[i]).transform.position, Quaternion.identity);
			targetToPlace.LookAt(new Vector3(targetToPlace.transform.position.x, targetToPlace.transform.position.y, 0.0f));
			
			liveTargets.Add(targetToPlace);
			
		}
	}
	
	//Spawns a whole map prefab
	public void SpawnMapPrefab(int spawnCount)
	{
		if(spawnMap != null)
		{
			// The map prefab is instantiated at the origin only when no object with its tag
			// exists, so repeated calls reuse the board and only add targets; except for the
			// attention maps, which are rebuilt each call.
			switch(spawnMap.tag)
			{
				case "SpawnMap":
					if(GameObject.FindWithTag("SpawnMap") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					//For spawning two at various intervals
					if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.REFLEX)
					{
						if(GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().currentGT == ReflexModeManager.GameType.REFLEX_GB)
						{
							// Two-target reflex rounds: prefab 0 goes to a random spot and prefab
							// 1 to any other spot.
							int spawnChoice = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
							
							SpawnTarget(0, spawnChoice);
							SpawnTargetEX(1, spawnChoice);
						}
						else
							SpawnTargetRand(0, spawnCount);
					}
					else if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.COMBO)
						SpawnTargetRandSequence(0, spawnCount);
					else
						SpawnTargetRand(0, spawnCount);
					break;
				
				case "SpawnMapMovingHz":
					if(GameObject.FindWithTag("SpawnMapMovingHz") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					//For spawning two at various intervals
					if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.REFLEX)
					{
						if(GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().currentGT == ReflexModeManager.GameType.REFLEX_MOVING_HOR_GB)
						{
							int spawnChoice = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
							
							SpawnTargetHorzMovement(0, spawnChoice);
							SpawnTargetHorzMovementEX(1, spawnChoice);
						}
						else
						{
							SpawnTargetHorzMovement(0, UnityEngine.Random.Range(0, spawnMap.GetChildCount()));
						}
					}
					else
					{
						SpawnTargetHorzMovement(0, UnityEngine.Random.Range(0, spawnMap.GetChildCount()));
					}
					break;
				
				case "SpawnMapMovingVt":
					if(GameObject.FindWithTag("SpawnMapMovingVt") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					//For spawning two at various intervals
					if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.REFLEX)
					{
						if(GameObject.FindWithTag("GameMode").GetComponent<ReflexModeManager>().currentGT == ReflexModeManager.GameType.REFLEX_MOVING_VERT_GB)
						{
							int spawnChoice = UnityEngine.Random.Range(0, spawnMap.GetChildCount());
							
							SpawnTargetVertMovement(0, spawnChoice);
							SpawnTargetVertMovementEX(1, spawnChoice);
						}
						else
						{
							SpawnTargetVertMovement(0, UnityEngine.Random.Range(0, spawnMap.GetChildCount()));
						}
					}
					else
					{
						SpawnTargetVertMovement(0, UnityEngine.Random.Range(0, spawnMap.GetChildCount()));
					}
					break;
				
				case "SpawnMapFall":
					if(GameObject.FindWithTag("SpawnMapFall") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					// With more than one target, spots 0 to spawnCount minus 1 are used in order,
					// not at random.
					if(spawnCount > 1)
					{
						for(int i = 0; i < spawnCount; i++)
						{
							SpawnTargetWithGravity(0, i);
						}
					}
					else
						SpawnTargetWithGravity(0, UnityEngine.Random.Range(0, spawnMap.GetChildCount()));
					break;
				
				case "SpawnMapFallPlus":
					if(GameObject.FindWithTag("SpawnMapFallPlus") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					if(spawnCount > 1)
					{
						for(int i = 0; i < spawnCount; i++)
						{
							SpawnTargetWithGravity(0, i);
						}
					}
					else
						SpawnTargetWithGravity(0, UnityEngine.Random.Range(0, spawnMap.GetChildCount()-1));
					break;
				
				case "SpawnMapMatch":
					if(GameObject.FindWithTag("SpawnMapMatch") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					SpawnTargetRandMatching(spawnCount, GameObject.FindWithTag("GameMode").GetComponent<MatchModeManager>().numColorsToSpawn);
					break;
				
				case "SpawnMapMix":
					if(GameObject.FindWithTag("SpawnMapMix") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					// Mixup always fills every child of the map regardless of spawnCount.
					SpawnTargetRandMixup(spawnMap.GetChildCount());
					break;
					
				case "SpawnMapPlus":
					if(GameObject.FindWithTag("SpawnMapPlus") == null)
						Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
					
					// Only the map is placed here; SpawnMapPlus targets come from other calls.
					break;
				case "SpawnMapAtt":	
					// The existing attention map is replaced by a new copy with the same rotation;
					// its targets are children named BullsEyePrefab0 upward and are listed instead
					// of instantiated separately.
					if(GameObject.FindWithTag("SpawnMapAtt") != null)
					{
						Quaternion mapRotation = GameObject.FindWithTag("SpawnMapAtt").transform.rotation;
						Destroy(GameObject.FindWithTag("SpawnMapAtt"));
						Transform att = (Transform)Instantiate(spawnMap, new Vector3(0,0,0), mapRotation);
						
						for(int i = 0; i < spawnCount; i++)
						{
							// FindChild returns null for a missing name, and that null would still
							// be added, so spawnCount must not exceed the numbered children.
							liveTargets.Add(att.FindChild("BullsEyePrefab"+i));
						}
						
						Debug.Log(liveTargets.Count);
					}
					else
					{
						Transform att = (Transform)Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
						
						for(int i = 0; i < spawnCount; i++)
						{
							liveTargets.Add(att.FindChild("BullsEyePrefab"+i));
						}
						
						Debug.Log(liveTargets.Count);
					}
					break;
				case "SpawnMapAttRandRot":	
					if(GameObject.FindWithTag("SpawnMapAttRandRot") != null)
					{
						Quaternion mapRotation = GameObject.FindWithTag("SpawnMapAttRandRot").transform.rotation;
						// The stored rotation is overwritten by a random one; only z and w are
						// kept, which leaves the quaternion unnormalised, so the board gets a
						// random tilt about z.
						mapRotation = Random.rotation;
						mapRotation.x = Quaternion.identity.x;
						mapRotation.y = Quaternion.identity.y;
						
						Debug.Log(mapRotation);
						
						Destroy(GameObject.FindWithTag("SpawnMapAttRandRot"));
						Transform att = (Transform)Instantiate(spawnMap, new Vector3(0,0,0), mapRotation);
						
						Debug.Log(att.rotation);
						
						for(int i = 0; i < spawnCount; i++)
						{
							liveTargets.Add(att.FindChild("BullsEyePrefab"+i));
						}
						
						Debug.Log(liveTargets.Count);
					}
					else
					{
						Transform att = (Transform)Instantiate(spawnMap, new Vector3(0,0,0), Quaternion.identity);
						
						for(int i = 0; i < spawnCount; i++)
						{
							liveTargets.Add(att.FindChild("BullsEyePrefab"+i));
						}
						
						Debug.Log(liveTargets.Count);
					}
					break;
			}
		}
	}
	
	//Functions for clearing targets
	public void ClearAllTargets()
	{
		// The loop steps i back after each RemoveAt, so index 0 is destroyed and removed every
		// pass until the list is empty; an empty list does nothing.
		for(int i = 0; i < liveTargets.Count; i++, i--)
		{	
			Destroy(liveTargets[i].gameObject);
			liveTargets.RemoveAt(i);
		}
		// Destroying the attention map removes its child targets too; the randomly rotated
		// attention map is not handled here.
		if(GameObject.FindWithTag("SpawnMapAtt"))
		{
			Destroy(GameObject.FindWithTag("SpawnMapAtt"));
		}
	}
	
	public void ClearTargetsToRemove()
	{
		// Same pattern as ClearAllTargets: index 0 is destroyed, removed from liveTargets, then
		// dropped from this list, until targetsToRemove is empty.
		for(int i = 0; i < targetsToRemove.Count; i++, i--)
		{
			Destroy(targetsToRemove[i].gameObject);
			//Remove target from live targets (count and GUI)
			liveTargets.Remove(targetsToRemove[targetsToRemove.IndexOf(targetsToRemove[i])]);
			//Remove target from list
			targetsToRemove.RemoveAt(i);
		}
	}
	
	/// <summary>
	/// Drops references without destroying objects, unlike ClearTargetsToRemove.
	/// </summary>
	public void EmptyTargetsToRemove()
	{
		for(int i = 0; i < targetsToRemove.Count; i++, i--)
		{
			targetsToRemove.RemoveAt(i);
		}
	}
	
	public void EmptyTargetsToFlip()
	{
		for(int i = 0; i < targetsToFlip.Count; i++, i--)
		{
			targetsToFlip.RemoveAt(i);
		}
	}
	
	/// <summary>
	/// Forgets all live targets without destroying them, so the objects stay in the scene.
	/// </summary>
	public void EmptyAllTargets()
	{
		for(int i = 0; i < liveTargets.Count; i++, i--)
		{
			liveTargets.RemoveAt(i);
		}
	}

	public void ClearTarget(int targetIndex)
	{
		Destroy(liveTargets[targetIndex].gameObject);
		liveTargets.RemoveAt(targetIndex);
	}
	
	public void ClearTarget(Transform target)
	{
		Destroy(target.gameObject);
		liveTargets.Remove(target);
	}
	
	//Initiate events when shuriken collides with a specific target
	public void TargetDestroyedByShuriken(Transform target)
	{
		//Destroy Target
		Transform effect = (Transform)Instantiate(targetBurstEffect, target.position, Quaternion.identity);
		Destroy(target.gameObject);
		//Remove target from live targets (count and GUI)
		liveTargets.Remove(target);
		Debug.Log(liveTargets.Count);
		
		//for chain
		IncrementTargetsHit();
		
		PlayHitSnd();
	}
	
	//Function for checking if only one target should be destroyed when hit (used in combo challenge)
	public void NumberTargetHitByShuriken(Transform target)
	{
		int targetNum = GetTargetNumber(target);
		
		// Only the target whose number equals the combo's current number is destroyed; any other
		// hit leaves everything unchanged.
		if(targetNum == GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().targetNumToHit)
		{
			//Destroy Target
			Transform effect = (Transform)Instantiate(targetBurstEffect, target.position, Quaternion.identity);
			Destroy(target.gameObject);
			//Remove target from live targets (count and GUI)
			liveTargets.Remove(target);
			Debug.Log(liveTargets.Count);
			
			IncrementTargetsHit();
			
			PlayHitSnd();
			
			//Increment targetNumToHit
			GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().targetNumToHit += 1;
			
			//If you hit the last target, reset number to destroy
			if(GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().targetNumToHit > GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().spawnCount)
			{
				GameObject.FindWithTag("GameMode").GetComponent<ComboModeManager>().targetNumToHit = 1;
			}
		}
	}
	
	//Assigns target names to numbers
	public int GetTargetNumber(Transform target)
	{
		// Only the prefixes Target1 to Target9 map to numbers; any other name gives -1, which
		// never equals a combo number of 1 or more.
		if(target.name.StartsWith("Target1"))
		{
			return 1;
		}
		else if(target.name.StartsWith("Target2"))
		{
			return 2;
		}
		else if(target.name.StartsWith("Target3"))
		{
			return 3;
		}
		else if(target.name.StartsWith("Target4"))
		{
			return 4;
		}
		else if(target.name.StartsWith("Target5"))
		{
			return 5;
		}
		else if(target.name.StartsWith("Target6"))
		{
			return 6;
		}
		else if(target.name.StartsWith("Target7"))
		{
			return 7;
		}
		else if(target.name.StartsWith("Target8"))
		{
			return 8;
		}
		else if(target.name.StartsWith("Target9"))
		{
			return 9;
		}
		return -1;
	}

	//Initiate events when shuriken collides with a flippable target
	public void TargetFlippedByShuriken(Transform target)
	{
		// A flip is taken only when the target's rotation y component is exactly 0, no flip delay
		// is running and no match is pending, so hits during the 0.35 second pause are ignored for
		// flipping but still play the sound below.
		if(target.rotation.y == 0 && !flipDelayed && !matchMade) {
			//Turn around to colorful side
			target.LookAt(new Vector3(target.transform.position.x, target.transform.position.y, 0.0f));
			target.Rotate(0.0f,0.0f,180.0f);
			
			//Add target to the list of targets to be flipped if/if not matching given another
			targetsToFlip.Add(target);
			
			//Add target to a list of targets that will be deleted if this is the second one and they don't match
			targetsToRemove.Add(target);
		}
		
		//Changes SpawnMap to CLEAN if a matching pair has been found
		if(targetsToFlip.Count == 2 && targetsToRemove.Count == 2)
		{
			//If the frist two shot targets match
			if(targetsToFlip[0].name == targetsToFlip[1].name)
			{
				//Empty targetsToFlip list since they're not gonna be flipped back
				EmptyTargetsToFlip();
				//Delay timer to allow the flipped targets to look solid for a determined amount of time
				flipDelayed = true;
				//Boolean indicating they did match
				matchMade = true;
				
				//Increment counter twice since two targets have been destroyed
				IncrementTargetsHit();
				// A matched pair counts as two hits; the targets themselves are destroyed later by
				// ClearTargetsToRemove when the flip delay runs out.
				IncrementTargetsHit();
			}
			//If they don't match
			else
			{
				//Empty the list of targets to remove, because it will actually turn around
				EmptyTargetsToRemove();
				//But still, delay the flip after a determined amount of time
				flipDelayed = true;
			}
		}
		
		targetAudioSource.clip = shurikenHitWood_stick;
		targetAudioSource.Play();
	}
	
	//Used when in trial solo and score challenge to flip all targets to the bulls eye or glass up position
	public void FlipAllTargets(int flipDirection)
	{
		//Bulls eye up
		if(flipDirection == 0)
		{
			foreach(Transform target in liveTargets)
			{
				target.LookAt(new Vector3(target.transform.position.x, target.transform.position.y, 30.0f));
			}
		}
		//Glass up
		else if(flipDirection == 1)
		{
			foreach(Transform target in liveTargets)
			{
				target.LookAt(new Vector3(target.transform.position.x, target.transform.position.y, 0.0f));
			}
			
			targetAudioSource.clip = shurikenHitWood_stick;
			targetAudioSource.Play();
		}
	}
	
	//Swaps the given targets from their spawn points to the other in the x axis (Same Height)
	public bool TargetSwapHz(int targetA, int targetB, int targetASpawn, int targetBSpawn, float swapSpeed)
	{
		Debug.Log("Target A: " + targetA);
		Debug.Log("Target B: " + targetB);
		Debug.Log("Target A Spawn: " + targetASpawn);
		Debug.Log("Target B Spawn: " + targetBSpawn);
		
		bool swapCompleteA = false;
		bool swapCompleteB = false;
		
		// Translate moves in the target's local space by default, so x here is the world x only
		// while the target's rotation leaves its x axis aligned.
		if(liveTargets[targetA].position.x < GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.x-0.3f)
		{
			liveTargets[targetA].Translate(swapSpeed * Time.deltaTime,0,0);
		}
		else if(liveTargets[targetA].position.x > GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.x+0.3f)
		{
			liveTargets[targetA].Translate(-swapSpeed * Time.deltaTime,0,0);
		}
		else
		{
			swapCompleteA = true;
		}
		
		if(liveTargets[targetB].position.x < GameObject.Find("SpawnPoint" + targetASpawn).transform.position.x-0.3f)
		{
			liveTargets[targetB].Translate(swapSpeed * Time.deltaTime,0,0);
		}
		else if(liveTargets[targetB].position.x > GameObject.Find("SpawnPoint" + targetASpawn).transform.position.x+0.3f)
		{
			liveTargets[targetB].Translate(-swapSpeed * Time.deltaTime,0,0);
		}
		else
		{
			swapCompleteB = true;
		}
		
		if(swapCompleteA)
			if(swapCompleteB)
				return true;
		
		return false;
	}
	
	//Swaps the given targets from their spawn points to the other in the y axis (Same Width)
	public bool TargetSwapVt(int targetA, int targetB, int targetASpawn, int targetBSpawn, float swapSpeed)
	{
		bool swapCompleteA = false;
		bool swapCompleteB = false;
		
		if(liveTargets[targetA].position.y < GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.y-0.3f)
		{
			liveTargets[targetA].Translate(0,swapSpeed * Time.deltaTime,0);
		}
		else if(liveTargets[targetA].position.y > GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.y+0.3f)
		{
			liveTargets[targetA].Translate(0,-swapSpeed * Time.deltaTime,0);
		}
		else
		{
			swapCompleteA = true;
		}
		
		if(liveTargets[targetB].position.y < GameObject.Find("SpawnPoint" + targetASpawn).transform.position.y-0.3f)
		{
			liveTargets[targetB].Translate(0,swapSpeed * Time.deltaTime,0);
		}
		else if(liveTargets[targetB].position.y > GameObject.Find("SpawnPoint" + targetASpawn).transform.position.y+0.3f)
		{
			liveTargets[targetB].Translate(0,-swapSpeed * Time.deltaTime,0);
		}
		else
		{
			swapCompleteB = true;
		}
		
		if(swapCompleteA)
			if(swapCompleteB)
				return true;
		
		return false;
	}
	
	//Swaps the given targets from their spawn points to the other twice (both axes)
	public bool TargetSwapHzVt(int targetA, int targetB, int targetASpawn, int targetBSpawn, float swapSpeed)
	{
		bool swapCompleteAy = false;
		bool swapCompleteAx = false;
		bool swapCompleteBy = false;
		bool swapCompleteBx = false;
		
		//Up
		if(liveTargets[targetA].position.y < GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.y-0.3f)
		{
			liveTargets[targetA].Translate(0,swapSpeed * Time.deltaTime,0);
		}
		//Down
		else if(liveTargets[targetA].position.y > GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.y+0.3f)
		{
			liveTargets[targetA].Translate(0,-swapSpeed * Time.deltaTime,0);
		}
		else
		{
			swapCompleteAy = true;
		}
		
		//Left
		if(liveTargets[targetA].position.x < GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.x-0.3f)
		{
			liveTargets[targetA].Translate(swapSpeed * Time.deltaTime,0,0);
		}
		//Right
		else if(liveTargets[targetA].position.x > GameObject.Find("SpawnPoint" + targetBSpawn).transform.position.x+0.3f)
		{
			liveTargets[targetA].Translate(-swapSpeed * Time.deltaTime,0,0);
		}
		else
		{
			swapCompleteAx = true;
		}
		
		//Up
		if(liveTargets[targetB].position.y < GameObject.Find("SpawnPoint" + targetASpawn).transform.position.y-0.3f)
		{
			liveTargets[targetB].Translate(0,swapSpeed * Time.deltaTime,0);
		}
		//Down
		else if(liveTargets[targetB].position.y > GameObject.Find("SpawnPoint" + targetASpawn).transform.position.y+0.3f)
		{
			liveTargets[targetB].Translate(0,-swapSpeed * Time.deltaTime,0);
		}
		else
		{
			swapCompleteBy = true;
		}
		
		//Left
		if(liveTargets[targetB].position.x < GameObject.Find("SpawnPoint" + targetASpawn).transform.position.x-0.3f)
		{
			liveTargets[targetB].Translate(swapSpeed * Time.deltaTime,0,0);
		}
		//Right
		else if(liveTargets[targetB].position.x > GameObject.Find("SpawnPoint" + targetASpawn).transform.position.x+0.3f)
		{
			liveTargets[targetB].Translate(-swapSpeed * Time.deltaTime,0,0);
		}
		else
		{
			swapCompleteBx = true;
		}
		
		if(swapCompleteAy)
			if(swapCompleteAx)
				if(swapCompleteBy)
					if(swapCompleteBx)
						return true;
		
		return false;
	}

	//Find what spawn point a target is over
	public int GetSpawnIndex(int targetIndex)
	{
		// Returns the first spawn point within 0.6 units in x and y, ignoring z, or -1 if the
		// target sits over none.
		for(int i = 0; i < spawnMap.GetChildCount(); i++)
		{
			float Dist = Vector2.Distance(new Vector2(liveTargets[targetIndex].position.x, liveTargets[targetIndex].position.y), (Vector2)GameObject.Find("SpawnPoint" + i).transform.position);
			
			if(Dist < 0.6f)
			{
				return i;
			}
		}
		return -1;
	}
	
	public void IncrementTargetsHit()
	{
		targetsHit++;
		
		// Best chain is only tracked when the game mode object has a ChainModeManager; it holds
		// the highest targetsHit seen since the last ResetMaxChain.
		if(GameObject.FindWithTag("GameMode").GetComponent<ChainModeManager>())
		{
			if(targetsHit > maxChain)
				maxChain = targetsHit;
		}
	}
	
	public void DecrementTargetsHit()
	{
		targetsHit--;
		
		// The count never goes below zero.
		if(targetsHit < 0)
			targetsHit = 0;
	}
	
	public void ResetTargetsHit()
	{
		targetsHit = 0;
	}
	
	public void ResetMaxChain()
	{
		maxChain = 0;
	}
	
	public bool GoalCompleted()
	{
		// With goalTargets 0 the goal is met from the start.
		if(targetsHit >= goalTargets)
			return true;
		else
			return false;
	}
	
	public void PlayHitSnd()
	{
		targetAudioSource.clip = shurikenHitWood_stick;
		targetAudioSource.Play();
	}
	
	public void PlaySndClip(AudioClip sndToPlay)
	{
		targetAudioSource.clip = sndToPlay;
		targetAudioSource.Play();
	}
	
	/// <summary>
	/// Draws with IMGUI, so it must be called from an OnGUI pass; each counter is drawn twice,
	/// first in the back colour and then offset 2 pixels in the front colour.
	/// </summary>
	public void OnTMGUI()
	{
		GUI.skin = TargetCounterSkin;
		TargetCounterSkin.label.font = targetCounterFont;
		
		TargetCounterSkin.label.normal.textColor = tcTextColorBack;
		// Counts below 10 get a leading zero, so 7 shows as "07"; negative values would show as
		// "0-1".
		if(targetsHit < 10)
		{
			GUI.Label(targetCounterRect_track, "0"+targetsHit.ToString());
		}
		else if(targetsHit >= 10)
		{
			GUI.Label(targetCounterRect_track, targetsHit.ToString());
		}
		
		//Based on mode, display the goal and max chain counter
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.SPEED || GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.COMBO)
		{
			// The slash sits 20 percent across and 10 percent down the hit counter's rectangle,
			// between the hit count and the goal.
			GUI.Label(new Rect(targetCounterRect_track.x+targetCounterRect_track.width*(0.2f),targetCounterRect_track.y+targetCounterRect_track.height*0.1f,targetCounterRect_track.width, targetCounterRect_track.height), "/");
			if(goalTargets < 10)
			{
				GUI.Label(targetCounterRect_goal, "0"+goalTargets.ToString());
			}
			else if(goalTargets >= 10)
			{
				GUI.Label(targetCounterRect_goal, goalTargets.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.CHAIN)
		{
			// The BEST label is lifted 6 percent of the screen height above the best chain number.
			GUI.Label(new Rect(targetCounterRect_chainBest.x, targetCounterRect_chainBest.y-(Screen.height*0.06f),targetCounterRect_chainBest.width, targetCounterRect_chainBest.height), "BEST");
			if(maxChain < 10)
			{
				GUI.Label(targetCounterRect_chainBest, "0"+maxChain.ToString());
			}
			else if(maxChain >= 10)
			{
				GUI.Label(targetCounterRect_chainBest, maxChain.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.REFLEX)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+targetCounterRect_track.width*(0.2f),targetCounterRect_track.y+targetCounterRect_track.height*0.1f,targetCounterRect_track.width, targetCounterRect_track.height), "/");
			if(goalTargets < 10)
			{
				GUI.Label(targetCounterRect_goal, "0"+goalTargets.ToString());
			}
			else if(goalTargets >= 10)
			{
				GUI.Label(targetCounterRect_goal, goalTargets.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.MATCH)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+targetCounterRect_track.width*(0.2f),targetCounterRect_track.y+targetCounterRect_track.height*0.1f,targetCounterRect_track.width, targetCounterRect_track.height), "/");
			if(goalTargets < 10)
			{
				GUI.Label(targetCounterRect_goal, "0"+goalTargets.ToString());
			}
			else if(goalTargets >= 10)
			{
				GUI.Label(targetCounterRect_goal, goalTargets.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.MIXUP)
		{
			// The mixup error count is drawn 15 percent of the screen height below the hit
			// counter.
			Rect tempRect = new Rect(targetCounterRect_track.x, targetCounterRect_track.y+(Screen.height*0.15f), Screen.width * 0.25f, Screen.height * 0.25f);
			GUI.Label(tempRect, "BAD: " + GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().numIncorrect);
		}
		
		//Shadow
		TargetCounterSkin.label.normal.textColor = tcTextColorFront;
		if(targetsHit < 10)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+2, targetCounterRect_track.y+2, targetCounterRect_track.width, targetCounterRect_track.height), "0"+targetsHit.ToString());
		}
		else if(targetsHit >= 10)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+2, targetCounterRect_track.y+2, targetCounterRect_track.width, targetCounterRect_track.height), targetsHit.ToString());
		}
		
		//Based on mode, display the goal and max chain counter
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.SPEED || GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.COMBO)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+targetCounterRect_track.width*(0.2f)+2,targetCounterRect_track.y+targetCounterRect_track.height*0.1f+2,targetCounterRect_track.width, targetCounterRect_track.height), "/");
			if(goalTargets < 10)
			{
				GUI.Label(new Rect(targetCounterRect_goal.x+2, targetCounterRect_goal.y+2, targetCounterRect_goal.width, targetCounterRect_goal.height), "0"+goalTargets.ToString());
			}
			else if(goalTargets >= 10)
			{
				GUI.Label(new Rect(targetCounterRect_goal.x+2, targetCounterRect_goal.y+2, targetCounterRect_goal.width, targetCounterRect_goal.height), goalTargets.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.CHAIN)
		{
			GUI.Label(new Rect(targetCounterRect_chainBest.x+2, targetCounterRect_chainBest.y-(Screen.height*0.06f)+2,targetCounterRect_chainBest.width, targetCounterRect_chainBest.height), "BEST");
			if(maxChain < 10)
			{
				GUI.Label(new Rect(targetCounterRect_chainBest.x+2, targetCounterRect_chainBest.y+2, targetCounterRect_chainBest.width, targetCounterRect_chainBest.height), "0"+maxChain.ToString());
			}
			else if(maxChain >= 10)
			{
				GUI.Label(new Rect(targetCounterRect_chainBest.x+2, targetCounterRect_chainBest.y+2, targetCounterRect_chainBest.width, targetCounterRect_chainBest.height), maxChain.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.REFLEX)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+targetCounterRect_track.width*(0.2f)+2,targetCounterRect_track.y+targetCounterRect_track.height*0.1f+2,targetCounterRect_track.width, targetCounterRect_track.height), "/");
			if(goalTargets < 10)
			{
				GUI.Label(new Rect(targetCounterRect_goal.x+2, targetCounterRect_goal.y+2, targetCounterRect_goal.width, targetCounterRect_goal.height), "0"+goalTargets.ToString());
			}
			else if(goalTargets >= 10)
			{
				GUI.Label(new Rect(targetCounterRect_goal.x+2, targetCounterRect_goal.y+2, targetCounterRect_goal.width, targetCounterRect_goal.height), goalTargets.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.MATCH)
		{
			GUI.Label(new Rect(targetCounterRect_track.x+targetCounterRect_track.width*(0.2f)+2,targetCounterRect_track.y+targetCounterRect_track.height*0.1f+2,targetCounterRect_track.width, targetCounterRect_track.height), "/");
			if(goalTargets < 10)
			{
				GUI.Label(new Rect(targetCounterRect_goal.x+2, targetCounterRect_goal.y+2, targetCounterRect_goal.width, targetCounterRect_goal.height), "0"+goalTargets.ToString());
			}
			else if(goalTargets >= 10)
			{
				GUI.Label(new Rect(targetCounterRect_goal.x+2, targetCounterRect_goal.y+2, targetCounterRect_goal.width, targetCounterRect_goal.height), goalTargets.ToString());
			}
		}
		if(GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE == MODE_TYPE.MIXUP)
		{
			Rect tempRect = new Rect(targetCounterRect_track.x+2, targetCounterRect_track.y+(Screen.height*0.15f)+2, Screen.width * 0.25f, Screen.height * 0.25f);
			GUI.Label(tempRect, "BAD: " + GameObject.FindWithTag("GameMode").GetComponent<MixupModeManager>().numIncorrect);
		}
	}

}
