/*
 * Updates the star label from the save every frame and owns a shared star particle found by name
 * in Awake. ShowParticle activates the particle and emits one; Update deactivates it once it is no
 * longer alive.
 */
using UnityEngine;

public class Stars : MonoBehaviour
{
	public UITextField starsText;
	
	public static ParticleSystem particle;

    public void Awake()
    {
        // The particle is static, so the last Stars to wake sets it for every caller of
        // ShowParticle.
        GameObject obj = GameObject.Find("particle_star_xpGain");
        if(obj != null)
        {
            particle = obj.GetComponent<ParticleSystem>();
			particle.gameObject.SetActive(false);
		}
    }
	
	public void OnDisable()
	{
		if (particle != null) {
			particle.gameObject.SetActive(false);
		}
	}

	public void Update()
	{
		if (particle != null && !particle.IsAlive()) {
			particle.gameObject.SetActive(false);
		}
		
		if (Game.GetSaveData() != null) {

			int	stars = Game.GetSaveData().stars;
			
			starsText.SetText(stars.ToString());
		}
	}
	
	public static void ShowParticle()
	{
		if (particle == null) {
			Debug.LogError("no stars particle");
			return;
		}
		
		particle.gameObject.SetActive(true);
		particle.Emit(1);
	}
}
