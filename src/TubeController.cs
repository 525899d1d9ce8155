/*
 * On its first Detonate the tube adds a tube score and spawns a lab grunt at its parent's position
 * with the tube's rotation.
 */
using UnityEngine;

[System.Serializable]
public class TubeController : MonoBehaviour
 {
	public bool spawned;
	
	public virtual void Detonate()
    {
        // The spawned flag makes later calls do nothing.
        if (!spawned)
        {
            spawned = true;
            ScoreManager.AddScore(ScoreType.tube);
            var grunt =
                    (GameObject)
                    Instantiate(Resources.Load("Level5/LabGrunt"),
                    gameObject.transform.parent.position, gameObject.transform.rotation
                    );
        }
    }

    public virtual void Main()
    {
    }
}
