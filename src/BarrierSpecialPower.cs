/*
 * Activate sets the shared special cooldown on the player's attack controller, then starts a
 * coroutine that runs one barrier cycle. That cycle plays a bubble sound, makes the player's
 * PlayerStats invincible and spawns a barrier object, networked in multiplayer and kept in attack.
 * After effectDuration it undoes these; after rechargeTime more it re-enables the special button.
 * CancelPowerAndReset and the coroutine both go through RemoveAttack to get rid of the spawned
 * barrier.
 */
using System;
/// <summary>
/// Unlimited barrier power: player is invincible for effectDuration, then specials stay locked for
/// rechargeTime.
/// </summary>
[Serializable]
public class BarrierSpecialPower : BaseSpecialPower
{
    public float rechargeTime = 10f;
    public float effectDuration = 5f;
    public UnityEngine.GameObject attack;
    public override void Start()
    {
        this.buttonTextureName = "power_barrier";
        base.Start();
    }
    public override void Update()
    {
    }
    public override void Activate()
    {
        // Default cooldown is 10 + 5 = 15 seconds from activation.
        this.powerController.specialAttackCounter = this.rechargeTime + this.effectDuration;
        this.StartCoroutine_Auto(this.ActivateBarrier());
    }
    public virtual System.Collections.IEnumerator ActivateBarrier()
    {
        this.inUse = true;
        // isPowerActive spans only the effect phase, while inUse stays set through the recharge
        // wait as well.
        this.isPowerActive = true;
        UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Sounds/BubbleSound"), this.gameObject.transform.position, this.gameObject.transform.rotation);
        this.player.SendMessage("disableSpecialButton");
        this.animation.CrossFadeQueued("attack_burst", 0.1f, UnityEngine.QueueMode.PlayNow, UnityEngine.PlayMode.StopSameLayer);
        (this.player.GetComponent(typeof(PlayerStats)) as PlayerStats).invincible = true;
        if (GameManager.multiplayer)
        {
            // Spawning through the network in group 1 gives other peers a copy, so RemoveAttack
            // must also destroy it through the network.
            this.attack = UnityEngine.Network.Instantiate(UnityEngine.Resources.Load("Network/NetworkBarrier"), this.gameObject.transform.position, this.gameObject.transform.rotation, 1) as UnityEngine.GameObject;
        }

        else
        {
            this.attack = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Powers/Barrier"), this.gameObject.transform.position, this.gameObject.transform.rotation) as UnityEngine.GameObject;
        }

        (this.gameObject.GetComponentInChildren(typeof(PowerMaterialChange)) as PowerMaterialChange).StartUsingPower();
        yield return new UnityEngine.WaitForSeconds(this.effectDuration);
        (this.gameObject.GetComponentInChildren(typeof(PowerMaterialChange)) as PowerMaterialChange).StopUsingPower();
        this.RemoveAttack();
        (this.player.GetComponent(typeof(PlayerStats)) as PlayerStats).invincible = false;
        this.isPowerActive = false;
        // The two waits add up to the counter set in Activate, so with unchanged fields the button
        // returns as the shared cooldown ends.
        yield return new UnityEngine.WaitForSeconds(this.rechargeTime);
        this.player.SendMessage("enableSpecialButton");
        this.inUse = false;
    }
    /// <summary>
    /// Null checks let this run even when the player or its stats are gone.
    /// </summary>
    public override void CancelPowerAndReset()
    {
        // Unlike the coroutine, cancelling leaves the special button state and the shared cooldown
        // counter as they are.
        this.inUse = false;
        this.isPowerActive = false;
        if (this.player != null)
        {
            PlayerStats plyrStats = this.player.GetComponent(typeof(PlayerStats)) as PlayerStats;
            if (plyrStats != null)
            {
                plyrStats.invincible = false;
            }
        }

        (this.gameObject.GetComponentInChildren(typeof(PowerMaterialChange)) as PowerMaterialChange).StopUsingPower();
        this.RemoveAttack();
    }
    public virtual void RemoveAttack()
    {
        if (GameManager.multiplayer)
        {
            // With nothing spawned yet, attack is null and removal does nothing.
            if (this.attack != null)
            {
                // Buffered calls for the barrier's view are dropped so they are not replayed once
                // the object is gone.
                UnityEngine.Network.RemoveRPCs(this.attack.networkView.viewID);
                UnityEngine.Network.Destroy(this.attack);
            }
        }

        else if (this.attack != null)
        {
            UnityEngine.Object.Destroy(this.attack);
        }
    }
}
