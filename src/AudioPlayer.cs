/*
 * Keeps one sound player alive across scene loads. Effect clips play through the AudioSource on
 * its own GameObject, and music plays through the AudioSource on the BackGroundMusic object. Awake
 * makes the first instance the shared one, which GetInstance returns, so callers such as
 * BikeContol need an Awake to have run first. Each effect method sets the source volume before
 * playing, and that volume stays for later plays.
 */
using UnityEngine;
 
[System.Serializable]
 
public class AudioPlayer : MonoBehaviour
{
	public static AudioPlayer playerInstance;
	public AudioClip Accelerate, Decelerate,Collision,TyreSqueak,CoinCollect,FuelCollect,MenuSelectMusic,BackgroundMusic;
		public GameObject BackGroundMusic;
 
	public static AudioPlayer GetInstance ()
	{
		return playerInstance;
	}
 
	public virtual void Awake ()
	{
		// A later copy, such as one placed in a scene loaded afterwards, destroys its own
		// GameObject and returns before DontDestroyOnLoad, so the first instance is kept.
		if (playerInstance != null && playerInstance != this) { 
			Destroy (this.gameObject); 
			return; 
		} else {
			playerInstance = this;
		}
	DontDestroyOnLoad(transform.gameObject);
	}
 
	public virtual  void Start ()
	{
	}
 
	public virtual void AccelerateSound(){
		transform.GetComponent<AudioSource>().volume=0.3f;
		transform.GetComponent<AudioSource>().clip=Accelerate;
		// Play replaces whatever the effect source is playing, while the other effect methods use
		// PlayOneShot, which layers over it.
		transform.GetComponent<AudioSource>().Play();
 
	}
 
	public virtual void DecelerateSound(){
		transform.GetComponent<AudioSource>().volume=0.3f;
		transform.GetComponent<AudioSource>().clip=Decelerate;
		transform.GetComponent<AudioSource>().PlayOneShot(Decelerate);
 
 
	}
 
	public virtual void CollisionSound(){
 
		transform.GetComponent<AudioSource>().volume=0.3f;
 
		transform.GetComponent<AudioSource>().clip=Collision;
 
		transform.GetComponent<AudioSource>().PlayOneShot(Collision);
 
	}
 
	public virtual void TyreSqueakSound(){
 
		transform.GetComponent<AudioSource>().volume=0.3f;
 
		// The assigned clip is left unchanged, so the clip set by an earlier Accelerate,
		// Decelerate or Collision call stays on the source.
		transform.GetComponent<AudioSource>().PlayOneShot(TyreSqueak);
 
	}
 
	public virtual void FuelCollectSound(){
 
		transform.GetComponent<AudioSource>().volume=0.5f;
 
		transform.GetComponent<AudioSource>().PlayOneShot(FuelCollect);
 
	}
 
	public virtual void CoinCollectSound(){
 
		transform.GetComponent<AudioSource>().volume=0.3f;
 
		transform.GetComponent<AudioSource>().PlayOneShot(CoinCollect);
 
	}
 
	/// <summary>
	/// This runs as a coroutine, so it must be started with StartCoroutine. It stops the music,
	/// waits 1.2 seconds, stops the effect source, then plays MenuSelectMusic on the music object.
	/// </summary>
	public virtual System.Collections.IEnumerator StopBackgroundMusic ()
	{
 
		BackGroundMusic.GetComponent<AudioSource>().Stop();
 
		yield return new WaitForSeconds(1.2f);
 
		transform.GetComponent<AudioSource>().Stop();
 
		BackGroundMusic.GetComponent<AudioSource>().clip=MenuSelectMusic;
 
 
		BackGroundMusic.GetComponent<AudioSource>().Play();
 
	}
 
	public virtual void StartBackgroundMusic ()
	{
 
		BackGroundMusic.GetComponent<AudioSource>().clip=BackgroundMusic;
 
		BackGroundMusic.GetComponent<AudioSource>().Play();
 
	}
 
	public virtual  void Main (){}
}
