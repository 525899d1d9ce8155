/*
 * A consumable special power. When charges remain, it spends one, spawns an attack prefab attached
 * to this object (networked in multiplayer), attaches a sound to that prefab and swaps the
 * material for effectDuration seconds. It then waits rechargeTime before re-enabling the special
 * button. At start, a coroutine reads the remaining count and shows it once any pending
 * powerController.specialAttackCounter has passed. Activate, ActivateAttack and
 * CancelPowerAndReset share attack, numText and the inUse and isPowerActive flags, and
 * RemoveAttack tears down whichever kind of instance exists.
 */
using System;
[Serializable]
public class BFRSpecialPower : BaseSpecialPower
{
    public float rechargeTime = 2f;
    public float effectDuration = 12f;
    public UnityEngine.GameObject attack;
    public UnityEngine.GameObject sound;
    public UnityEngine.GameObject button;
    public UnityEngine.GameObject numText;
    public int numRemaining;
    public override void Start()
    {
        this.buttonTextureName = "power_bfr";
        base.Start();
        // Runs after base.Start, which sets the player and powerController that the coroutine
        // reads.
        this.StartCoroutine_Auto(this.GetAndActivateNumber());
    }
    public virtual System.Collections.IEnumerator GetAndActivateNumber()
    {
        if (this.player != null)
        {
            this.button = (this.player.GetComponent(typeof(PlayerAttackController)) as PlayerAttackController).specialPowerBttn;
            this.numText = (this.button.GetComponent(typeof(SpecialButton)) as SpecialButton).numberText;
            // Activate reads and spends the count through PlayerData using the same id.
            this.numRemaining = PlayerData.checkPower(21);
            // The count stays hidden during any cooldown; a counter of 5 delays showing it by 5
            // seconds.
            this.numText.active = false;
            this.numText.guiText.text = this.numRemaining.ToString();
            if (this.powerController.specialAttackCounter > 0)
            {
                // The counter is read once here, so changes made during the wait are not seen.
                yield return new UnityEngine.WaitForSeconds(this.powerController.specialAttackCounter);
                this.numText.active = true;
            }

            else
            {
                this.numText.active = true;
            }
        }
    }
    public override void Update()
    {
    }
    public override void Activate()
    {
        // With no charges left, the call does nothing.
        if (this.numRemaining > 0)
        {
            PlayerData.UseConsumablePower(21);
            // Re-reads the count from PlayerData rather than decrementing locally, so the label
            // matches the stored value.
            this.numRemaining = PlayerData.checkPower(21);
            this.numText.guiText.text = this.numRemaining.ToString();
            // The counter covers effect plus recharge; with the defaults that is 12 + 2 = 14
            // seconds.
            this.powerController.specialAttackCounter = this.rechargeTime + this.effectDuration;
            this.StartCoroutine_Auto(this.ActivateAttack());
        }
    }
    public virtual System.Collections.IEnumerator ActivateAttack()
    {
        this.inUse = true;
        this.isPowerActive = true;
        // The button stays disabled through both the effect and the recharge.
        this.player.SendMessage("disableSpecialButton");
        this.numText.active = false;
        this.animation.CrossFadeQueued("attack_burst", 0.1f, UnityEngine.QueueMode.PlayNow, UnityEngine.PlayMode.StopSameLayer);
        if (GameManager.multiplayer)
        {
            // Network.Instantiate also creates the prefab on the other peers.
            this.attack = UnityEngine.Network.Instantiate(UnityEngine.Resources.Load("Network/NetworkBFR"), this.gameObject.transform.position, this.gameObject.transform.rotation, 1) as UnityEngine.GameObject;
        }

        else
        {
            this.attack = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Powers/BFR"), this.gameObject.transform.position, this.gameObject.transform.rotation) as UnityEngine.GameObject;
        }

        // Parenting makes the attack follow this object as it moves.
        this.attack.transform.parent = this.gameObject.transform;
        // Spawned at the origin, then parented and zeroed below, so the sound ends up at the
        // attack's position.
        this.sound = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Sounds/BFRSound"), UnityEngine.Vector3.zero, this.gameObject.transform.rotation) as UnityEngine.GameObject;
        this.sound.transform.parent = this.attack.transform;
        this.sound.transform.localPosition = UnityEngine.Vector3.zero;
        (this.gameObject.GetComponentInChildren(typeof(PowerMaterialChange)) as PowerMaterialChange).StartUsingPower();
        yield return new UnityEngine.WaitForSeconds(this.effectDuration);
        (this.gameObject.GetComponentInChildren(typeof(PowerMaterialChange)) as PowerMaterialChange).StopUsingPower();
        // The material is restored before the attack is removed.
        this.RemoveAttack();
        this.isPowerActive = false;
        // Recharge starts only after removal, so the button returns effectDuration + rechargeTime
        // after activation, matching the counter set in Activate.
        yield return new UnityEngine.WaitForSeconds(this.rechargeTime);
        this.player.SendMessage("enableSpecialButton");
        this.numText.active = true;
        this.inUse = false;
    }
    public override void CancelPowerAndReset()
    {
        // numText is null if GetAndActivateNumber found no player.
        if (this.numText != null)
        {
            this.numText.active = false;
        }

        this.inUse = false;
        this.isPowerActive = false;
        (this.gameObject.GetComponentInChildren(typeof(PowerMaterialChange)) as PowerMaterialChange).StopUsingPower();
        // RemoveAttack checks for null, so cancelling works even when no attack was spawned.
        this.RemoveAttack();
    }
    public virtual void RemoveAttack()
    {
        if (GameManager.multiplayer)
        {
            if (this.attack != null)
            {
                // Buffered RPCs for this view are cleared before destroying it, so peers joining
                // later do not receive calls for the removed object.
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
