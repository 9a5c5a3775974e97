/*
 * Each LateUpdate, any particle whose energy is above burstEnergy (10 by default) is removed from
 * the emitter. If explosionObject is set, a copy of it is spawned at that particle's position. The
 * remaining particles are packed into a shorter array and written back.
 */
using UnityEngine;

[System.Serializable]
public class rainscript : MonoBehaviour
{
	public float burstEnergy;
	public Transform explosionObject;
		
	
	public rainscript ()
	{ 
		burstEnergy = 10f;
	}
		
	public virtual void LateUpdate ()
	{
		Particle[] particles = GetComponent<ParticleEmitter>().particles;
		int[] keptIndices = new int[(particles.Length)];
		int i = 0;
		for (int j = 0; j < (GetComponent<ParticleEmitter>().particleCount); j++) {
			if(particles[j].energy <= burstEnergy)
			{
				keptIndices [i++] = j;
			}
			else
			{
				particles[j].color = Color.yellow;
				if (explosionObject) {
					Instantiate(explosionObject, particles[j].position, Quaternion.identity);
				}
			}
		}
		Particle[] newParticles = new Particle[i];
		
		for(int j=0;j<i;j++)
		{
			newParticles[j] = particles[keptIndices[j]];

		}
		
		GetComponent<ParticleEmitter>().particles = newParticles;
	}
		
	public virtual void Main ()
	{
	}
}
