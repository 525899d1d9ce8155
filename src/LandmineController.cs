/*
 * Runs a mine that starts its animation after a random 1 to 4 second delay. It detonates when a
 * Player-tagged collider or an object with a MineDetonator enters its trigger, or when Explode is
 * called. Detonation adds mine score, spawns an explosion and destroys the mine.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class LandmineController : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		animation.Stop();
		yield return new WaitForSeconds(Random.Range(1f, 4f));
		animation.Play();
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			// The player takes 50 through its GotHit message before the mine is removed.
			other.SendMessage("GotHit", 50);
			Detonate();
		}
		if ((MineDetonator)other.GetComponent(typeof(MineDetonator)) != null)
		{
			Detonate();
		}
	}

	public virtual void Explode()
	{
		Detonate();
	}

	public virtual void Detonate()
	{
		ScoreManager.AddScore(ScoreType.mine);
		Object.Instantiate(Resources.Load("NoBlastExplosion"), gameObject.transform.position, gameObject.transform.rotation);
		Object.Destroy(gameObject);
	}
}
