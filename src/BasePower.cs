/*
 * Holds state shared by powers: use and activity flags, a button texture name, and the
 * "Player"-tagged object with its PlayerAttackController. Start delegates to ActuallyStart, a
 * separate overridable step.
 */
using System;
[Serializable]
public class BasePower : UnityEngine.MonoBehaviour
{
    public bool inUse;
    public bool isPowerActive;
    public string buttonTextureName;
    public PlayerAttackController powerController;
    public UnityEngine.GameObject player;
    public virtual void Start()
    {
        this.ActuallyStart();
    }
    public virtual void ActuallyStart()
    {
        this.player = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        // If no player exists, powerController stays null.
        if (this.player != null)
        {
            this.powerController = this.player.GetComponent(typeof(PlayerAttackController)) as PlayerAttackController;
        }
    }
    public virtual void Update()
    {
    }
    public virtual void Activate()
    {
    }
    public virtual void CleanUp()
    {
    }
}
