using UnityEngine;

[System.Serializable]
public class FootSteps : MonoBehaviour {
	
	/// <summary>
	/// Stored as 1/speed, so double speed halves the gap between steps.
	/// </summary>
	private float normalizedSpeed = 1; // With 1 being the baseline
	private float stepTime = 0.25f; // How often a step should play (seconds between steps at speed=1 )
	
	private CharacterController playerCharacterCtrl;
	
	public AudioSource audioS;
	
	private float timerCounter = 0.0f;
	
	public void Start()
	{
		playerCharacterCtrl = gameObject.transform.parent.gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		audioS = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
	}
	
	
	public void Update()
	{
		timerCounter -= Time.deltaTime;
		
		if(timerCounter >= 0)
			return; // cool down, please!
			
		// With stepTime 0.25, intervals of 0.75 s or more (speed at or below one third) play no
		// step at all.
		timerCounter = (stepTime*normalizedSpeed);
		
		if(timerCounter >= 0.75f)
			return; // sound effect got cut.
			
		if(!playerCharacterCtrl.isGrounded)
			return; // Don't play audio if not running on ground!
							
		audioS.Play();
	}
	
	public void SetSpeed(float newSpeed)
	{
		// newSpeed must not be zero.
		normalizedSpeed = 1/newSpeed;
		
		// When speeding up would leave more than twice the new interval waiting, the next step
		// fires at once.
		if(normalizedSpeed * stepTime < timerCounter*0.50f)
			timerCounter = 0;
	}
}
