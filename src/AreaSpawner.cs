using UnityEngine;

[System.Serializable]
public class AreaSpawner : MonoBehaviour {
	
	private GameObject player;
	
	public float spawnDistance = 400;
	
	public Spawnable[] children;

	private float distToPlayer;
	
	private bool spawned;

	public void Start () {
	
	player = GameObject.FindWithTag("Player");
	
	// Every direct child must carry a Spawnable; a missing one leaves a null entry that fails in
	// Disable.
	children = new Spawnable[this.transform.childCount];
	int i = 0;
	
	foreach (Transform child in transform)
	{
		children[i++] = child.GetComponent(typeof(Spawnable)) as Spawnable;
	}
	
	foreach(Spawnable spawnable in children)
	{
		spawnable.Disable();
	}
	}
	
	public void Update()
	{
		if(spawned)
			return;
			
		// Checked every frame until the player first comes within spawnDistance; afterwards the
		// spawner hides its renderer and stops checking.
		distToPlayer = Vector3.Distance( gameObject.transform.position, player.transform.position );
		
		if(distToPlayer < spawnDistance)
		{
			spawned = true;
		
			foreach(Spawnable spawnable in children)
			{
				spawnable.Enable();
			}
			
			// Deactivating the object would deactivate the children just enabled with it.
			((Renderer)transform.GetComponent(typeof(Renderer))).enabled = false;
			enabled = false;
		}
	}
}
