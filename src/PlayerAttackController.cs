/*
 * Connects a player to three swappable power components (primary, defense, special) and to the
 * on-screen buttons that trigger them. Start finds the powers on the player or its children, the
 * scene object tagged "Powers" and the button objects. At the end of that first frame it sends
 * "SetPowersForPlayer" with itself to the powers object. The Set*Power coroutines swap a power by
 * destroying the current component and adding a new one of the same concrete type as the one on
 * the given PowersObject, then load its button icon a frame later. Picking up an orb randomly
 * rewrites one slot on the shared PowersObject and reloads.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PlayerAttackController : MonoBehaviour
{
	public BaseSpecialPower specialAttack;

	public BaseDefensePower defenseAttack;

	public BasePrimaryPower primaryAttack;

	public bool hasAttacked;

	public PlayerStats playerStats;

	public GameObject powersObject;

	public PowersObject powersObjectController;

	public GameObject defensePowerBttn;

	public GameObject specialPowerBttn;

	public GameObject attackBttn;

	public GameObject numText;

	/// <summary>
	/// Each of the three counters drops by Time.deltaTime every frame in Update. Its action is
	/// refused until the counter falls below zero, so a value of 0.5 blocks that action for about
	/// half a second.
	/// </summary>
	public float primaryAttackCounter;

	public float defenseAttackCounter;

	public float specialAttackCounter;

	public Joystick rightjoystick;

	public virtual void Start()
	{
		playerStats = (PlayerStats)GetComponent(typeof(PlayerStats));
		// GetComponentInChildren also searches this object itself, so a power may sit on the
		// player or on any child.
		specialAttack = (BaseSpecialPower)gameObject.GetComponentInChildren(typeof(BaseSpecialPower));
		defenseAttack = (BaseDefensePower)gameObject.GetComponentInChildren(typeof(BaseDefensePower));
		primaryAttack = (BasePrimaryPower)gameObject.GetComponentInChildren(typeof(BasePrimaryPower));
		powersObject = GameObject.FindGameObjectWithTag("Powers");
		// A scene object tagged "Powers" with a PowersObject component must exist before Start
		// runs, or this line throws.
		powersObjectController = (PowersObject)powersObject.GetComponent(typeof(PowersObject));
		numText = GameObject.Find("SpecialAttackNumber");
		defensePowerBttn = GameObject.Find("DefenseButton");
		specialPowerBttn = GameObject.Find("SpecialButton");
		attackBttn = GameObject.Find("rightPad");
		rightjoystick = (Joystick)attackBttn.GetComponent(typeof(Joystick));
		StartCoroutine_Auto(DelayReloadPower());
	}

	public virtual System.Collections.IEnumerator DelayReloadPower()
	{
		// ReloadPowers runs only after the end of the frame in which Start began this coroutine.
		yield return new WaitForEndOfFrame();
		ReloadPowers();
	}

	/// <summary>
	/// Buttons missing at Start are looked up again before the powers object is asked through
	/// SendMessage to assign powers to this controller.
	/// </summary>
	public virtual void ReloadPowers()
	{
		if (defensePowerBttn == null)
		{
			defensePowerBttn = GameObject.Find("DefenseButton");
		}
		if (specialPowerBttn == null)
		{
			specialPowerBttn = GameObject.Find("SpecialButton");
		}
		powersObject.SendMessage("SetPowersForPlayer", this);
	}

	public virtual void Update()
	{
		primaryAttackCounter -= Time.deltaTime;
		defenseAttackCounter -= Time.deltaTime;
		specialAttackCounter -= Time.deltaTime;
		// Touch-dependent primary powers are tried every frame here rather than only when the
		// right stick is deflected.
		if (primaryAttack.touchDependant)
		{
			PrimaryAttack();
		}
	}

	public virtual void Die()
	{
		// All three powers must be assigned when Die is called, since none is null-checked.
		specialAttack.CleanUp();
		defenseAttack.CleanUp();
		primaryAttack.CleanUp();
	}

	public virtual void PrimaryAttack()
	{
		// A primary attack is refused while its counter is zero or above, or while either the
		// special or the defense power is active.
		if (primaryAttackCounter >= 0 || specialAttack.isPowerActive || defenseAttack.isPowerActive)
		{
			return;
		}
		hasAttacked = true;
		primaryAttack.Attack();
	}

	public virtual void NoAttack()
	{
		if (primaryAttack != null)
		{
			primaryAttack.NoAttack();
		}
	}

	public virtual void Defense()
	{
		// Defense is also refused while the special power is active, but Special below does not
		// check the defense power.
		if (!playerStats.dead && !specialAttack.isPowerActive && defenseAttackCounter < 0)
		{
			defenseAttack.Activate();
		}
	}

	public virtual void Special()
	{
		if (!playerStats.dead && specialAttackCounter < 0)
		{
			specialAttack.Activate();
		}
	}

	/// <summary>
	/// Unlike the defense and special setters, this one always rebuilds the primary power, even
	/// when the type is unchanged.
	/// </summary>
	public virtual System.Collections.IEnumerator SetAttackPower(PowersObject powers)
	{
		if (primaryAttack != null)
		{
			primaryAttack.CleanUp();
		}
		primaryAttack = null;
		// DestroyImmediate removes the old component at once, so the GetComponentInChildren lookup
		// below cannot return it instead of the new one.
		UnityEngine.Object.DestroyImmediate(gameObject.GetComponentInChildren(typeof(BasePrimaryPower)));
		// Only the template's concrete type is taken. AddComponent creates a fresh instance, so
		// field values set on the template are not carried over.
		Type comp = ((BasePrimaryPower)powers.gameObject.GetComponent(typeof(BasePrimaryPower))).GetType();
		gameObject.AddComponent(comp);
		primaryAttack = (BasePrimaryPower)gameObject.GetComponentInChildren(comp);
		yield return new WaitForEndOfFrame();
		((GUITexture)attackBttn.GetComponent(typeof(GUITexture))).texture = (Texture)Resources.Load(RuntimeServices.op_Addition("Powers/PowerIcons/", primaryAttack.buttonTextureName));
		// For touch-dependent powers the right stick's Alive flag is turned off, and for all
		// others it is turned back on.
		if (primaryAttack.touchDependant)
		{
			rightjoystick.Alive = false;
		}
		else
		{
			rightjoystick.Alive = true;
		}
	}

	public virtual System.Collections.IEnumerator SetDefensePower(PowersObject powers)
	{
		BaseDefensePower currentPwr = (BaseDefensePower)gameObject.GetComponentInChildren(typeof(BaseDefensePower));
		// needToReload stays true when the player has no defense component. Otherwise it is true
		// only when the template's type differs, so re-applying the same type keeps the existing
		// component and its state.
		bool needToReload = true;
		Type c = ((BaseDefensePower)powers.gameObject.GetComponent(typeof(BaseDefensePower))).GetType();
		if (currentPwr != null)
		{
			needToReload = !RuntimeServices.EqualityOperator(currentPwr.GetType(), c);
		}
		if (needToReload)
		{
			if (defenseAttack != null)
			{
				defenseAttack.CleanUp();
			}
			defenseAttack = null;
			UnityEngine.Object.DestroyImmediate(gameObject.GetComponentInChildren(typeof(BaseDefensePower)));
			Type comp = ((BaseDefensePower)powers.gameObject.GetComponent(typeof(BaseDefensePower))).GetType();
			gameObject.AddComponent(comp);
			defenseAttack = (BaseDefensePower)gameObject.GetComponentInChildren(comp);
			yield return new WaitForEndOfFrame();
			// The defense button may be absent, so the icon is set only when it was found.
			if (defensePowerBttn != null)
			{
				((GUITexture)defensePowerBttn.GetComponent(typeof(GUITexture))).texture = (Texture)Resources.Load(RuntimeServices.op_Addition("Powers/PowerIcons/", defenseAttack.buttonTextureName));
			}
		}
	}

	public virtual System.Collections.IEnumerator SetSpecialPower(PowersObject powers)
	{
		BaseSpecialPower currentPwr = (BaseSpecialPower)gameObject.GetComponentInChildren(typeof(BaseSpecialPower));
		bool needToReload = true;
		Type comp = ((BaseSpecialPower)powers.gameObject.GetComponent(typeof(BaseSpecialPower))).GetType();
		if (currentPwr != null)
		{
			needToReload = !RuntimeServices.EqualityOperator(currentPwr.GetType(), comp);
		}
		if (needToReload)
		{
			if (specialAttack != null)
			{
				// The outgoing special power is cancelled with CancelPowerAndReset rather than
				// CleanUp.
				specialAttack.CancelPowerAndReset();
			}
			specialAttack = null;
			UnityEngine.Object.DestroyImmediate(gameObject.GetComponentInChildren(typeof(BaseSpecialPower)));
			gameObject.AddComponent(comp);
			specialAttack = (BaseSpecialPower)gameObject.GetComponentInChildren(comp);
			yield return new WaitForEndOfFrame();
			if (specialPowerBttn != null)
			{
				((GUITexture)specialPowerBttn.GetComponent(typeof(GUITexture))).texture = (Texture)Resources.Load(RuntimeServices.op_Addition("Powers/PowerIcons/", specialAttack.buttonTextureName));
			}
		}
	}

	public virtual void disableDefenseButton()
	{
		// Casting a UnityEngine.Object to bool yields false for both null and destroyed objects.
		if ((bool)defensePowerBttn)
		{
			defensePowerBttn.active = false;
		}
	}

	public virtual void disableSpecialButton()
	{
		if ((bool)specialPowerBttn)
		{
			specialPowerBttn.active = false;
		}
	}

	public virtual void disableAttackButton()
	{
		attackBttn.active = false;
	}

	public virtual void enableDefenseButton()
	{
		if (defensePowerBttn != null)
		{
			defensePowerBttn.active = true;
		}
	}

	public virtual void enableSpecialButton()
	{
		if (specialPowerBttn != null)
		{
			specialPowerBttn.active = true;
		}
	}

	public virtual void enableAttackButton()
	{
		attackBttn.active = true;
	}

	public virtual System.Collections.IEnumerator GotPowerOrb(MultiplaterPowerOrbController orb)
	{
		yield return typeof(WaitForEndOfFrame);
		int randomIndex = default(int);
		// An orb type other than the three handled leaves every slot unchanged, though
		// ReloadPowers still runs.
		powerOrbType switchValue = orb.orbType;
		if (switchValue == powerOrbType.primary)
		{
			// The integer Random.Range excludes its upper bound, so 0–6 picks one of the seven
			// primary powers with equal chance. In the same way, 0–3 covers the four defensive
			// powers and 0–2 the three special ones.
			randomIndex = UnityEngine.Random.Range(0, 7);
			int matchVar = randomIndex;
			if (matchVar == 0)
			{
				powersObjectController.primary = primaryPowers.electric;
			}
			else if (matchVar == 1)
			{
				powersObjectController.primary = primaryPowers.laser;
			}
			else if (matchVar == 2)
			{
				powersObjectController.primary = primaryPowers.fire;
			}
			else if (matchVar == 3)
			{
				powersObjectController.primary = primaryPowers.freeze;
			}
			else if (matchVar == 4)
			{
				powersObjectController.primary = primaryPowers.earth;
			}
			else if (matchVar == 5)
			{
				powersObjectController.primary = primaryPowers.explode;
			}
			else if (matchVar == 6)
			{
				powersObjectController.primary = primaryPowers.telekinesis;
			}
			// The Reset call follows the slot change, and ReloadPowers at the end then pushes the
			// new set to this player.
			powersObjectController.ResetPrimary();
		}
		else if (switchValue == powerOrbType.defensive)
		{
			randomIndex = UnityEngine.Random.Range(0, 4);
			int matchVar2 = randomIndex;
			if (matchVar2 == 0)
			{
				powersObjectController.defense = defensivePowers.pulse;
			}
			else if (matchVar2 == 1)
			{
				powersObjectController.defense = defensivePowers.tornado;
			}
			else if (matchVar2 == 2)
			{
				powersObjectController.defense = defensivePowers.wave;
			}
			else if (matchVar2 == 3)
			{
				powersObjectController.defense = defensivePowers.vortex;
			}
			powersObjectController.ResetDefensive();
		}
		else if (switchValue == powerOrbType.special)
		{
			randomIndex = UnityEngine.Random.Range(0, 3);
			int matchVar3 = randomIndex;
			if (matchVar3 == 0)
			{
				powersObjectController.special = specialPowers.fly;
			}
			else if (matchVar3 == 1)
			{
				powersObjectController.special = specialPowers.barrier;
			}
			else if (matchVar3 == 2)
			{
				powersObjectController.special = specialPowers.speed;
			}
			powersObjectController.ResetSpecial();
		}
		ReloadPowers();
	}

	public virtual void Main()
	{
	}
}
