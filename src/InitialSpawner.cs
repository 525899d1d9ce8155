/*
 * Acts as a placeholder: Spawn instantiates the Elite, Grunt, InGameSpawner or Turret resource
 * matching type at this object's position and rotation, then destroys the placeholder.
 */
using UnityEngine;

[System.Serializable]
public class InitialSpawner : MonoBehaviour {
	
	public spawnType type;
	
	public void Spawn()
	{
		switch(type)
		{
			case spawnType.elite: // Elite
				Instantiate ( Resources.Load("ElitePrefab"), gameObject.transform.position, gameObject.transform.rotation );
			break;
			
			case spawnType.grunt: // Grunt
				Instantiate ( Resources.Load("Grunt"), gameObject.transform.position, gameObject.transform.rotation );
			break;
			
			case spawnType.spawner: // Spawner
				Instantiate ( Resources.Load("InGameSpawner"), gameObject.transform.position, gameObject.transform.rotation );
			break;
			
			case spawnType.turret: //turret
				Instantiate ( Resources.Load("Turret"), gameObject.transform.position, gameObject.transform.rotation );
			break;
			
			
		}
		
		// Reached for every type, so a type with no case spawns nothing yet still removes the
		// placeholder.
		Destroy(gameObject);
	}
}
