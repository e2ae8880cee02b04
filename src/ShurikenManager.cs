using UnityEngine;

/// <summary>
/// Added by each mode manager. While firing is active and the game is not paused, a tap throws a
/// shuriken: a ray from the main camera through the tap point, and a hit on a live target is handed
/// to the TargetManager (or the mix-up manager) by the mode being played.
/// </summary>
public class ShurikenManager : MonoBehaviour
{
	public Transform shurikenPrefab;
	public AudioClip throwClip1;
	public AudioClip throwClip2;
	public AudioClip throwClip3;
	
	private bool firingActive = false;
	private float shurikenLifeTime = 0.5f;
	private float missDistance = 20.0f;
	
	//SoundVariables
	private AudioSource shurikenAudioSource;
	
	void Start()
	{
		shurikenAudioSource = gameObject.AddComponent<AudioSource>();
	}
	
	void Update()
	{
		if(firingActive && !GetComponent<PhaseManager>().isPaused && Input.GetMouseButtonDown(0))
		{
			Throw(Input.mousePosition);
		}
	}
	
	public void ActivateFiring()
	{
		firingActive = true;
	}
	
	public void DeactivateFiring()
	{
		firingActive = false;
	}
	
	public bool IsFiringActive()
	{
		return firingActive;
	}
	
	private void Throw(Vector3 screenPoint)
	{
		PlayThrowSnd();
		
		TargetManager target_manager = GetComponent<TargetManager>();
		MODE_TYPE mode = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>().MODE;
		
		Ray ray = Camera.main.ScreenPointToRay(screenPoint);
		RaycastHit hit;
		Transform target = null;
		Vector3 landing = ray.origin + ray.direction * missDistance;
		
		if(Physics.Raycast(ray, out hit))
		{
			landing = hit.point;
			if(target_manager.liveTargets.Contains(hit.transform))
				target = hit.transform;
		}
		
		if(shurikenPrefab)
		{
			Transform shuriken = (Transform)Instantiate(shurikenPrefab, landing, Quaternion.identity);
			Destroy(shuriken.gameObject, shurikenLifeTime);
		}
		
		if(target == null)
		{
			// A throw that meets no target breaks the chain.
			if(mode == MODE_TYPE.CHAIN)
				target_manager.ResetTargetsHit();
			return;
		}
		
		switch(mode)
		{
			case MODE_TYPE.MATCH:
				target_manager.TargetFlippedByShuriken(target);
				break;
			case MODE_TYPE.COMBO:
				target_manager.NumberTargetHitByShuriken(target);
				break;
			case MODE_TYPE.MIXUP:
				// One throw a round, taken only while the player chooses; the target to follow is
				// the first one spawned.
				MixupModeManager mixup_manager = GetComponent<MixupModeManager>();
				if(mixup_manager.mixPhase == MixupModeManager.MixupPhase.CHOOSE)
				{
					if(target == target_manager.liveTargets[0])
						target_manager.IncrementTargetsHit();
					else
						mixup_manager.numIncorrect++;
					
					target_manager.FlipAllTargets(1);
					mixup_manager.mixPhase = MixupModeManager.MixupPhase.BEGIN;
				}
				break;
			default:
				target_manager.TargetDestroyedByShuriken(target);
				break;
		}
	}
	
	private void PlayThrowSnd()
	{
		switch(Random.Range(0, 3))
		{
			case 0:
				shurikenAudioSource.clip = throwClip1;
				break;
			case 1:
				shurikenAudioSource.clip = throwClip2;
				break;
			default:
				shurikenAudioSource.clip = throwClip3;
				break;
		}
		shurikenAudioSource.Play();
	}
}
