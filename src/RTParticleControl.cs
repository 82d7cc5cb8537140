/*
 * Stops this particle system while the parent's animation plays or the run is finished. Otherwise
 * it emits at a rate inversely proportional to the confirmed simulation speed. Its renderer
 * follows ViewWD.
 */
using UnityEngine;

[System.Serializable]
public class RTParticleControl : MonoBehaviour
{
    public GameObject Parent;
    public int StandardSpeedParticles = 500;
    public UserInterface UserInterface;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        // For example, a SimSpeedConfirmed of 4 gives 500 / (4 / 2) = 250, so doubling the speed
        // halves the rate.
        if (Parent.GetComponent<Animation>().isPlaying || UserInterface.Finished)
        {
            ((ParticleSystem)GetComponent(typeof(ParticleSystem))).maxParticles = 0;
            ((ParticleSystem)GetComponent(typeof(ParticleSystem))).emissionRate = 0;
        }
        else
        {
            ((ParticleSystem)GetComponent(typeof(ParticleSystem))).emissionRate = StandardSpeedParticles/ (UserInterface.SimSpeedConfirmed/2);
            ((ParticleSystem)GetComponent(typeof(ParticleSystem))).maxParticles = 500;
        }

        if (UserInterface.ViewWD)
        {
            ((ParticleSystem)GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().enabled = true;
        }
        else
        {
            ((ParticleSystem)GetComponent(typeof(ParticleSystem))).GetComponent<Renderer>().enabled = false;
        }
    }
}
