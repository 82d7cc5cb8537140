/*
 * Drives a particle system from the user interface: no particles on the frame a restart is seen,
 * none for an inactive second cleaner, emission scaled by simulation speed and stopped when
 * finished, and rendering toggled by ViewWD.
 */
using UnityEngine;

[System.Serializable]
public class OptimiseParticles : MonoBehaviour {
	
	public int StandardSpeedParticles = 100; //1.5 meters a second speed
	
	public UserInterface UserInterface;
	
	public bool IsSecondCleaner;
	
	private int CurrentRestarted;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
		
		
		// On the restart frame maxParticles is 0; every later frame it returns to 500.
		if(UserInterface.HasRestarted > CurrentRestarted)
		{
			(GetComponent(typeof(ParticleSystem)) as ParticleSystem).maxParticles = 0;
			
			CurrentRestarted = UserInterface.HasRestarted;
		}
		else
		{
			(GetComponent(typeof(ParticleSystem)) as ParticleSystem).maxParticles = 500;
		}
		
		//If this is the second washer, and second washer is inactive, don't spawm or show particles
		if(IsSecondCleaner == true && UserInterface.ActivateSecondWasher == false)
			(GetComponent(typeof(ParticleSystem)) as ParticleSystem).maxParticles = 0;
		
		
		// With the default 100 and a confirmed speed of 4, emission is 100/(4/2) = 50.
		if(UserInterface.Finished == true)
			(GetComponent(typeof(ParticleSystem)) as ParticleSystem).emissionRate = 0f;
		else
			(GetComponent(typeof(ParticleSystem)) as ParticleSystem).emissionRate = (StandardSpeedParticles/(UserInterface.SimSpeedConfirmed/2));
		
		if(UserInterface.ViewWD == true)
			GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = true;
		else
			GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
	}
}
