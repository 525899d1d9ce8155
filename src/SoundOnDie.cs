/*
 * Plays this object's AudioSource when Die is called; objects without one stay silent.
 */
using UnityEngine;

[System.Serializable]
public class SoundOnDie : MonoBehaviour
{
  public void Die()
  {
		AudioSource dieSound = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
		if (dieSound  != null) {
			dieSound.Play();
		}
  }
}
