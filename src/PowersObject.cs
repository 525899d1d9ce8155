/*
 * Holds the player's chosen primary, defensive and special powers as enum values and turns each
 * into a matching component on this object. Each Reset method destroys the current component of
 * its base type and adds the class that the enum selects; ChangePowerFromBttn updates one choice
 * from a menu button and rebuilds that slot. The object survives scene loads, and
 * SetPowersForPlayer hands it to a PlayerAttackController, whose coroutines read the powers from
 * here.
 */
using UnityEngine;

[System.Serializable]
public class PowersObject : MonoBehaviour 
{
	public primaryPowers primary;
	public defensivePowers defense;
	public specialPowers special;
	
	public bool hasAwoken;
	
	public void Awake ()
	{
		// Keeping this object across scene loads carries the chosen powers into later scenes.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	public void Load ()
	{
		Reset();
	}

	public void Reset ()
	{
		ResetPrimary();
		ResetDefensive();
		ResetSpecial();
	}
	
	public void ResetPrimary ()
	{
		// DestroyImmediate removes the old power at once rather than at the end of the frame, so
		// the component added below is the only BasePrimaryPower left on the object. An enum value
		// with no case leaves the slot empty.
		DestroyImmediate(gameObject.GetComponent(typeof(BasePrimaryPower)), false);
	
		switch(primary) {
			case primaryPowers.electric:
   				gameObject.AddComponent(typeof(ElectricPrimaryPower));
				break;
			case primaryPowers.laser:
   				gameObject.AddComponent(typeof(LaserPrimaryPower));
				break;
			case primaryPowers.fire:
   				gameObject.AddComponent(typeof(FirePrimaryPower));
				break;
			case primaryPowers.freeze:
   				gameObject.AddComponent(typeof(FreezePrimaryPower));
				break;
			case primaryPowers.earth:
   				gameObject.AddComponent(typeof(EarthPrimaryPower));
				break;
			case primaryPowers.claw:
   				gameObject.AddComponent(typeof(ClawPrimaryPower));
				break;
			case primaryPowers.sword:
   				gameObject.AddComponent(typeof(SwordPrimaryPower));
				break;
			case primaryPowers.explode:
   				gameObject.AddComponent(typeof(ExplodePrimaryPower));
				break;
			case primaryPowers.telekinesis:
   				gameObject.AddComponent(typeof(TelekinesisPrimaryPower));
				break;
			case primaryPowers.stretch:
   				gameObject.AddComponent(typeof(StretchPrimaryPower));
				break;
		}
	}
	
	public void ResetDefensive ()
	{
		DestroyImmediate(gameObject.GetComponent(typeof(BaseDefensePower)), false);
	
		switch(defense) {
			case defensivePowers.pulse:
   				gameObject.AddComponent(typeof(PulsePower));
				break;
			case defensivePowers.wave:
   				gameObject.AddComponent(typeof(WavePower));
				break;
			case defensivePowers.tornado:
   				gameObject.AddComponent(typeof(TornadoPower));
				break;
			case defensivePowers.vortex:
   				gameObject.AddComponent(typeof(VortexDefensivePower));
				break;
		}
	}
	
	public void ResetSpecial ()
	{
		DestroyImmediate(gameObject.GetComponent(typeof(BaseSpecialPower)), false);
		
		switch(special) {
			case specialPowers.fly:
   				gameObject.AddComponent(typeof(FlyPower));
				break;
			case specialPowers.barrier:
   				gameObject.AddComponent(typeof(BarrierSpecialPower));
				break;
			case specialPowers.speed:
   				gameObject.AddComponent(typeof(SpeedSpecialPower));
				break;
			case specialPowers.lightning:
   				gameObject.AddComponent(typeof(LightningSpecialPower));
				break;
			case specialPowers.stop:
   				gameObject.AddComponent(typeof(TimeSpecialPower));
				break;
			case specialPowers.invisibility:
   				gameObject.AddComponent(typeof(InvisibilitySpecialPower));
				break;
			case specialPowers.BFR:
   				gameObject.AddComponent(typeof(BFRSpecialPower));
				break;
			case specialPowers.SteelRain:
   				gameObject.AddComponent(typeof(SteelRainSpecialPower));
				break;
		}
	}
	
	
	public void ChangePowerFromBttn (PowerBttn pwrBttn)
	{
		// The button's generalType decides which subclass it is cast to; if a button's generalType
		// disagrees with its actual class, the cast throws an InvalidCastException.
		switch (pwrBttn.generalType)
		{
		case generalPowerType.Primary :
			PrimaryPowerBttn prmPwrBttn = (PrimaryPowerBttn)pwrBttn;
			primary = prmPwrBttn.powerType;
			ResetPrimary();
			break;
		case generalPowerType.Defensive :
			DefensivePowerBttn defPwrBttn = (DefensivePowerBttn)pwrBttn;
			defense = defPwrBttn.powerType;
			ResetDefensive();
			break;
		case generalPowerType.Special :
			SpecialPowerBttn specPwrBttn = (SpecialPowerBttn)pwrBttn;
			// Only a different special is rebuilt; picking the current one again keeps the
			// existing component and its state, while the primary and defensive slots are always
			// rebuilt.
			if (special != specPwrBttn.powerType)
			{
				special = specPwrBttn.powerType;
				ResetSpecial();
			}
			break;
		}	
	}
	
	public void SetPowersForPlayer(PlayerAttackController playerAttack)
	{
		// These coroutines run on playerAttack, so their lifetime is tied to that component rather
		// than to this object.
		playerAttack.StartCoroutine(playerAttack.SetAttackPower(this));
		playerAttack.StartCoroutine(playerAttack.SetDefensePower(this));
		playerAttack.StartCoroutine(playerAttack.SetSpecialPower(this));
	}
}									
