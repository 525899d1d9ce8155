/*
 * Tracks player health, death and respawn, and tints the fog and camera background by how hurt the
 * player is. GotHit subtracts damage and either plays a hit reaction or calls die, which shows a
 * popup and marks the player dead. Update then counts four seconds and calls reset, which restores
 * health and returns the player to initalPos, a position CheckPointReached can move. On a reset
 * after death, the level manager respawns the player, or in multiplayer a PlayerDied message is
 * sent. Update also regenerates health and kills the player below y = -10.
 */
using System;
[Serializable]
public class PlayerStats : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Static, so shared by every PlayerStats and cleared by any reset.
    /// </summary>
    public static bool Invisible;
    public float health;
    public float maxHealth = 100f;
    public bool dead;
    public bool noControl;
    public float deadCount;
    public float healthRegenSpeed = 10f;
    public UnityEngine.Vector3 initalPos;
    public UnityEngine.Camera mainCamera;
    public bool useGravity;
    public bool invincible;
    public UnityEngine.Color startFogColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
    public UnityEngine.Color endFogColor = new UnityEngine.Color(1f, 0f, 0f, 1f);
    public bool tutorialMode = true;
    public FlashRedWhenHit flashCtrl;
    public virtual System.Collections.IEnumerator Start()
    {
        // Captured before reset, which moves the player back to this position.
        initalPos = this.gameObject.transform.position;
        this.mainCamera = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(UnityEngine.Camera)) as UnityEngine.Camera;
        // Replaces the field default with the scene's fog color; endFogColor keeps its field
        // value.
        this.startFogColor = UnityEngine.RenderSettings.fogColor;
        this.flashCtrl = this.gameObject.GetComponentInChildren(typeof(FlashRedWhenHit)) as FlashRedWhenHit;
        this.dead = false;
        // dead was just set false, so this first reset does not trigger a respawn.
        this.reset();
        yield return new UnityEngine.WaitForSeconds(0.1f);
        // Read 0.1 seconds after the first reset.
        this.tutorialMode = PlayerData.progress == 1;
        string currentScene = UnityEngine.Application.loadedLevelName;
        if (this.tutorialMode && currentScene == "Level1")
        {
            this.gameObject.BroadcastMessage("disableDefenseButton");
            this.gameObject.BroadcastMessage("disableSpecialButton");
        }
    }
    public virtual void reset()
    {
        PlayerStats.Invisible = false;
        this.invincible = false;
        this.health = this.maxHealth;
        this.SendMessage("SpeedNormal");
        this.deadCount = 0;
        this.useGravity = true;
        this.gameObject.transform.position = this.initalPos;
        this.animation.Stop();
        this.animation.Play("idle_c");
        // dead is checked before it is cleared at the end, so respawn happens only when reset
        // follows a death.
        if (this.dead)
        {
            if (GameManager.multiplayer)
            {
                this.SendMessage("PlayerDied", UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                BaseLevelManager lvlManagerCtrl = UnityEngine.GameObject.FindGameObjectWithTag("LevelManager").GetComponent(typeof(BaseLevelManager)) as BaseLevelManager;
                lvlManagerCtrl.RespawnPlayer();
            }
        }
        this.dead = false;
    }
    public virtual void CheckPointReached(UnityEngine.Transform checkPointTransform)
    {
        this.initalPos = checkPointTransform.position;
    }
    public virtual void GotHit(float damage)
    {
        // Invincible players neither lose health nor flash red.
        if (!this.invincible)
        {
            // A disabled component takes no damage but still flashes red below.
            if (this.enabled)
            {
                if (this.dead)
                {
                    return;
                }

                this.health -= damage;
                // Exactly zero is not death: 10 health hit for 10 survives at 0 and then
                // regenerates.
                if (this.health < 0)
                {
                    this.die();
                }

                else
                {
                    this.StartCoroutine_Auto(this.takeDamage());
                }
            }

            this.flashCtrl.StartCoroutine_Auto(this.flashCtrl.Hit());
        }
    }
    private void die()
    {
        UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Popups/YouDiedPopup"), new UnityEngine.Vector3(0.5f, 0.5f, 0.7f), UnityEngine.Quaternion.identity);
        this.gameObject.SendMessage("Die");
        this.animation.CrossFadeQueued("die", 0.1f, UnityEngine.QueueMode.PlayNow);
        this.dead = true;
    }
    private System.Collections.IEnumerator takeDamage()
    {
        // The upper bound of the integer Range is excluded, so anim is 0 or 1 and each hit
        // animation is equally likely.
        int anim = UnityEngine.Random.Range(0, 2);
        if (anim == 0)
        {
            this.animation.CrossFadeQueued("get_hit1", 0.1f, UnityEngine.QueueMode.PlayNow);
        }

        else
        {
            this.animation.CrossFadeQueued("get_hit2", 0.1f, UnityEngine.QueueMode.PlayNow);
        }

        yield return new UnityEngine.WaitForSeconds(2.5f);
    }
    public virtual void Update()
    {
        // Clamped at 0, so negative health gives the full end color and zero fog distance. With 25
        // of 100 health the ratio is 0.25, the fog moves 75% toward endFogColor and fogEndDistance
        // becomes 75.
        float healthPnct = UnityEngine.Mathf.Max(0f, this.health / this.maxHealth);
        UnityEngine.RenderSettings.fogColor = UnityEngine.Color.Lerp(this.startFogColor, this.endFogColor, 1f - healthPnct);
        this.mainCamera.backgroundColor = UnityEngine.RenderSettings.fogColor;
        UnityEngine.RenderSettings.fogEndDistance = 300f * healthPnct;
        if (this.dead)
        {
            this.deadCount += UnityEngine.Time.deltaTime;
            // deltaTime accumulates, so the respawn happens about four seconds after death.
            if (this.deadCount > 4)
            {
                this.reset();
            }
        }

        else
        {
            if (this.health < this.maxHealth)
            {
                // Health can overshoot maxHealth by one frame's gain, which the next frame clamps.
                // At speed 10 and 60 fps, each frame adds about 0.17.
                this.health += UnityEngine.Time.deltaTime * this.healthRegenSpeed;
            }

            else
            {
                this.health = this.maxHealth;
            }

            // Once die sets dead, this branch is skipped until reset, so the fall kills the player
            // only once.
            if (this.transform.position.y < -10)
            {
                this.health = -1;
                this.die();
            }
        }
    }
    public PlayerStats()
    {
    }
    static PlayerStats()
    {
    }
}
